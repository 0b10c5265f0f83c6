// Stand-in for the Revit API: elements and their kinds. Public constructors are the stand-in's own
// way to build a model (Revit creates elements through its editors); they need an open transaction.
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class Element
    {
        private List<Parameter> _parameters = new();
        private Dictionary<Guid, Entity> _entities = new();

        /// <summary>
        /// Builds an element of a category and adds it to the model.
        /// </summary>
        public Element(Document document, BuiltInCategory category, string name = "")
            : this(document, document.Settings.Categories.get_Item(category), name)
        {
            document.AddElement(this);
        }

        internal Element(Document document, Category category, string name)
        {
            Document = document;
            Category = category;
            Name = name;
            Id = document.NewElementId();
            UniqueId = Guid.NewGuid() + "-" + Id.Value.ToString("x8");
        }

        public ElementId Id { get; }
        public string UniqueId { get; }
        public Category Category { get; private set; }
        public Document Document { get; private set; }
        /// <summary>
        /// GroupId is always InvalidElementId in this stub, since no element here ever joins a
        /// group; in Revit it gives the id of the group the element belongs to.
        /// </summary>
        public ElementId GroupId { get; } = ElementId.InvalidElementId;
        public virtual string Name { get; set; }

        public IList<Parameter> GetParameters(string name) => _parameters.Where(p => p.Definition.Name == name).ToList();

        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            _parameters.FirstOrDefault(p => (p.Definition as InternalDefinition)?.BuiltInParameter == parameterId && parameterId != BuiltInParameter.INVALID);

        public Parameter get_Parameter(Guid guid) =>
            _parameters.FirstOrDefault(p => (p.Definition as InternalDefinition)?.Guid == guid);

        public IEnumerable<Parameter> Parameters => _parameters;

        /// <summary>
        /// Gives the element a parameter of this definition, without a value. The stand-in's own
        /// way to build a model; Revit adds parameters through families and bindings.
        /// </summary>
        public Parameter AddParameter(InternalDefinition definition, bool isReadOnly = false)
        {
            var parameter = new Parameter(this, definition, isReadOnly);
            _parameters.Add(parameter);
            Changed(() => _parameters.Remove(parameter));
            return parameter;
        }

        /// <summary>
        /// Sets the element's type, held by its ELEM_TYPE_PARAM parameter.
        /// </summary>
        public ElementId ChangeTypeId(ElementId typeId)
        {
            Parameter p = get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM)
                ?? AddParameter(new InternalDefinition("Type", new ForgeTypeId(), BuiltInParameter.ELEM_TYPE_PARAM), true);
            p.SetValue(typeId);
            return typeId;
        }

        public Entity GetEntity(Schema schema) =>
            _entities.TryGetValue(schema.GUID, out Entity e) ? e.Copy() : new Entity();

        public void SetEntity(Entity entity)
        {
            if (!entity.IsValid()) throw new Exceptions.ArgumentException("The entity is not valid.");
            Guid key = entity.Schema.GUID;
            bool had = _entities.TryGetValue(key, out Entity old);
            _entities[key] = entity.Copy();
            Changed(() => { if (had) _entities[key] = old; else _entities.Remove(key); });
        }

        public static ChangeType GetChangeTypeElementAddition() => ChangeType.Addition;

        public static ChangeType GetChangeTypeAny() => ChangeType.Any;

        /// <summary>
        /// Records a change of this element in the open transaction, with how to undo it.
        /// </summary>
        internal void Changed(Action undo)
        {
            Document.RequireTransaction().RecordModified(this, undo);
        }

        internal Element CopyFor(Document document)
        {
            var copy = (Element)MemberwiseClone();
            copy.Document = document;
            copy.Category = Category == null ? null : document.Settings.Categories.get_Item((BuiltInCategory)Category.Id.Value);
            copy._parameters = _parameters.Select(p => p.CopyFor(copy)).ToList();
            copy._entities = new Dictionary<Guid, Entity>(_entities);
            return copy;
        }
    }

    public class ElementType : Element
    {
        public ElementType(Document document, BuiltInCategory category, string name) : base(document, category, name) { }
    }

    public class View : Element
    {
        public View(Document document, string name, bool isTemplate = false) : this(document, BuiltInCategory.OST_Views, name, isTemplate) { }

        protected View(Document document, BuiltInCategory category, string name, bool isTemplate) : base(document, category, name)
        {
            IsTemplate = isTemplate;
        }

        public bool IsTemplate { get; }
    }

    /// <summary>
    /// A sheet's number is unique in the model and never blank.
    /// </summary>
    public class ViewSheet : View
    {
        public ViewSheet(Document document, string sheetNumber, string name) : base(document, BuiltInCategory.OST_Sheets, name, false)
        {
            AddParameter(new InternalDefinition("Sheet Number", SpecTypeId.String.Text, BuiltInParameter.SHEET_NUMBER), true);
            SheetNumber = sheetNumber;
        }

        public string SheetNumber
        {
            get => get_Parameter(BuiltInParameter.SHEET_NUMBER).AsString();
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    throw new Exceptions.ArgumentException("Sheet number cannot be empty.");
                if (Document.Elements.OfType<ViewSheet>().Any(s => s != this && s.SheetNumber == value))
                    throw new Exceptions.ArgumentException("Sheet number is already in use.");
                get_Parameter(BuiltInParameter.SHEET_NUMBER).SetValue(value);
            }
        }
    }

    public class ProjectInfo : Element
    {
        internal ProjectInfo(Document document)
            : base(document, document.Settings.Categories.get_Item(BuiltInCategory.OST_ProjectInformation), "Project Information") { }
    }

    public abstract class ParameterValue { }

    public class DoubleParameterValue : ParameterValue
    {
        public DoubleParameterValue(double value) { Value = value; }
        public double Value { get; set; }
    }

    public class IntegerParameterValue : ParameterValue
    {
        public IntegerParameterValue(int value) { Value = value; }
        public int Value { get; set; }
    }

    public class StringParameterValue : ParameterValue
    {
        public StringParameterValue(string value) { Value = value; }
        public string Value { get; set; }
    }

    public class ElementIdParameterValue : ParameterValue
    {
        public ElementIdParameterValue(ElementId value) { Value = value; }
        public ElementId Value { get; set; }
    }

    public class NullParameterValue : ParameterValue { }

    public class GlobalParameter : Element
    {
        private readonly InternalDefinition _definition;
        private ParameterValue _value = new NullParameterValue();

        private GlobalParameter(Document document, string name, ForgeTypeId specTypeId) : base(document, (Category)null, name)
        {
            _definition = new InternalDefinition(name, specTypeId);
        }

        public static GlobalParameter Create(Document document, string name, ForgeTypeId specTypeId)
        {
            if (GlobalParametersManager.FindByName(document, name) != ElementId.InvalidElementId)
                throw new Exceptions.ArgumentException("A global parameter with this name already exists.");
            var parameter = new GlobalParameter(document, name, specTypeId);
            document.AddElement(parameter);
            return parameter;
        }

        public Definition GetDefinition() => _definition;

        public ParameterValue GetValue() => _value;

        /// <summary>
        /// Any ParameterValue is accepted here, with no check against the definition's data type;
        /// Revit throws an ArgumentException when the value's kind does not match the parameter's
        /// type.
        /// </summary>
        public void SetValue(ParameterValue value)
        {
            ParameterValue old = _value;
            _value = value;
            Changed(() => _value = old);
        }
    }

    public static class GlobalParametersManager
    {
        public static ElementId FindByName(Document document, string name) =>
            document.Elements.OfType<GlobalParameter>().FirstOrDefault(g => g.Name == name)?.Id ?? ElementId.InvalidElementId;
    }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    /// <summary>
    /// An element that holds only extensible-storage data.
    /// </summary>
    public class DataStorage : Element
    {
        private DataStorage(Document document) : base(document, (Category)null, "") { }

        public static DataStorage Create(Document document)
        {
            var storage = new DataStorage(document);
            document.AddElement(storage);
            return storage;
        }
    }
}
