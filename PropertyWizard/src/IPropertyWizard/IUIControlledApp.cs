/*
 * Host-side UI services: logger, version string, login state, ribbon and warnings, with members
 * matching some of IContext's.
 */
namespace IPropertyWizard
{
    public interface IUIControlledApp
    {
        ILogger Logger { get; set; }
        string RevitVersionString { get; }
        bool IsLoggedIn { get; }
        void CreateRibbon();
        void RegisterWarnings();
        void PostWarning(IRvtDbDoc rvtDoc, IRvtElement element);
    }
}
