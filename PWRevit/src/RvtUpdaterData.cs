/*
 * Adapts Revit's UpdaterData to IUpdaterData. The changed document is wrapped once, at
 * construction, and the added and modified element ids are converted to IRvtElementId on each
 * call.
 */
using Autodesk.Revit.DB;
using IPropertyWizard;

namespace PWRevit;

public class RvtUpdaterData : IUpdaterData
{
    private readonly UpdaterData _data;

    public IRvtDbDoc RvtDoc { get; }

    internal RvtUpdaterData(UpdaterData data, ILogger logger)
    {
        _data = data;
        Document rvtDoc = data.GetDocument();
        RvtDoc = new RvtDbDoc(rvtDoc, logger);
    }

    public IEnumerable<IRvtElementId> GetModifiedElementIds()
    {
        return RvtElementId.ToRvtElementIds(_data.GetModifiedElementIds());
    }

    public IEnumerable<IRvtElementId> GetAddedElementIds()
    {
        return RvtElementId.ToRvtElementIds(_data.GetAddedElementIds());
    }
}
