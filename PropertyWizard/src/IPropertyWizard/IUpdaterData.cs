/*
 * One updater callback's payload: the affected document plus modified and added element ids.
 */
using System.Collections.Generic;

namespace IPropertyWizard
{
    public interface IUpdaterData
    {
        IRvtDbDoc RvtDoc { get; }
        IEnumerable<IRvtElementId> GetModifiedElementIds();
        IEnumerable<IRvtElementId> GetAddedElementIds();
    }
}
