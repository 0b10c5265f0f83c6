/*
 * Serves as the Revit entry point. The constructor creates the context, the core App and the
 * managers, and cross-links them through the context. OnStartup stores the UI application and runs
 * the core startup. Only when that succeeds does it register events, the updater and the task
 * manager, and give the context to the command classes. OnShutdown undoes those registrations.
 */
using Autodesk.Revit.UI;

using IPropertyWizard;

using PropertyWizard.Core;

namespace PWRevit;

public class PWRvtExtApp : IExternalApplication
{
	private readonly IApp _app;
	private readonly EventManager _eventManager;
	private readonly RvtTaskManager _taskManager;
	private readonly ILogger _logger;
	private readonly IConfig _config;
	private RvtUpdater? _updater;
	private readonly RvtContext _context;

	public PWRvtExtApp()
	{
		// The context is created first because App takes it, and App's logger, command manager and
		// factory are copied into it afterwards.
		_context = new RvtContext();
		
		_app = new App(_context);
		
		_logger = _app.Logger;
		_config = _app.Config;
		
		_eventManager = new EventManager(_app);

		_context.Logger = _app.Logger;
		_context.CommandManager = _app.CommandManager;
		_context.FormulaFactory = _app.FormulaFactory;
		
		_taskManager = new RvtTaskManager(_context);
		_context.TaskManager = _taskManager;
	}

	public Result OnStartup(UIControlledApplication application)
	{
		_context.SetApplication(application);
		
		// When the core startup returns false, nothing is registered and Revit receives Failed.
		if (_app.OnStartup())
		{
			// Set up the events
			_eventManager.RegisterEvents(application, _logger, _config);

			// Register Updater
			_updater = RvtUpdater.RegisterUpdater(application.ActiveAddInId, _app, _logger);
			_taskManager.OnStartup();
			
			_app.Updater = _updater;
			_context.Updater = _updater;

			// Pass the context to any command classes that need it
			CommandShowWindow.Context = _context;
			CommandException.Context = _context;
			CommandRevitTest.Context = _context;
			CommandAddBadFormula.Context = _context;
			CommandShowElementFormulaMap.Context = _context;

			return Result.Succeeded;
		}
		
		return Result.Failed;
	}

	public Result OnShutdown(UIControlledApplication application)
	{
		try
		{
			_ = new UIControlledApp(application);

			_eventManager.UnregisterEvents(application, _logger, _config);

			// _updater is set only by a successful startup; otherwise this line throws, and the
			// catch reports it and returns Failed.
			_updater!.UnregisterUpdater();
			
			_taskManager.OnShutdown();

			return Result.Succeeded;
		}
		catch (Exception x)
		{
			_logger.ReportException(x);

			return Result.Failed;
		}
	}
}
