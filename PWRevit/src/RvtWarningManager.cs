/*
 * Defines one Revit warning for a calculated sheet number that is blank, duplicate or invalid, and
 * posts it against elements. RegisterWarnings must run before either PostWarning overload because
 * it sets the id they use, and Revit accepts new failure definitions only during application
 * startup.
 */
using Autodesk.Revit.DB;
using IPropertyWizard;

namespace PWRevit;

public class RvtWarningManager : IWarningManager
{
    private readonly ILogger _logger;

    internal RvtWarningManager(ILogger logger)
    {
        _logger = logger;
    }

    internal FailureDefinitionId
        SheetNumberWarningID { get; private set; }

    public void RegisterWarnings()
    {
        try
        {
            SheetNumberWarningID = new FailureDefinitionId(new Guid("de76efea-ca15-489a-abf1-0fa7ed272a4f"));
            FailureDefinition.CreateFailureDefinition(
                SheetNumberWarningID,
                FailureSeverity.Warning,
                "PropertyWizard: Calculated Sheet Number is blank, duplicate or invalid.");
        }
        catch (Exception ex)
        {
            // A failed registration is only logged; the id has already been assigned, so later
            // posts still use it.
            _logger.ReportException(ex);
        }
    }

    public void PostWarning(Document dbDoc, ElementId elementId)
    {
        FailureMessage message = new FailureMessage(SheetNumberWarningID);
        message.SetFailingElement(elementId);
        dbDoc.PostFailure(message);
    }

    public void PostWarning(IRvtDbDoc rvtDoc, IRvtElement element)
    {
        // Posts only when both arguments are the Revit-backed types; any other implementation is
        // ignored without a message.
        if (rvtDoc is RvtDbDoc dbDoc  && element is RvtElement rvtElement)
        {
            FailureMessage message = new FailureMessage(SheetNumberWarningID);
            // Rebuilds a Revit ElementId from the wrapper's Id value.
            message.SetFailingElement(new ElementId(rvtElement.Id));
            dbDoc.DbDoc.PostFailure(message);
        }
    }
}
