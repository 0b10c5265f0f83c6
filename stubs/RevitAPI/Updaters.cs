// Stand-in for the Revit API: dynamic model updaters. When a transaction commits, each registered
// updater whose triggers match the added or modified elements gets Execute, as Revit does.
namespace Autodesk.Revit.DB
{
    public class AddInId
    {
        private readonly Guid _guid;
        public AddInId(Guid guid) { _guid = guid; }
        public Guid GetGUID() => _guid;
    }

    public class UpdaterId : IEquatable<UpdaterId>
    {
        private readonly AddInId _addInId;
        private readonly Guid _guid;

        public UpdaterId(AddInId addInId, Guid guid)
        {
            _addInId = addInId;
            _guid = guid;
        }

        public bool Equals(UpdaterId other) => other != null && _guid == other._guid && _addInId.GetGUID() == other._addInId.GetGUID();
        public override bool Equals(object obj) => Equals(obj as UpdaterId);
        public override int GetHashCode() => _guid.GetHashCode();
    }

    public class ChangeType
    {
        internal static readonly ChangeType Addition = new();
        internal static readonly ChangeType Any = new();
        private ChangeType() { }
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    public class UpdaterData
    {
        private readonly Document _document;
        private readonly ICollection<ElementId> _added, _modified;

        internal UpdaterData(Document document, ICollection<ElementId> added, ICollection<ElementId> modified)
        {
            _document = document;
            _added = added;
            _modified = modified;
        }

        public Document GetDocument() => _document;
        public ICollection<ElementId> GetAddedElementIds() => _added;
        public ICollection<ElementId> GetModifiedElementIds() => _modified;
    }

    public static class UpdaterRegistry
    {
        private class Registration
        {
            public IUpdater Updater;
            public List<(Document Document, Func<Element, bool> Matches, ChangeType ChangeType)> Triggers = new();
        }

        private static readonly List<Registration> _updaters = new();

        public static void RegisterUpdater(IUpdater updater)
        {
            if (Find(updater.GetUpdaterId()) != null) throw new Exceptions.InvalidOperationException("The updater is already registered.");
            _updaters.Add(new Registration { Updater = updater });
        }

        public static void UnregisterUpdater(UpdaterId id) => _updaters.Remove(Get(id));

        /// <summary>
        /// The flag is ignored and only the registration is checked, while Revit records whether
        /// the updater is optional.
        /// </summary>
        public static void SetIsUpdaterOptional(UpdaterId id, bool isOptional) => Get(id);

        public static void AddTrigger(UpdaterId id, Document document, ElementFilter filter, ChangeType change) =>
            Get(id).Triggers.Add((document, filter.PassesFilter, change));

        public static void AddTrigger(UpdaterId id, Document document, ICollection<ElementId> elements, ChangeType change)
        {
            var ids = new HashSet<ElementId>(elements);
            Get(id).Triggers.Add((document, e => ids.Contains(e.Id), change));
        }

        private static Registration Find(UpdaterId id) => _updaters.FirstOrDefault(r => r.Updater.GetUpdaterId().Equals(id));

        private static Registration Get(UpdaterId id) => Find(id) ?? throw new Exceptions.ArgumentException("The updater is not registered.");

        internal static void RunUpdaters(Document document, List<long> created, List<long> modified)
        {
            // Updaters run in registration order here, while Revit groups them by their
            // ChangePriority.
            foreach (Registration r in _updaters.ToList())
            {
                var triggers = r.Triggers.Where(t => t.Document == document).ToList();
                bool Matches(long id, ChangeType change)
                {
                    Element e = document.GetElement(new ElementId(id));
                    return e != null && triggers.Any(t => t.ChangeType == change && t.Matches(e));
                }

                var added = created.Where(id => Matches(id, ChangeType.Addition)).Select(id => new ElementId(id)).ToList();
                var changed = modified.Where(id => Matches(id, ChangeType.Any)).Select(id => new ElementId(id)).ToList();
                if (added.Count > 0 || changed.Count > 0)
                {
                    // Deleted ids are not passed on here, while Revit's UpdaterData also reports
                    // them through GetDeletedElementIds.
                    r.Updater.Execute(new UpdaterData(document, added, changed));
                }
            }
        }
    }
}
