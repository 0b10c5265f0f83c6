/*
 * Keeps the add-in's application state for a Revit session: it wires up logging, configuration,
 * commands and formulas, and maps each open Revit document to a PWDocument. The constructor makes
 * the logger and the AzureLogger sink, and OnStartup then builds the entitlement manager, so
 * OnStartup must run before either CheckEntitlement overload. Document events (open, update, save,
 * synchronize, closing, closed) are looked up by the document's DocHashCode in one shared
 * dictionary and passed on to the matching PWDocument. Entitlement checks also set the license
 * suffix shown in FullAppVersion.
 */
using RallaRel;
using IPropertyWizard;
using PropertyWizard.Logger;
using PropertyWizard.RevitCommands;
using PropertyWizard.UI;
using System;
using System.Collections.Generic;

namespace PropertyWizard.Core
{
    public class App : IApp
    {
        internal static readonly string AppVersion = "1.12.0";

        /// <summary>
        /// Adds the license suffix to the base version only when one is set, e.g. "1.12.0-Pro"
        /// after a full entitlement check, otherwise "1.12.0".
        /// </summary>
        internal string FullAppVersion
        {
            get
            {
                if(_licenseSuffix == "")
                {
                    return AppVersion;
                }
                else
                {
                    return AppVersion + "-" + _licenseSuffix;
                }
            }
        }
        /// <summary>
        /// Set by both CheckEntitlement overloads: "Pro" for FunctionalityFull, empty for any other
        /// result.
        /// </summary>
        string _licenseSuffix = "";

        /// <summary>
        /// Points to the most recently constructed App.
        /// </summary>
        public static App ThisApp { get; private set; }
        internal Logger.PWLogger _logger; // internal so for BridgeClasses;
        internal static string RevitVersionString => _revitVersionString;
        static string _revitVersionString;
        private readonly Config _config;
        private readonly IContext _context;
        private EntitlementManager? _entitlementManager;
        private readonly PWCommandManager _commandManager;
        private readonly IFormulaFactory _formulaFactory;
        private AzureLogger _azureLogger;
        public IRvtUpdater Updater { get; set; }

        public bool AppStartUpSuccessful { get; private set; } = false;


        public IPropertyWizard.ILogger Logger => _logger;

        public ICommandManager CommandManager => _commandManager;
        public IFormulaFactory FormulaFactory => _formulaFactory;

        public IConfig Config => _config;
        /// <summary>
        /// Keyed by IRvtDbDoc.DocHashCode; an entry is added on open or new and removed only by
        /// ProcessClosedDocument.
        /// </summary>
        private Dictionary<int, PWDocument> Documents { get; set; } = new Dictionary<int, PWDocument>();

        /// <summary>
        /// Order matters: _config must exist before the logger is given it, and the logger before
        /// SetupLogger attaches the dialog manager and Azure handlers.
        /// </summary>
        public App(IContext context)
        {
            ThisApp = this;
            context.App = this;
            _context = context;
            _config = new Config();
            _logger = new Logger.PWLogger() { Config = _config };
            SetupLogger();
            _commandManager = new PWCommandManager();
            _formulaFactory = new PWFormulaFactory();
        }

