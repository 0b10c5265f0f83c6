using System.Collections.Generic;

namespace IPropertyWizard
{
    public interface IRvtDocumentDifference
    {
        IEnumerable<IRvtElementId> CreatedElementIds { get; }
        IEnumerable<IRvtElementId> DeletedElementIds { get; }
        IEnumerable<IRvtElementId> ModifiedElementIds { get; }
        bool AreDeletedElementIdsAvailable { get; }
    }
}
