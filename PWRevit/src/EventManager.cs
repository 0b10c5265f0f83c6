/*
 * Connects Revit application events to the IApp instance. RegisterEvents stores the logger and
 * subscribes the handlers, and each handler catches and reports its own exceptions, so the logger
 * must be set before any event fires. The opened, created and synchronized handlers forward an
 * RvtDbDoc wrapper only when the event status is Succeeded, while the saving and closing handlers
 * forward only the document's hash code. Closing a document spans two events: the closing handler
 * records the hash code by DocumentId, and the closed handler looks it up, forwards it and removes
 * the entry.
 */
using Autodesk.Revit.DB.Events;

using IPropertyWizard;

namespace PWRevit;

internal class EventManager
{
	/// <summary>
	/// Stays null until RegisterEvents assigns it, and every handler dereferences it with !, so
	/// RegisterEvents must run before Revit raises any event.
	/// </summary>
	private ILogger? _logger = null;
	private readonly IApp _app;

	/// <summary>
	/// Maps a Revit DocumentId to that document's hash code. An entry is added on DocumentClosing
	/// and removed only when a DocumentClosed event with a Succeeded status arrives for the same
	/// id.
	/// </summary>
	private readonly Dictionary<int, int> _closingDocuments = new();

	internal EventManager(IApp app)
	{
		_app = app;
	}

	internal void RegisterEvents(Autodesk.Revit.UI.UIControlledApplication a, ILogger logger, IConfig config)
	{
		_logger = logger;

		RegisterApplicationInitializedEvent(a, config);
		RegisterDocumentEvents(a);
	}

	/// <summary>
	/// Detaches the six document handlers that RegisterDocumentEvents attached.
	/// </summary>
	internal void UnregisterEvents(Autodesk.Revit.UI.UIControlledApplication a, ILogger logger, IConfig config)
	{
		UnregisterDocumentEvents(a);
	}

	private void RegisterApplicationInitializedEvent(Autodesk.Revit.UI.UIControlledApplication a, IConfig config)
	{
		// The initialized handler is attached only while no logging choice is stored. When a
		// choice is already set, config collection at initialization is skipped.
		if (!config.LoggingChoiceSet)
		{
			a.ControlledApplication.ApplicationInitialized += new EventHandler<ApplicationInitializedEventArgs>(OnApplicationInitialized);
		}
	}
	
	private void OnApplicationInitialized(object? sender, ApplicationInitializedEventArgs e)
	{
		try
		{
			// Since we didn't start logging yet when the Config was created, this is our chance to collect the config
			// elements that are supposed to go into the log header.
			_logger!.CollectConfig(true);
		}
		catch (Exception x)
		{
			_logger!.ReportException(x);
		}
	}

	private void RegisterDocumentEvents(Autodesk.Revit.UI.UIControlledApplication uiApp)
	{
		try
		{
			uiApp.ControlledApplication.DocumentOpened += new EventHandler<DocumentOpenedEventArgs>(Application_DocumentOpened);
			uiApp.ControlledApplication.DocumentCreated += new EventHandler<DocumentCreatedEventArgs>(Application_DocumentCreated);
			uiApp.ControlledApplication.DocumentSaving += new EventHandler<DocumentSavingEventArgs>(Application_DocumentSaving);
			uiApp.ControlledApplication.DocumentSynchronizedWithCentral += new EventHandler<DocumentSynchronizedWithCentralEventArgs>(Application_DocumentSynchronized);
			uiApp.ControlledApplication.DocumentClosing += new EventHandler<DocumentClosingEventArgs>(this.Application_DocumentClosing);
			uiApp.ControlledApplication.DocumentClosed += new EventHandler<DocumentClosedEventArgs>(this.Application_DocumentClosed);
		}
		catch (Exception e)
		{
			_logger!.ReportException(e);
		}
	}

	private void UnregisterDocumentEvents(Autodesk.Revit.UI.UIControlledApplication uiApp)
	{
		try
		{
			// A new delegate still removes the earlier subscription, because delegates over the
			// same method and target compare equal.
			uiApp.ControlledApplication.DocumentOpened -= new EventHandler<DocumentOpenedEventArgs>(Application_DocumentOpened);
			uiApp.ControlledApplication.DocumentCreated -= new EventHandler<DocumentCreatedEventArgs>(Application_DocumentCreated);
			uiApp.ControlledApplication.DocumentSaving -= new EventHandler<DocumentSavingEventArgs>(Application_DocumentSaving);
			uiApp.ControlledApplication.DocumentSynchronizedWithCentral -= new EventHandler<DocumentSynchronizedWithCentralEventArgs>(Application_DocumentSynchronized);
			uiApp.ControlledApplication.DocumentClosing -= new EventHandler<DocumentClosingEventArgs>(this.Application_DocumentClosing);
			uiApp.ControlledApplication.DocumentClosed -= new EventHandler<DocumentClosedEventArgs>(this.Application_DocumentClosed);
		}
		catch (Exception e)
		{
			_logger!.ReportException(e);
		}
	}

