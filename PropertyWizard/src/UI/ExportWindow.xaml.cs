using System.Windows;
using RallaRel;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Interaction logic for ExportWindow.xaml
    /// </summary>
    public partial class ExportWindow : PlacementWindow
    {
        public ExportWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that takes a view model as a parameter.
        /// Used by the PW Plugin.
        /// </summary>
        /// <param name="viewModel"></param>
        public ExportWindow(ExportViewModel viewModel)
        {
            // The window height follows its content, and the caption comes from the view model's
            // Title binding.
            InitializeComponent();
            DataContext = viewModel;
            System.Drawing.Bitmap iconBitmap = Properties.Resources.iconPropertyWizardSettings_16x16;
            Icon = BitmapSourceConverter.ConvertFromImage(iconBitmap);
        }
    }
}
