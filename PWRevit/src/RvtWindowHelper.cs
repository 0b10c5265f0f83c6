/*
 * Makes a WPF window a child of Revit's main window by setting the interop owner handle, so the
 * window stays in front of Revit.
 */
using System.Windows.Interop;
using Autodesk.Windows;
using IPropertyWizard;

namespace PWRevit;

public class RvtWindowHelper : IWindowHelper
{
    public WindowInteropHelper SetWindowInteropHelper(System.Windows.Window win)
    {
        nint mainHandle = ComponentManager.ApplicationWindow;
        return new WindowInteropHelper(win) { Owner = mainHandle };
    }
}