	private void Application_DocumentOpened(object sender, DocumentOpenedEventArgs args)
	{
		try
		{
			if (args.Status == Autodesk.Revit.DB.Events.RevitAPIEventStatus.Succeeded)
			{
				if (args.Document != null)
				{
					// Family documents are skipped, so only project documents reach IApp.
					if (!args.Document.IsFamilyDocument)
					{
						_logger!.ReportTrace("PropertyWizard App: Document Opened");

						var rvtDoc = new RvtDbDoc(args.Document, _logger!);
						_app.ProcessNewOrOpenedDocument(rvtDoc);
					}
				}
			}
		}
		catch (Exception e)
		{
			_logger!.ReportException(e);
		}
	}
	
	private void Application_DocumentCreated(object sender, DocumentCreatedEventArgs args)
	{
		try
		{
			if (args.Status == Autodesk.Revit.DB.Events.RevitAPIEventStatus.Succeeded)
			{
				if (args.Document != null)
				{
					if (!args.Document.IsFamilyDocument)
					{
						_logger!.ReportTrace("PropertyWizard App: Document Created");

						var rvtDoc = new RvtDbDoc(args.Document, _logger!);
						_app.ProcessNewOrOpenedDocument(rvtDoc);
					}
				}
			}
		}
		catch (Exception e)
		{
			_logger!.ReportException(e);
		}
	}
	
	private void Application_DocumentSaving(object sender, DocumentSavingEventArgs args)
	{
		try
		{
			var doc = args.Document;
			if (doc != null)
			{
				if (!doc.IsFamilyDocument)
				{
					// Saving carries no wrapper and no status check, only the hash code that IApp
					// uses to identify the open document.
					_app.ProcessSavingDocument(doc.GetHashCode());
				}
			}
		}
		catch (Exception e)
		{
			_logger!.ReportException(e);
		}
	}

	private void Application_DocumentSynchronized(object sender, DocumentSynchronizedWithCentralEventArgs args)
	{
		try
		{
			if (args.Status == Autodesk.Revit.DB.Events.RevitAPIEventStatus.Succeeded)
			{
				// Unlike the open and create handlers, this one does not exclude family documents.
				if (args.Document != null)
				{
					_logger!.ReportTrace("PropertyWizard App: Document Synchronized");
					
					var rvtDoc = new RvtDbDoc(args.Document, _logger!);
					_app.ProcessSynchronizedDocument(rvtDoc);
				}
			}
		}
		catch (Exception e)
		{
			_logger!.ReportException(e);
		}
	}
	
	private void Application_DocumentClosing(object? sender, DocumentClosingEventArgs args)
	{
		try
		{
			if (args.Document != null)
			{
				if (!args.Document.IsFamilyDocument)
				{
					// The same hash code is passed on DocumentClosing and stored for
					// DocumentClosed, so IApp sees one identity for both steps.
					int documentHashCode = args.Document.GetHashCode();
					_app.ProcessClosingDocument(documentHashCode);
					// Dictionary.Add throws if this DocumentId is already mapped, which happens
					// when an earlier closing had no succeeded close. The exception is reported
					// below after ProcessClosingDocument has already run.
					_closingDocuments.Add(args.DocumentId, documentHashCode);
				}
			}
		}
		catch (Exception e)
		{
			_logger!.ReportException(e);
		}
	}

	private void Application_DocumentClosed(object? sender, DocumentClosedEventArgs args)
	{
		try
		{
			// Since the time between the Closing and the Closed events can be significant,
			// we need to use the DocumentId to look up the hashcode across multiple API calls.
			// Some funtionality can't be implemented in the Closing event without causing
			// Revit to crash.
			if (args.Status == Autodesk.Revit.DB.Events.RevitAPIEventStatus.Succeeded)
			{
				// No entry means nothing is forwarded, for example for a family document. On a
				// status other than Succeeded the entry is kept in the map.
				if (_closingDocuments.TryGetValue(args.DocumentId, out int documentHashCode))
				{
					_app.ProcessClosedDocument(documentHashCode);
					_closingDocuments.Remove(args.DocumentId);
				}
			}
		}
		catch (Exception e)
		{
			_logger!.ReportException(e);
		}
	}
}
