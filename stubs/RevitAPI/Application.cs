// Stand-in for the Revit API: the application. Creating, opening and activating models, signing in
// and finishing start-up are the stand-in's own part of what Revit does for its user.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using System.IO;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        private static string _loginUserId;
        private readonly Dictionary<string, Document> _files = new();
        private readonly List<Document> _openDocuments = new();

        public Application()
        {
            Create = new Creation.Application();
        }

        /// <summary>
        /// Plain sign-in stand-in: whoever the host says is signed in.
        /// </summary>
        public static bool IsLoggedIn => _loginUserId != null;

        public static void SignIn(string userId) => _loginUserId = userId;

        public static void SignOut() => _loginUserId = null;

        public string LoginUserId => _loginUserId ?? "";
        /// <summary>
        /// VersionNumber is fixed at 2025 in this stub, and VersionName and VersionBuild are built
        /// from it; Revit reports the version and build that are actually running.
        /// </summary>
        public string VersionName => "Autodesk Revit " + VersionNumber;
        public string VersionNumber => "2025";
        public string VersionBuild => VersionNumber + ".0.0";
        public string SharedParametersFilename { get; set; } = "";
        public Creation.Application Create { get; }

        /// <summary>
        /// The model the user works in: the last one created or opened and not closed.
        /// </summary>
        public Document ActiveDocument => _openDocuments.LastOrDefault();

        public event EventHandler<ApplicationInitializedEventArgs> ApplicationInitialized;
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentSavingEventArgs> DocumentSaving;
        public event EventHandler<DocumentSynchronizedWithCentralEventArgs> DocumentSynchronizedWithCentral;
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;

        /// <summary>
        /// Null when no file is set or it does not exist.
        /// </summary>
        public DefinitionFile OpenSharedParameterFile() =>
            File.Exists(SharedParametersFilename) ? new DefinitionFile(SharedParametersFilename) : null;

        /// <summary>
        /// Revit has started and its add-ins are loaded.
        /// </summary>
        public void FinishStartup() => ApplicationInitialized?.Invoke(this, new ApplicationInitializedEventArgs());

        public Document NewProjectDocument(string title)
        {
            var document = new Document(this, title);
            _openDocuments.Add(document);
            DocumentCreated?.Invoke(this, new DocumentCreatedEventArgs(document));
            return document;
        }

        /// <summary>
        /// Opens a model saved in this session.
        /// </summary>
        public Document OpenDocumentFile(string path, bool readOnly = false)
        {
            // This stub can open only files that Save or SynchronizeWithCentral stored in this
            // Application's memory and throws for any other path; Revit reads the model from disk.
            if (!_files.TryGetValue(path, out Document saved))
                throw new Exceptions.ArgumentException("The file does not exist: " + path);
            Document document = saved.CopyFor(this);
            document.IsReadOnly = readOnly;
            _openDocuments.Add(document);
            DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(document));
            return document;
        }

        internal void StoreFile(string path, Document document) => _files[path] = document;
        internal void RemoveOpenDocument(Document document) => _openDocuments.Remove(document);
        internal void RaiseDocumentSaving(DocumentSavingEventArgs e) => DocumentSaving?.Invoke(this, e);
        internal void RaiseDocumentSynchronizedWithCentral(DocumentSynchronizedWithCentralEventArgs e) => DocumentSynchronizedWithCentral?.Invoke(this, e);
        internal void RaiseDocumentClosing(DocumentClosingEventArgs e) => DocumentClosing?.Invoke(this, e);
        internal void RaiseDocumentClosed(DocumentClosedEventArgs e) => DocumentClosed?.Invoke(this, e);
    }

    /// <summary>
    /// The application as an add-in sees it at start-up; its events are the application's.
    /// </summary>
    public class ControlledApplication
    {
        private readonly Application _application;

        internal ControlledApplication(Application application) { _application = application; }

        public string VersionName => _application.VersionName;
        public string VersionNumber => _application.VersionNumber;
        public string VersionBuild => _application.VersionBuild;

        public event EventHandler<ApplicationInitializedEventArgs> ApplicationInitialized
        {
            add => _application.ApplicationInitialized += value;
            remove => _application.ApplicationInitialized -= value;
        }
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated
        {
            add => _application.DocumentCreated += value;
            remove => _application.DocumentCreated -= value;
        }
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened
        {
            add => _application.DocumentOpened += value;
            remove => _application.DocumentOpened -= value;
        }
        public event EventHandler<DocumentSavingEventArgs> DocumentSaving
        {
            add => _application.DocumentSaving += value;
            remove => _application.DocumentSaving -= value;
        }
        public event EventHandler<DocumentSynchronizedWithCentralEventArgs> DocumentSynchronizedWithCentral
        {
            add => _application.DocumentSynchronizedWithCentral += value;
            remove => _application.DocumentSynchronizedWithCentral -= value;
        }
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing
        {
            add => _application.DocumentClosing += value;
            remove => _application.DocumentClosing -= value;
        }
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed
        {
            add => _application.DocumentClosed += value;
            remove => _application.DocumentClosed -= value;
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public CategorySet NewCategorySet() => new CategorySet();
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);
    }
}
