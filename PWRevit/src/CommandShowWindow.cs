/*
 * Revit command that wraps the active document and asks the context's command manager to show the
 * main window, mapping the boolean result to Succeeded or Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System;
using IPropertyWizard;

namespace PWRevit;

[Transaction(TransactionMode.Manual)]
public class CommandShowWindow : IExternalCommand
{
    /// <summary>
    /// Needs to be set before the command runs, because the catch handler also reads its logger.
    /// </summary>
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
            return Context.CommandManager.ShowMainWindow(dbDoc, Context) ? Result.Succeeded : Result.Failed;
        }
        catch (Exception ex)
        {
            Context.Logger.ReportException(ex);
            return Result.Failed;
        }
    }
}
