// Stand-in for the Revit API: transactions with undo, element collectors and filters.
using System.Collections;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Every change to a model happens in one. Commit hands the added and modified elements to
    /// the updaters whose triggers match, then records the changes; disposing a transaction that
    /// was not committed undoes them.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly Document _document;
        private readonly List<Action> _undo = new();
        private readonly List<long> _created = new(), _modified = new(), _deleted = new();
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public Transaction(Document document) : this(document, "") { }

        public Transaction(Document document, string name)
        {
            _document = document;
            Name = name;
        }

        public string Name { get; private set; }

        public TransactionStatus Start(string name)
        {
            Name = name;
            return Start();
        }

        /// <summary>
        /// A read-only model refuses the transaction; a second open transaction is an error.
        /// </summary>
        public TransactionStatus Start()
        {
            // Revit's Start also throws InvalidOperationException when the transaction has no
            // name, but this stub starts a transaction whose name is empty.
            if (_status != TransactionStatus.Uninitialized)
                throw new Exceptions.InvalidOperationException("The transaction has already been started.");
            if (_document.OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("The document already has an open transaction.");
            if (_document.IsReadOnly)
            {
                _status = TransactionStatus.Error;
                return _status;
            }
            _document.OpenTransaction = this;
            _status = TransactionStatus.Started;
            return _status;
        }

        public TransactionStatus Commit()
        {
            // A transaction that has not been started only returns its status here, while Revit's
            // Commit throws InvalidOperationException. RollBack below behaves the same way.
            if (_status != TransactionStatus.Started) return _status;

            UpdaterRegistry.RunUpdaters(_document, _created.Distinct().ToList(), _modified.Except(_created).Distinct().ToList());

            _document.OpenTransaction = null;
            _document.RecordCommit(_created, _modified, _deleted);
            _undo.Clear();
            _status = TransactionStatus.Committed;
            return _status;
        }

        public TransactionStatus RollBack()
        {
            if (_status != TransactionStatus.Started) return _status;
            for (int i = _undo.Count - 1; i >= 0; i--)
            {
                _undo[i]();
            }
            _undo.Clear();
            _document.OpenTransaction = null;
            _status = TransactionStatus.RolledBack;
            return _status;
        }

        public void Dispose()
        {
            RollBack();
        }

        internal void RecordUndo(Action undo) => _undo.Add(undo);

        internal void RecordCreated(Element element, Action undo)
        {
            _created.Add(element.Id.Value);
            _undo.Add(undo);
        }

        internal void RecordModified(Element element, Action undo)
        {
            _modified.Add(element.Id.Value);
            _undo.Add(undo);
        }

        internal void RecordDeleted(Element element, Action undo)
        {
            _deleted.Add(element.Id.Value);
            _undo.Add(undo);
        }
    }

    public abstract class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId _categoryId;

        public ElementCategoryFilter(ElementId categoryId) { _categoryId = categoryId; }

        public override bool PassesFilter(Element element) => element.Category?.Id == _categoryId;
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document _document;
        private readonly List<Func<Element, bool>> _filters = new();

        public FilteredElementCollector(Document document) { _document = document; }

        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);

        public FilteredElementCollector OfCategoryId(ElementId categoryId) => Where(new ElementCategoryFilter(categoryId).PassesFilter);

        public FilteredElementCollector OfCategory(BuiltInCategory category) => OfCategoryId(new ElementId(category));

        public FilteredElementCollector WhereElementIsElementType() => Where(e => e is ElementType);

        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));

        public IList<Element> ToElements() => this.ToList();

        private FilteredElementCollector Where(Func<Element, bool> filter)
        {
            _filters.Add(filter);
            return this;
        }

        /// <summary>
        /// With no filter applied this yields every element of the document, while Revit throws
        /// InvalidOperationException when a collector with no filter is iterated.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() =>
            _document.Elements.Where(e => _filters.All(f => f(e))).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
