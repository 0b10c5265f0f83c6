using System.Windows;
using RallaRel;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Interaction logic for EditPWFormulaWindow.xaml
    /// </summary>
    public partial class EditPWFormulaWindow : PlacementWindow
    {
        public EditPWFormulaWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that takes a view model as a parameter.
        /// Used by the PW Plugin.
        /// </summary>
        /// <param name="viewModel"></param>
        public EditPWFormulaWindow(EditPWFormulaViewModel viewModel)
        {
            // Height is not set here because the XAML sizes the window to its content; the bitmap
            // is converted since Window.Icon takes an ImageSource.
            InitializeComponent();
            DataContext = viewModel;
            System.Drawing.Bitmap iconBitmap = Properties.Resources.iconPropertyWizardSettings_16x16;
            Icon = BitmapSourceConverter.ConvertFromImage(iconBitmap);
        }
    }
}
