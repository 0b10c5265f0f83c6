using Microsoft.Win32;
using RallaRel;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : PlacementWindow
    {
        /// <summary>
        /// Asks the user for the export and import files on the view model's behalf.
        /// </summary>
        internal MainWindow(MainViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            System.Drawing.Bitmap iconBitmap = Properties.Resources.iconPropertyWizardSettings_16x16;
            Icon = BitmapSourceConverter.ConvertFromImage(iconBitmap);

            viewModel.AskExportPath = () =>
            {
                var dialog = new SaveFileDialog { Filter = "PropertyWizard formulas (*.xml)|*.xml", FileName = "Formulas.xml" };
                return dialog.ShowDialog(this) == true ? dialog.FileName : null;
            };
            viewModel.AskImportPath = () =>
            {
                var dialog = new OpenFileDialog { Filter = "PropertyWizard formulas (*.xml)|*.xml" };
                return dialog.ShowDialog(this) == true ? dialog.FileName : null;
            };
        }
    }
}
