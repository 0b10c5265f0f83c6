/*
 * Global parameter as an IProperty; it adds no members of its own.
 */
namespace IPropertyWizard
{
    public interface IRvtGlobalParameter : IProperty
    {
    }
}
