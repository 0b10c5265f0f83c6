/*
 * Whether SetValue only checks a value or writes it; IProperty.SetValue defaults to writing.
 */
namespace IPropertyWizard
{
    public enum PWUpdateAction
    {
        ACTION_CHECK_ONLY,
        ACTION_UPDATE
    }
}
