/*
 * Makes a new task dialog with the given window title.
 */
namespace IPropertyWizard
{
    public interface ITaskDialogFactory
    {
        ITaskDialog NewTaskDialog(string title);
    }
}
