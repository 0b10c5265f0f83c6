// Stand-in for the Revit API: worksharing. The stand-in has no other users, so every element of a
// workshared model can be borrowed and is current with central.
namespace Autodesk.Revit.DB
{
    public interface ICentralLockedCallback
    {
        bool ShouldWaitForLockAvailability();
    }

    public class TransactWithCentralOptions
    {
        public void SetLockCallback(ICentralLockedCallback lockCallback) { }
    }

    public static class WorksharingUtils
    {
        /// <summary>
        /// Returns the ids that are now borrowed: those of elements in the model.
        /// </summary>
        public static ISet<ElementId> CheckoutElements(Document document, ICollection<ElementId> elementsToCheckout, TransactWithCentralOptions options)
        {
            if (!document.IsWorkshared) throw new Exceptions.ArgumentException("The document is not workshared.");
            if (document.OpenTransaction != null) throw new Exceptions.InvalidOperationException("The document has an open transaction.");
            return new HashSet<ElementId>(elementsToCheckout.Where(id => document.GetElement(id) != null));
        }

        public static ModelUpdatesStatus GetModelUpdatesStatus(Document document, ElementId elementId) =>
            document.GetElement(elementId) != null ? ModelUpdatesStatus.CurrentWithCentral : ModelUpdatesStatus.DeletedInCentral;
    }
}
