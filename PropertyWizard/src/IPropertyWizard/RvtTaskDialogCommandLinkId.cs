/*
 * The four command link slots a task dialog can show.
 */
namespace IPropertyWizard
{
    public enum RvtTaskDialogCommandLinkId
    {
        CommandLink1,
        CommandLink2,
        CommandLink3,
        CommandLink4
    }
}
