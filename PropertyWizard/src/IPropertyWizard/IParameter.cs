/*
 * A property that is a model parameter, adding read-only and varies-across-groups flags.
 */
namespace IPropertyWizard
{
    public interface IParameter : IProperty
    {
        bool IsReadOnly { get; }
        bool VariesAcrossGroups { get; }
    }
}
