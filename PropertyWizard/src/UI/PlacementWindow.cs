using System.Windows;
using IPropertyWizard;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Base of the add-in's windows: shown as dialogs owned by Revit's main window, so
    /// CenterOwner places them over Revit.
    /// </summary>
    public class PlacementWindow : Window
    {
        internal bool? ShowDialog(IWindowHelper windowHelper)
        {
            windowHelper.SetWindowInteropHelper(this);
            return ShowDialog();
        }
    }
}
