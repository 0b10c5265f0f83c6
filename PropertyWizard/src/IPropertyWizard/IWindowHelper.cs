using System.Windows.Interop;

namespace IPropertyWizard
{
    /// <summary>
    /// Makes the host's main window the owner of a WPF window.
    /// </summary>
    public interface IWindowHelper
    {
        WindowInteropHelper SetWindowInteropHelper(System.Windows.Window win);
    }
}
