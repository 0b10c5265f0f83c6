/*
 * Revit command that wraps the active document and asks the context's command manager to show the
 * Revit test window, returning Succeeded only when that call reports true.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System;
using IPropertyWizard;

namespace PWRevit;

[Transaction(TransactionMode.Manual)]
public class CommandRevitTest : IExternalCommand
{
    internal static IContext Context
    {
        get;
        set;
    }

    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        try
        {
            IRvtDbDoc dbDoc = new RvtDbDoc(commandData.Application.ActiveUIDocument.Document, Context.Logger);
            return Context.CommandManager.ShowRevitTestWindow(dbDoc, Context) ? Result.Succeeded : Result.Failed;
        }
        catch (Exception ex)
        {
            // Any exception, including one from building the document wrapper, is reported and
            // turned into Failed instead of reaching Revit.
            Context.Logger.ReportException(ex);
            return Result.Failed;
        }
    }
}
