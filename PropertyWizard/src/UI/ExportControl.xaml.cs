using System.Windows.Controls;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Interaction logic for ExportControl.xaml
    /// </summary>
    public partial class ExportControl : UserControl
    {
        /// <summary>
        /// Bindings resolve against the ExportViewModel its window sets as DataContext.
        /// </summary>
        public ExportControl()
        {
            InitializeComponent();
        }
    }
}
