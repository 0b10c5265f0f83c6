/*
 * Empty marker interface; it declares no members to implement.
 */
namespace IPropertyWizard
{
    public interface IAddInId
    {
    }
}
