/*
 * Element id holder; its Id is a 64-bit long, unlike IRvtElement.Id.
 */
namespace IPropertyWizard
{
    public interface IRvtElementId
    {
        long Id { get; }
    }
}
