/*
 * What Show returns: a common button or one of four command links.
 */
namespace IPropertyWizard
{
    public enum RvtTaskDialogResult
    {
        Ok,
        Yes,
        No,
        Retry,
        Cancel,
        Close,
        CommandLink1,
        CommandLink2,
        CommandLink3,
        CommandLink4
    }
}
