using System.Windows.Controls;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Interaction logic for AboutControl.xaml
    /// </summary>
    public partial class AboutControl : UserControl
    {
        /// <summary>
        /// Bindings resolve against the DataContext inherited from the hosting AboutWindow.
        /// </summary>
        public AboutControl()
        {
            InitializeComponent();
        }
    }
}
