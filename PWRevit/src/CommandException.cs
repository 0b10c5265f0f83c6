/*
 * Revit command that deliberately throws a test exception and catches it, so running it exercises
 * the context logger's exception reporting; it then returns Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System;
using IPropertyWizard;

namespace PWRevit;

[Transaction(TransactionMode.Manual)]
internal class CommandException : IExternalCommand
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
            throw new Exception("Test Exception");
        }
        catch (Exception ex)
        {
            Context.Logger.ReportException(ex);
            return Result.Failed;
        }
    }
}
