using System.Windows.Controls;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Interaction logic for EditPWFormulaControl.xaml
    /// </summary>
    public partial class EditPWFormulaControl : UserControl
    {
        /// <summary>
        /// Bindings resolve against the EditPWFormulaViewModel its window sets as DataContext.
        /// </summary>
        public EditPWFormulaControl()
        {
            InitializeComponent();
        }
    }
}
