/*
 * Exposes Revit's startup application object through IUIControlledApp, covering version text,
 * ribbon creation, registering and posting warnings, and login state. Logger should be set before
 * CreateRibbon or RegisterWarnings, since both pass it on. RegisterWarnings must also come before
 * PostWarning, which uses the warning manager it creates.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using IPropertyWizard;

namespace PWRevit;

public class UIControlledApp : IUIControlledApp
{
    private readonly UIControlledApplication _uiCtrlApp;
    public ILogger Logger { get; set; }
    private RvtWarningManager _rvtWarningManager;

    public UIControlledApp(UIControlledApplication uiCtrlApp)
    {
        _uiCtrlApp = uiCtrlApp;
    }

    public string RevitVersionString
    {
        get
        {
            var ctrlApp = _uiCtrlApp.ControlledApplication;
            // Joins the version name, number and build, separated by ", ".
            return ctrlApp.VersionName + ", " + ctrlApp.VersionNumber + ", " + ctrlApp.VersionBuild;
        }
    }

    public void CreateRibbon()
    {
        RvtRibbonPanelManager rvtRibbonPanelManager = new RvtRibbonPanelManager();
        rvtRibbonPanelManager.CreateRibbon(_uiCtrlApp , Logger);
    }

    public void RegisterWarnings()
    {
        _rvtWarningManager = new RvtWarningManager(Logger);
        _rvtWarningManager.RegisterWarnings();
    }

    public void PostWarning(IRvtDbDoc rvtDoc, IRvtElement element)
    {
        _rvtWarningManager.PostWarning(rvtDoc, element);
    }

    public bool IsLoggedIn
    {
        get { return Autodesk.Revit.ApplicationServices.Application.IsLoggedIn; }
    }
}
