/*
 * Ids of created elements and of modified elements, kept as two separate lists.
 */
using System.Collections.Generic;

namespace IPropertyWizard
{
    public interface IRvtDocumentDifference
    {
        IEnumerable<IRvtElementId> CreatedElementIds { get; }
        IEnumerable<IRvtElementId> ModifiedElementIds { get; }
    }
}
