/*
 * Revit command that wraps the active document and asks the context's command manager to add a bad
 * formula, mapping its boolean result to Succeeded or Failed and reporting any exception through
 * the context's logger.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System;
using IPropertyWizard;

namespace PWRevit;

[Transaction(TransactionMode.Manual)]
public class CommandAddBadFormula : IExternalCommand
{
    /// <summary>
    /// Must be assigned before Execute runs, since both the try body and the catch handler read it.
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
            return Context.CommandManager.AddBadFormula(dbDoc, Context) ? Result.Succeeded : Result.Failed;
        }
        catch (Exception ex)
        {
            Context.Logger.ReportException(ex);
            return Result.Failed;
        }
    }
}
