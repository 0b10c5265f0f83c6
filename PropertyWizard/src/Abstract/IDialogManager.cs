/*
 * Declares dialog operations for an about window and for collecting user feedback.
 */
namespace PropertyWizard.Abstract
{
    internal interface IDialogManager
    {
        bool ShowAboutWindow(bool firstRun, RallaRel.Config config);
        bool CollectUserFeedback(string title, string message, IFeedback feedback, out bool hideErrors, bool isErrorFeedback);
    }
}
