using System.Windows.Controls;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Interaction logic for FeedbackControl.xaml
    /// </summary>
    public partial class FeedbackControl : UserControl
    {
        /// <summary>
        /// The fields declare no bindings, so their values are reachable only through the named
        /// controls.
        /// </summary>
        public FeedbackControl()
        {
            InitializeComponent();
        }
    }
}
