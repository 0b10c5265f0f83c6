// Stand-in for the Revit API: a model held in memory, with its elements, versions and the record of
// what changed in which version. Save, SynchronizeWithCentral and Close are the stand-in's own part
// of what Revit does for its user; they raise the application's document events.
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.DB
{
    public class DocumentVersion
    {
        internal DocumentVersion(Guid versionGuid, int numberOfSaves)
        {
            VersionGUID = versionGuid;
            NumberOfSaves = numberOfSaves;
        }

        public Guid VersionGUID { get; }
        public int NumberOfSaves { get; }
    }

    public class DocumentDifference
    {
        private readonly List<ElementId> _created, _modified, _deleted;

        internal DocumentDifference(List<ElementId> created, List<ElementId> modified, List<ElementId> deleted)
        {
            _created = created;
            _modified = modified;
            _deleted = deleted;
        }

        /// <summary>
        /// This is fixed true in this stub; in Revit it can be false, in which case deleted element
        /// ids are not available.
        /// </summary>
        public bool AreDeletedElementIdsAvailable => true;
        public ICollection<ElementId> GetCreatedElementIds() => _created.ToList();
        public ICollection<ElementId> GetModifiedElementIds() => _modified.ToList();
        public ICollection<ElementId> GetDeletedElementIds() => _deleted.ToList();
    }

    public class Document
    {
        private static int _nextDocumentId = 1;

        private readonly SortedDictionary<long, Element> _elements = new();
        private long _nextElementId = 100000;
        private readonly Units _units = new();

        /// <summary>
        /// One Guid per version; the last is the current one. A change is recorded with the index
        /// of the version it was made in.
        /// </summary>
        private List<Guid> _versions = new() { Guid.NewGuid() };
        private Dictionary<long, int> _createdIn = new(), _modifiedIn = new(), _deletedIn = new();

        internal Document(Application application, string title)
        {
            Application = application;
            Title = title;
            DocumentId = _nextDocumentId++;
            ParameterBindings = new BindingMap(this);
            ProjectInformation = new ProjectInfo(this);
            AddElement(ProjectInformation, recordChange: false);
        }

        public Application Application { get; }
        public string Title { get; }
        public string PathName { get; internal set; } = "";
        /// <summary>
        /// IsFamilyDocument, IsDetached and IsModelInCloud are fixed false in this stub; in Revit
        /// they report whether the document is a family, was opened detached or is stored in the
        /// cloud.
        /// </summary>
        public bool IsFamilyDocument => false;
        public bool IsReadOnly { get; internal set; }
        public bool IsWorkshared { get; set; }
        public bool IsDetached => false;
        public bool IsModified { get; private set; }
        public bool IsModelInCloud => false;
        public Settings Settings { get; } = new Settings();
        public ProjectInfo ProjectInformation { get; private set; }
        public ProjectLocation ActiveProjectLocation { get; } = new ProjectLocation();
        public BindingMap ParameterBindings { get; private set; }

        internal int DocumentId { get; }
        internal Transaction OpenTransaction { get; set; }

        public Units GetUnits() => _units;

        public Element GetElement(ElementId id) =>
            id != null && _elements.TryGetValue(id.Value, out Element e) ? e : null;

        public Element GetElement(string uniqueId) => _elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);

        internal IEnumerable<Element> Elements => _elements.Values;

        public ICollection<ElementId> Delete(ElementId elementId)
        {
            Element element = GetElement(elementId) ?? throw new Exceptions.ArgumentException("The element does not exist in the document.");
            Transaction t = RequireTransaction();
            _elements.Remove(elementId.Value);
            t.RecordDeleted(element, () => _elements[elementId.Value] = element);
            // This stub returns only the given id; Revit's Delete also returns the ids of
            // dependent elements it deleted along with it.
            return new List<ElementId> { elementId };
        }

        public FailureMessageKey PostFailure(FailureMessage failure)
        {
            // This stub only checks for an open transaction; the failure is neither recorded nor
            // reported at commit as Revit does.
            RequireTransaction();
            return new FailureMessageKey();
        }

        /// <summary>
        /// The elements created, modified and deleted since the given version was current.
        /// </summary>
        public DocumentDifference GetChangedElements(Guid versionGuid)
        {
            int index = _versions.IndexOf(versionGuid);
            if (index < 0) throw new Exceptions.ArgumentException("The version is not a version of this document.");

            List<ElementId> Since(Dictionary<long, int> record, Func<long, bool> keep) =>
                record.Where(kv => kv.Value >= index && keep(kv.Key)).Select(kv => new ElementId(kv.Key)).ToList();

            var created = Since(_createdIn, id => _elements.ContainsKey(id));
            var modified = Since(_modifiedIn, id => _elements.ContainsKey(id) && !(_createdIn.TryGetValue(id, out int c) && c >= index));
            var deleted = Since(_deletedIn, id => !_elements.ContainsKey(id));
            return new DocumentDifference(created, modified, deleted);
        }

        public static DocumentVersion GetDocumentVersion(Document document) =>
            new DocumentVersion(document._versions[^1], document._versions.Count - 1);

        internal Transaction RequireTransaction() =>
            OpenTransaction ?? throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");

        internal ElementId NewElementId() => new ElementId(_nextElementId++);

        internal void AddElement(Element element, bool recordChange = true)
        {
            _elements[element.Id.Value] = element;
            ParameterBindings.ApplyTo(element);
            if (recordChange)
            {
                RequireTransaction().RecordCreated(element, () => _elements.Remove(element.Id.Value));
            }
        }

        /// <summary>
        /// Called by Transaction.Commit: the changes now belong to the current version.
        /// </summary>
        internal void RecordCommit(IEnumerable<long> created, IEnumerable<long> modified, IEnumerable<long> deleted)
        {
            int current = _versions.Count - 1;
            foreach (long id in created) { _createdIn[id] = current; IsModified = true; }
            foreach (long id in modified) { _modifiedIn[id] = current; IsModified = true; }
            foreach (long id in deleted) { _deletedIn[id] = current; IsModified = true; }
        }

        /// <summary>
        /// Saves to the application's in-memory file store under PathName (or the title).
        /// </summary>
        public void Save()
        {
            if (IsReadOnly) throw new Exceptions.InvalidOperationException("The document is read-only.");
            // Unlike Revit, a document that was never saved gets its title plus .rvt as its path
            // instead of the call failing, and no DocumentSaved event follows.
            if (PathName.Length == 0) PathName = Title + ".rvt";
            Application.RaiseDocumentSaving(new DocumentSavingEventArgs(this));
            _versions.Add(Guid.NewGuid());
            IsModified = false;
            Application.StoreFile(PathName, CopyFor(null));
        }

        /// <summary>
        /// In this stand-in the central model is the saved file: synchronizing saves a new version
        /// there, then raises DocumentSynchronizedWithCentral.
        /// </summary>
        public void SynchronizeWithCentral()
        {
            // Unlike Revit, this stub takes no options and raises no
            // DocumentSynchronizingWithCentral event beforehand.
            if (!IsWorkshared) throw new Exceptions.InvalidOperationException("The document is not workshared.");
            if (PathName.Length == 0) PathName = Title + ".rvt";
            _versions.Add(Guid.NewGuid());
            IsModified = false;
            Application.StoreFile(PathName, CopyFor(null));
            Application.RaiseDocumentSynchronizedWithCentral(new DocumentSynchronizedWithCentralEventArgs(this));
        }

        /// <summary>
        /// saveModified defaults to false in this stub, while Revit's parameterless Close saves a
        /// modified document.
        /// </summary>
        public bool Close(bool saveModified = false)
        {
            if (saveModified && IsModified) Save();
            Application.RaiseDocumentClosing(new DocumentClosingEventArgs(this, DocumentId));
            Application.RemoveOpenDocument(this);
            Application.RaiseDocumentClosed(new DocumentClosedEventArgs(DocumentId));
            return true;
        }

        /// <summary>
        /// A copy of this model's state, as a saved file holds it or a newly opened document reads it.
        /// </summary>
        internal Document CopyFor(Application application)
        {
            var copy = new Document(application ?? Application, Title)
            {
                PathName = PathName,
                IsWorkshared = IsWorkshared,
                _nextElementId = _nextElementId,
                _versions = _versions.ToList(),
                _createdIn = new(_createdIn),
                _modifiedIn = new(_modifiedIn),
                _deletedIn = new(_deletedIn),
            };
            copy._elements.Clear();
            copy.ParameterBindings = ParameterBindings.CopyFor(copy);
            foreach (Element e in _elements.Values)
            {
                copy._elements[e.Id.Value] = e.CopyFor(copy);
            }
            copy.ProjectInformation = (ProjectInfo)copy._elements[ProjectInformation.Id.Value];
            return copy;
        }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a) => new XYZ(-a.X, -a.Y, -a.Z);
        public override string ToString() => $"({X}, {Y}, {Z})";
    }

    /// <summary>
    /// A translation; enough for the shared-coordinates offset of a project location.
    /// </summary>
    public class Transform
    {
        public Transform(XYZ origin) { Origin = origin; }
        public XYZ Origin { get; }
        public Transform Inverse => new Transform(-Origin);
        public XYZ OfPoint(XYZ point) => point + Origin;
    }

    public class ProjectLocation
    {
        /// <summary>
        /// Where the project's origin lies in shared coordinates.
        /// </summary>
        public XYZ SharedOrigin { get; set; } = new XYZ(0, 0, 0);

        public Transform GetTotalTransform() => new Transform(SharedOrigin);
    }
}
