/*
 * Hands out new Revit-backed task dialogs through the ITaskDialogFactory interface, each one built
 * with the given title.
 */
using Autodesk.Revit.UI;
using IPropertyWizard;

namespace PWRevit;

public class RvtTaskDialogFactory : ITaskDialogFactory
{
    public ITaskDialog NewTaskDialog(string title)
    {
        return new RvtTaskDialog(title);
    }
}
