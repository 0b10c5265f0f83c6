/*
 * Which change an updater trigger reacts to: element added or modified.
 */
namespace IPropertyWizard
{
    public enum RvtUpdaterChangeType
    {
        UPDATE_ADD_ELE,
        UPDATE_MODIFY_ELE
    }
}
