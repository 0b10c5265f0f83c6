/*
 * Revit command that wraps the active document and has the context's command manager show the
 * element-formula map, returning Succeeded only when that call reports true.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System;
using IPropertyWizard;

namespace PWRevit;

[Transaction(TransactionMode.Manual)]
public class CommandShowElementFormulaMap : IExternalCommand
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
            return Context.CommandManager.ShowElementFormulaMap(dbDoc, Context) ? Result.Succeeded : Result.Failed;
        }
        catch (Exception ex)
        {
            // Exceptions from the wrapper or the manager are reported here and end as Failed.
            Context.Logger.ReportException(ex);
            return Result.Failed;
        }
    }
}
