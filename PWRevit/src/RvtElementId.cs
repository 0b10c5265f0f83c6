/*
 * Holds a Revit ElementId and exposes its long Value as Id. ToRvtElementIds enumerates a sequence
 * of ids once and copies it into a new list of wrappers.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using IPropertyWizard;

namespace PWRevit;

/// <inheritdoc/>
public class RvtElementId : IRvtElementId
{
    private readonly ElementId _eleId;

    internal RvtElementId(ElementId eleId)
    {
        _eleId = eleId;
    }

    /// <inheritdoc />
    public long Id => _eleId.Value;

    internal static IEnumerable<IRvtElementId> ToRvtElementIds(IEnumerable<ElementId> ids)
    {
        List<RvtElementId> retval = new List<RvtElementId>();

        foreach (var id in ids)
        {
            retval.Add(new RvtElementId(id));
        }

        return retval;
    }
}
