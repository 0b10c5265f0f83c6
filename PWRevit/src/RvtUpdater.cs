/*
 * Registers a Revit dynamic model updater. When Revit calls Execute, the updater checks the user's
 * entitlement; if the result is full or protected, it wraps the change data and passes it to the
 * app's ProcessUpdate, then logs how long that took. The constructor is private, so
 * RegisterUpdater is the only way to build one, and it both registers the updater and marks it
 * optional. UnregisterUpdater removes it again using the same id. Exceptions raised in Execute are
 * logged and never passed back to Revit.
 */
using System.Diagnostics;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using IPropertyWizard;

namespace PWRevit;

public class RvtUpdater : IUpdater, IRvtUpdater
{
    private readonly UpdaterId _updaterId;
    private readonly IApp _app;
    private readonly ILogger _logger;

    internal static RvtUpdater RegisterUpdater(AddInId id, IApp app, ILogger logger)
    {
        RvtUpdater updater = new(id, app, logger);
        UpdaterRegistry.RegisterUpdater(updater);
        // Marked optional so that documents changed by this updater can still open where the
        // add-in is not loaded, without Revit's warning about a missing updater.
        UpdaterRegistry.SetIsUpdaterOptional(updater.GetUpdaterId(), true);
        return updater;
    }

    internal void UnregisterUpdater()
    {
        UpdaterRegistry.UnregisterUpdater(GetUpdaterId());
    }

    private RvtUpdater(AddInId id, IApp app, ILogger logger)
    {
        // The fixed GUID combined with the add-in id makes the updater id the same in every
        // session, which is what lets UnregisterUpdater find it again.
        _updaterId = new UpdaterId(id, new Guid("51ac22ce-3d77-492a-a2a6-c148251d7dc5"));
        _app = app;
        _logger = logger;
    }

    public void Execute(UpdaterData data)
    {
        try
        {
            Document dbDoc = data.GetDocument();
            Functionality result = CheckEntitlement(dbDoc);
            // Only full and protected functionality run the update; any other result is traced and
            // the change is skipped.
            if (result == Functionality.FunctionalityProtected || result == Functionality.FunctionalityFull)
            {
                ExecuteUpdate(data);
            }
            else
            {
                _logger.ReportTrace($"PMUpdater.Execute: Not entitled: {result}");
            }
        }
        catch (Exception ex)
        {
            // Catching here stops any failure in the entitlement check or the update from escaping
            // into Revit's updater call.
            _logger.ReportException(ex);
        }
    }

    private Functionality CheckEntitlement(Document dbDoc)
    {
        // Sign-in state comes from the static Application property, while the user id comes from
        // the application behind the changed document.
        bool isLoggedIn = Application.IsLoggedIn;
        string userId = dbDoc.Application.LoginUserId;
        return _app.CheckEntitlement(isLoggedIn, userId);
    }

    private void ExecuteUpdate(UpdaterData data)
    {
        // The timing covers wrapping the data and processing it. The elapsed time is logged twice:
        // as trace text with five decimals, for example 12.34567 milliseconds, and as a single
        // metric.
        Stopwatch stopWatch = new Stopwatch();
        stopWatch.Start();
        _logger.ReportTrace("PMUpdater.Execute: Starting");
        IUpdaterData propertyData = new RvtUpdaterData(data, _logger);
        _app.ProcessUpdate(propertyData);
        _logger.ReportTrace("PMUpdater.Execute: Ending");
        stopWatch.Stop();
        TimeSpan ts = stopWatch.Elapsed;
        string time = string.Format("PMUpdater.Execute took {0:N5} milliseconds", ts.TotalMilliseconds);
        _logger.ReportTrace(time);
        _logger.ReportSingleMetric("PMUpdater Timing", "Elapsed Time", ts.TotalMilliseconds);
    }

    public string GetAdditionalInformation()
    {
        return "Manages PropertyWizard Updates";
    }

    public ChangePriority GetChangePriority()
    {
        // Revit uses this priority group to decide when this updater runs relative to other
        // updaters.
        return ChangePriority.FloorsRoofsStructuralWalls;
    }

    public UpdaterId GetUpdaterId()
    {
        return _updaterId;
    }

    public string GetUpdaterName()
    {
        return "SOLNEREX PropertyWizard";
    }
}
