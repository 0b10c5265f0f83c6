/*
 * Host-neutral task dialog with text, buttons and command links. DefaultButton and CommonButtons
 * are write-only. PWCommandManager compares Show's result with CommandLink1 to see which link was
 * picked.
 */
namespace IPropertyWizard
{
    public interface ITaskDialog
    {
        string MainInstruction { get; set; }
        string MainContent { get; set; }
        string FooterText { get; set; }
        RvtTaskDialogResult DefaultButton { set; }
        RvtTaskDialogCommonButtons CommonButtons { set; }
        void AddCommandLink(RvtTaskDialogCommandLinkId id, string mainContent);
        RvtTaskDialogResult Show();
    }
}
