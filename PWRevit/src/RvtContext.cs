/*
 * Gives the core code a view of Revit through IContext. It holds the UI application set at
 * startup, reports version text and login state, and builds the ribbon and the warning manager. It
 * also forwards task control to the RvtTaskManager. The trigger methods turn core change kinds and
 * document wrappers into Revit updater triggers, and return silently when Updater is not an
 * IUpdater or the document is not an RvtDbDoc. Most members dereference values assigned later by
 * PWRvtExtApp, so SetApplication, Logger, Updater and TaskManager must be set first.
 */
using System.Windows;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using IPropertyWizard;

namespace PWRevit;

// This class represents the context in which the PropertyWizard is running in Revit.
// One of its key roles is to manage critical objects (The Revit UIControlledApplication and its associated ControlledApplication).
public class RvtContext : IContext
{
	private UIControlledApplication? _uiCtrlApp;
	private RvtWarningManager? _rvtWarningManager;

	public IApp? App { get; set; }
	
	public ITaskDialogFactory TaskDialogFactory { get; }

	public ILogger? Logger { get; set; }

	public ICommandManager? CommandManager { get; set; }
	public IFormulaFactory? FormulaFactory { get; set; }

	public bool IsLoggedIn => Autodesk.Revit.ApplicationServices.Application.IsLoggedIn;
	
	public IRvtUpdater? Updater { get; set; }
	public IWindowHelper WindowHelper { get; }

	internal RvtTaskManager? TaskManager { get; set; }

	internal RvtContext()
	{
		TaskDialogFactory = new RvtTaskDialogFactory();
		
		WindowHelper = new RvtWindowHelper();
	}

	internal void SetApplication(UIControlledApplication uiCtrlApp)
	{
		_uiCtrlApp = uiCtrlApp;
	}

	public string RevitVersionString
	{
		get
		{
			// Before SetApplication this returns an empty string. Afterwards it joins name, number
			// and build with ", ", giving the form "Name, Number, Build".
			if (_uiCtrlApp == null) { return ""; }

			var ctrlApp = _uiCtrlApp.ControlledApplication;
			return ctrlApp.VersionName + ", " + ctrlApp.VersionNumber + ", " + ctrlApp.VersionBuild;
		}
	}

	public void CreateRibbon()
	{
		var ribbonPanelManager = new RvtRibbonPanelManager();
		
		ribbonPanelManager.CreateRibbon(_uiCtrlApp!, Logger!);
	}

	public void RegisterWarnings()
	{
		_rvtWarningManager = new RvtWarningManager(Logger!);
		_rvtWarningManager.RegisterWarnings();
	}

	public void PostWarning(IRvtDbDoc dbDoc, IRvtElement element)
	{
		// Depends on RegisterWarnings having created the warning manager.
		_rvtWarningManager!.PostWarning(dbDoc, element);
	}

	public void RefreshProjectBrowser()
	{
		// This will refresh the project browser
		DockablePane dp = new DockablePane(DockablePanes.BuiltInDockablePanes.ProjectBrowser);
		dp.Hide();
		dp.Show();
	}

	public void AddTrigger(IRvtDbDoc rvtDoc, string categoryName, RvtUpdaterChangeType changeType)
	{
		// The pattern both checks and casts, so an Updater of any other type adds no trigger.
		if (Updater is not IUpdater updater) return;
		if (rvtDoc is not RvtDbDoc rvtDbDoc) return;
		
		ChangeType ct = ToChangeType(changeType);
		Document doc = rvtDbDoc.DbDoc;
		// The returned category is not checked for null before the filter is built from it.
		Category cat = rvtDbDoc.GetCategory(categoryName);
		ElementFilter filter = GetCategoryFilter(cat);

		UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), doc, filter, ct);
	}

	public void AddTrigger(IRvtDbDoc rvtDoc, IEnumerable<IRvtElementId> elements, RvtUpdaterChangeType changeType)
	{
		if (Updater is not IUpdater updater) return;
		if (rvtDoc is not RvtDbDoc rvtDbDoc) return;
		
		ChangeType ct = ToChangeType(changeType);
		Document doc = rvtDbDoc.DbDoc;
		// Each IRvtElementId's Id becomes a Revit ElementId, and the whole list is registered as
		// one trigger.
		var elementIds = elements.Select(ele => new ElementId(ele.Id)).ToList();

		UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), doc, elementIds, ct);
	}

	public void AddProjectInfoTrigger(IRvtDbDoc rvtDoc, RvtUpdaterChangeType changeType)
	{
		if (Updater is not IUpdater updater) return;
		if (rvtDoc is not RvtDbDoc rvtDbDoc) return;
		
		ChangeType ct = ToChangeType(changeType);
		Document doc = rvtDbDoc.DbDoc;
              
		// Looks up the Project Information category directly, so no name lookup is needed.
		var category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_ProjectInformation);
		ElementFilter filter = GetCategoryFilter(category);
      
		UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), doc, filter, ct);
	}
	
	private ElementFilter GetCategoryFilter(Category category)
	{
		return new ElementCategoryFilter(category.Id);
	}
	
	private ChangeType ToChangeType(RvtUpdaterChangeType changeType)
	{
		// UPDATE_ADD_ELE triggers only on element additions, while UPDATE_MODIFY_ELE triggers on
		// any change. Any other value throws ArgumentException, which the AddTrigger methods do
		// not catch.
		return changeType switch
		{
			RvtUpdaterChangeType.UPDATE_ADD_ELE => Element.GetChangeTypeElementAddition(),
			RvtUpdaterChangeType.UPDATE_MODIFY_ELE => Element.GetChangeTypeAny(),
			_                            => throw new ArgumentException("Invalid ChangeType")
		};
	}

	public void StartProcessingTasks()
	{
		// TaskManager is assigned in the PWRvtExtApp constructor, so these forwarding methods rely
		// on that having run.
		TaskManager!.Start();
	}

	public void StopProcessingTasks()
	{
		TaskManager!.Stop();
	}

	public void AddTaskManager(ITaskManager taskManager)
	{
		TaskManager!.AddTaskManager(taskManager);
	}

	public void RemoveTaskManager(ITaskManager taskManager)
	{
		TaskManager!.RemoveTaskManager(taskManager);
	}
}
