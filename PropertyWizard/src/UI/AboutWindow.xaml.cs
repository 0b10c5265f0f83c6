using System.Windows;
using RallaRel;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : PlacementWindow
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that takes a view model as a parameter.
        /// Used by the PW Plugin for PW Settings.
        /// </summary>
        /// <param name="viewModel"></param>
        public AboutWindow(AboutViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            // Window.Icon takes an ImageSource, so the System.Drawing bitmap from resources is
            // converted first.
            System.Drawing.Bitmap iconBitmap = Properties.Resources.iconPropertyWizardSettings_16x16;
            Icon = BitmapSourceConverter.ConvertFromImage(iconBitmap);

            // On first run the check panel is collapsed, so the window is shorter; otherwise the
            // minimum keeps room for those options.
            if (viewModel.FirstRun) {
                Height = 350;
            } else {
                Height = 480;
                MinHeight = 480;
            }
        }
    }
}
