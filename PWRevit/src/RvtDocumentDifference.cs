/*
 * Wraps a Revit DocumentDifference so code outside the Revit layer can read the created, deleted
 * and modified element ids as IRvtElementId values.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using IPropertyWizard;

namespace PWRevit;

/// <inheritdoc />
public class RvtDocumentDifference : IRvtDocumentDifference
{
    private readonly DocumentDifference _docDiff;

    internal RvtDocumentDifference(DocumentDifference docDiff)
    {
        _docDiff = docDiff;
    }

    /// <inheritdoc />
    public IEnumerable<IRvtElementId> CreatedElementIds
    {
        // Each read calls the Revit getter again and builds a new list of wrappers through
        // ToRvtElementIds, so keep the result when it is iterated more than once.
        get => RvtElementId.ToRvtElementIds(_docDiff.GetCreatedElementIds());
    }

    /// <inheritdoc />
    public IEnumerable<IRvtElementId> DeletedElementIds
    {
        get => RvtElementId.ToRvtElementIds(_docDiff.GetDeletedElementIds());
    }

    /// <inheritdoc />
    public IEnumerable<IRvtElementId> ModifiedElementIds
    {
        get => RvtElementId.ToRvtElementIds(_docDiff.GetModifiedElementIds());
    }

    /// <summary>
    /// Whether the <see cref="DeletedElementIds"/> property will work for the API method.
    /// </summary>
    public bool AreDeletedElementIdsAvailable
    {
        get => _docDiff.AreDeletedElementIdsAvailable;
    }
}
