/*
 * Drives queued work into Revit's API context. A one-second DispatcherTimer raises a journalable
 * ExternalEvent whenever the handler reports it is idle, and that handler holds the registered
 * ITaskManager objects. OnStartup must run before Start, Stop, AddTaskManager or
 * RemoveTaskManager, because it creates the timer, handler and event they all use; OnShutdown
 * stops and releases them.
 */
using System.Windows.Threading;
using Autodesk.Revit.UI;
using IPropertyWizard;
namespace PWRevit;

class RvtTaskManager
{
    private RvtExternalEventHandler _eventHandler;
    private ExternalEvent _externalEvent;
    private DispatcherTimer _dispatcherTimer;
    private readonly RvtContext _context;
    public RvtTaskManager(RvtContext context)
    {
        _context = context;
    }

    internal void OnStartup()
    {
        _eventHandler = new RvtExternalEventHandler(_context);
        _externalEvent = ExternalEvent.CreateJournalable(_eventHandler);

        _dispatcherTimer = new DispatcherTimer
        {
            Interval = new TimeSpan(0, 0, 1)
        };

        _dispatcherTimer.Tick += DispatcherTimer_Tick;
    }

    internal void OnShutdown()
    {
        if (_dispatcherTimer != null)
        {
            _dispatcherTimer.Stop();
        }
        _dispatcherTimer.Tick -= DispatcherTimer_Tick;
        _dispatcherTimer = null;

        _eventHandler = null;
        _externalEvent.Dispose();
        _externalEvent = null;
    }

    internal void Start()
    {
        if (_dispatcherTimer.IsEnabled == false)
        {
            _dispatcherTimer.Start();
        }
    }

    internal void Stop()
    {
        if (_dispatcherTimer.IsEnabled)
        {
            _dispatcherTimer.Stop();
        }
    }

    private void DispatcherTimer_Tick(object sender, EventArgs e)
    {
        // Idle is cleared before Raise, so later ticks do not raise the event again until Idle
        // becomes true again.
        if (_eventHandler.Idle)
        {
            _eventHandler.Idle = false;
            _externalEvent.Raise();
        }
    }

    /// <summary>
    /// Forwards to the handler, so this only works after OnStartup has run.
    /// </summary>
    internal void AddTaskManager(ITaskManager taskManager)
    {
        _eventHandler.AddTaskManager(taskManager);
    }

    internal void RemoveTaskManager(ITaskManager taskManager)
    {
        _eventHandler.RemoveTaskManager(taskManager);
    }
}