        /// <summary>
        /// Returns null for a document that ProcessNewOrOpenedDocument never registered or that has
        /// already been closed.
        /// </summary>
        public PWDocument? GetPWDocument(IRvtDbDoc dbDoc)
        {
            int docId = dbDoc.DocHashCode;
            if (Documents.ContainsKey(docId))
            {
                return Documents[docId];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// On any exception it logs the error, leaves AppStartUpSuccessful false and returns false,
        /// so _entitlementManager may remain null.
        /// </summary>
        public bool OnStartup()
        {
            try
            {
                _revitVersionString = _context.RevitVersionString;
                // _azureLogger is non-null here because the constructor already ran SetupLogger.
                _azureLogger.AddContextProperty("RevitVersion", _revitVersionString);

                _entitlementManager = new EntitlementManager(_context);
                _context.RegisterWarnings();
                _context.CreateRibbon();
                _logger.ReportTrace("PropertyWizard App Startup");

                AppStartUpSuccessful = true;
                return true;
            }
            catch (Exception e)
            {
                AppStartUpSuccessful = false;
                _logger.ReportException(e);
                return false;
            }
        }

        internal void PostWarning(IRvtDbDoc rvtDoc, IRvtElement element)
        {
            _context.PostWarning(rvtDoc, element);
        }

        void SetupLogger()
        {
            var dialogManager = new DialogManager(_logger, _context);
            _logger.DialogManager = dialogManager;

            // Each logger event from here on is also forwarded to the Azure logger.
            _azureLogger = new AzureLogger(_logger, _config.UserId, AppVersion, RevitVersionString);
            _logger.Message += _azureLogger.LogMessage;
            _logger.Exception += _azureLogger.LogException;
            _logger.Feedback += _azureLogger.LogFeedback;
            _logger.CustomEvent += _azureLogger.LogCustomEvent;
        }

        /// <summary>
        /// Dictionary.Add throws if the same hash is already registered, so a document must pass
        /// through ProcessClosedDocument before it can be registered again.
        /// </summary>
        public void ProcessNewOrOpenedDocument(IRvtDbDoc doc)
        {
            PWElementFactory factory = new PWElementFactory();
            var elementFormulaMap = new ElementFormulaMap();
            var pwDoc = PWDocument.CreateAndInitializeNew(doc, _context, factory, elementFormulaMap);
            int docHash = doc.DocHashCode;
            Documents.Add(docHash, pwDoc);
        }

        /// <summary>
        /// An unknown hash is only traced; no exception is raised.
        /// </summary>
        public void ProcessSavingDocument(int docHashCode)
        {
            if (Documents.ContainsKey(docHashCode))
            {
                PWDocument pwDoc = Documents[docHashCode];
                pwDoc.ProcessSavingDocument();
            }
            else
            {
                _logger.ReportTrace("App.ProcessSavingDocument: dbDoc not in Documents");
            }
        }

        public void ProcessSynchronizedDocument(IRvtDbDoc doc)
        {
            int docHashCode = doc.DocHashCode;
            if (Documents.ContainsKey(docHashCode))
            {
                PWDocument pwDoc = Documents[docHashCode];
                pwDoc.UpdateSynchronizedDocument();
            }
            else
            {
                _logger.ReportTrace("App.ProcessSynchronizedDocument: dbDoc not in Documents");
            }
        }

        /// <summary>
        /// This only lets the PWDocument react; the dictionary entry stays until
        /// ProcessClosedDocument.
        /// </summary>
        public void ProcessClosingDocument(int closingDocHash)
        {
            if (Documents.ContainsKey(closingDocHash))
            {
                PWDocument pwDoc = Documents[closingDocHash];
                pwDoc.ProcessClosingDocument();
            }
            else
            {
                _logger.ReportTrace("App.ProcessClosingDocument: dbDoc not in Documents");
            }
        }

        /// <summary>
        /// Removing a hash that is not present does nothing.
        /// </summary>
        public void ProcessClosedDocument(int closedDocHash)
        {
            Documents.Remove(closedDocHash);
        }

        /// <summary>
        /// Re-reads the config on every call. A null document returns AppRemovedTooManyFailures
        /// without asking the entitlement manager; otherwise that manager must already exist from a
        /// successful OnStartup.
        /// </summary>
        public Functionality CheckEntitlement(IRvtDbDoc dbDoc)
        {
            _config.ReadConfig();

            if (dbDoc == null)
            {
                return Functionality.AppRemovedTooManyFailures;
            }
            bool IsLoggedIn = _context.IsLoggedIn;
            string LoginUserId = dbDoc.LoginUserId;

            _context.Logger.ReportTrace("Calling EntitlementManager.CheckEntitlement from App.CheckEntitlement(IRvtDbDoc)");
            Functionality entitlementResult = _entitlementManager!.CheckEntitlement(IsLoggedIn, LoginUserId);
            _licenseSuffix = entitlementResult == Functionality.FunctionalityFull ? "Pro" : "";
            return entitlementResult;
        }

        /// <summary>
        /// Same flow as the document overload, but with login state and user id given directly and
        /// no null check.
        /// </summary>
        public Functionality CheckEntitlement(bool isLoggedIn, string userId)
        {
            _config.ReadConfig();
            _context.Logger.ReportTrace("Calling EntitlementManager.CheckEntitlement from App.CheckEntitlement(bool, string)");
            Functionality entitlementResult = _entitlementManager!.CheckEntitlement(isLoggedIn, userId);
            _licenseSuffix = entitlementResult == Functionality.FunctionalityFull ? "Pro" : "";
            return entitlementResult;
        }

        /// <summary>
        /// Updates for documents that are not registered are traced and ignored.
        /// </summary>
        public void ProcessUpdate(IUpdaterData data)
        {
            PWDocument? pwDoc = GetPWDocument(data.RvtDoc);
            if (pwDoc != null)
            {
                pwDoc.ProcessUpdate(data);
            }
            else
            {
                Logger.ReportTrace("App.ProcessUpdate: PWDocument is null");
            }
        }

        /// <summary>
        /// This and the two check flags below read and write the Config object directly; App keeps
        /// no copy of them.
        /// </summary>
        public bool ExtraChecksEnabled
        {
            get
            {
                return _config.ExtraChecksEnabled;
            }

            set { _config.ExtraChecksEnabled = value; }
        }

        public bool OpenCheckEnabled
        {
            get
            {
                return _config.OpenCheckEnabled;
            }

            set { _config.OpenCheckEnabled = value; }
        }

        public bool SynchCheckEnabled
        {
            get
            {
                return _config.SynchCheckEnabled;
            }

            set { _config.SynchCheckEnabled = value; }
        }
    }
}
