/*
 * Empty marker interface with no members to implement.
 */
namespace IPropertyWizard
{
    public interface ICategory
    {
    }
}
