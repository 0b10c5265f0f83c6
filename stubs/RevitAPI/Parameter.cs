// Stand-in for the Revit API: parameters, their definitions, the shared-parameter file and the
// bindings that give the elements of some categories a parameter.
using System.Globalization;
using System.IO;

namespace Autodesk.Revit.DB
{
    public abstract class Definition
    {
        protected Definition(string name, ForgeTypeId dataType)
        {
            Name = name;
            DataType = dataType ?? new ForgeTypeId();
        }

        public string Name { get; }
        private ForgeTypeId DataType { get; }
        public ForgeTypeId GetDataType() => DataType;
    }

    /// <summary>
    /// A parameter's definition inside the model: built-in, project or shared (with its Guid).
    /// </summary>
    public class InternalDefinition : Definition
    {
        public InternalDefinition(string name, ForgeTypeId dataType, BuiltInParameter builtInParameter = BuiltInParameter.INVALID,
            Guid? guid = null, bool variesAcrossGroups = false) : base(name, dataType)
        {
            BuiltInParameter = builtInParameter;
            Guid = guid;
            VariesAcrossGroups = variesAcrossGroups;
        }

        public BuiltInParameter BuiltInParameter { get; }
        public bool VariesAcrossGroups { get; }
        internal Guid? Guid { get; }
    }

    /// <summary>
    /// A definition read from a shared-parameter file.
    /// </summary>
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, ForgeTypeId dataType, Guid guid) : base(name, dataType)
        {
            GUID = guid;
        }

        public Guid GUID { get; }
    }

    public class Parameter
    {
        private object _value;

        internal Parameter(Element element, InternalDefinition definition, bool isReadOnly)
        {
            Element = element;
            Definition = definition;
            IsReadOnly = isReadOnly;
            StorageType = StorageTypeOf(definition.GetDataType());
        }

        public Definition Definition { get; }
        public Element Element { get; private set; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; }
        public bool HasValue { get; private set; }

        private static StorageType StorageTypeOf(ForgeTypeId dataType)
        {
            if (dataType.Empty()) return StorageType.ElementId;
            if (dataType == SpecTypeId.String.Text || dataType == SpecTypeId.String.Url) return StorageType.String;
            if (dataType == SpecTypeId.Int.Integer || dataType == SpecTypeId.Int.NumberOfPoles || dataType == SpecTypeId.Boolean.YesNo) return StorageType.Integer;
            return StorageType.Double;
        }

        public string AsString() => StorageType == StorageType.String ? (string)_value : null;
        public int AsInteger() => StorageType == StorageType.Integer && HasValue ? (int)_value : 0;
        public double AsDouble() => StorageType == StorageType.Double && HasValue ? (double)_value : 0.0;
        public ElementId AsElementId() => StorageType == StorageType.ElementId && HasValue ? (ElementId)_value : ElementId.InvalidElementId;

        public bool Set(string value) => StorageType == StorageType.String && Write(value);
        public bool Set(int value) => StorageType == StorageType.Integer && Write(value);
        public bool Set(double value) => StorageType == StorageType.Double && Write(value);
        public bool Set(ElementId value) => StorageType == StorageType.ElementId && Write(value);

        /// <summary>
        /// A read-only parameter refuses the write; Revit itself keeps such values current.
        /// </summary>
        private bool Write(object value)
        {
            if (IsReadOnly) throw new Exceptions.InvalidOperationException("The parameter is read-only.");
            SetValue(value);
            return true;
        }

        internal void SetValue(object value)
        {
            object oldValue = _value;
            bool oldHasValue = HasValue;
            Element.Changed(() => { _value = oldValue; HasValue = oldHasValue; });
            _value = value;
            HasValue = true;
        }

        internal Parameter CopyFor(Element element)
        {
            var copy = (Parameter)MemberwiseClone();
            copy.Element = element;
            return copy;
        }
    }

    /// <summary>
    /// Reads Revit's shared-parameter text format: tab-separated GROUP and PARAM lines.
    /// </summary>
    public class DefinitionFile
    {
        private static readonly Dictionary<string, ForgeTypeId> _dataTypes = new()
        {
            { "TEXT", SpecTypeId.String.Text },
            { "URL", SpecTypeId.String.Url },
            { "INTEGER", SpecTypeId.Int.Integer },
            { "NUMBER", SpecTypeId.Number },
            { "LENGTH", SpecTypeId.Length },
            { "AREA", SpecTypeId.Area },
            { "VOLUME", SpecTypeId.Volume },
            { "ANGLE", SpecTypeId.Angle },
            { "YESNO", SpecTypeId.Boolean.YesNo },
        };

        internal DefinitionFile(string filename)
        {
            var groupNames = new Dictionary<string, string>();
            foreach (string[] cols in File.ReadAllLines(filename).Select(l => l.Split('\t')))
            {
                if (cols[0] == "GROUP" && cols.Length >= 3)
                {
                    groupNames[cols[1]] = cols[2];
                    Groups.Add(new DefinitionGroup(cols[2]));
                }
                else if (cols[0] == "PARAM" && cols.Length >= 6 && groupNames.TryGetValue(cols[5], out string group))
                {
                    var dataType = _dataTypes.TryGetValue(cols[3], out ForgeTypeId t) ? t : new ForgeTypeId(cols[3]);
                    Groups[group].Definitions.Add(new ExternalDefinition(cols[2], dataType, Guid.Parse(cols[1])));
                }
            }
        }

        public DefinitionGroups Groups { get; } = new DefinitionGroups();
    }

    public class DefinitionGroups : List<DefinitionGroup>
    {
        public DefinitionGroup this[string name] => this.FirstOrDefault(g => g.Name == name);
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(string name) { Name = name; }
        public string Name { get; }
        public Definitions Definitions { get; } = new Definitions();
    }

    public class Definitions : List<Definition>
    {
        public Definition this[string name] => this.FirstOrDefault(d => d.Name == name);
    }

    public abstract class Binding
    {
        protected Binding(CategorySet categories) { Categories = categories; }
        public CategorySet Categories { get; }
        internal abstract bool AppliesTo(Element element);
    }

    public class InstanceBinding : Binding
    {
        public InstanceBinding(CategorySet categories) : base(categories) { }
        internal override bool AppliesTo(Element element) => !(element is ElementType) && Categories.Contains(element.Category);
    }

    public class TypeBinding : Binding
    {
        public TypeBinding(CategorySet categories) : base(categories) { }
        internal override bool AppliesTo(Element element) => element is ElementType && Categories.Contains(element.Category);
    }

    /// <summary>
    /// The project and shared parameters bound to categories; every element of a bound category
    /// has the parameter, including elements added later.
    /// </summary>
    public class BindingMap
    {
        private readonly Document _document;
        private List<(InternalDefinition Definition, Binding Binding)> _bindings = new();

        internal BindingMap(Document document) { _document = document; }

        /// <summary>
        /// groupTypeId is ignored in this stub; Revit uses it to place the parameter under that
        /// group in the element's properties.
        /// </summary>
        public bool Insert(Definition definition, Binding binding, ForgeTypeId groupTypeId)
        {
            Transaction t = _document.RequireTransaction();
            if (_bindings.Any(b => b.Definition.Name == definition.Name)) return false;

            var internalDefinition = new InternalDefinition(definition.Name, definition.GetDataType(),
                guid: (definition as ExternalDefinition)?.GUID);
            _bindings.Add((internalDefinition, binding));
            t.RecordUndo(() => _bindings.RemoveAt(_bindings.Count - 1));
            foreach (Element e in _document.Elements.ToList())
            {
                Apply(e, internalDefinition, binding);
            }
            return true;
        }

        internal void ApplyTo(Element element)
        {
            foreach (var (definition, binding) in _bindings)
            {
                Apply(element, definition, binding);
            }
        }

        private static void Apply(Element element, InternalDefinition definition, Binding binding)
        {
            if (element.Category != null && binding.AppliesTo(element) && !element.Parameters.Any(p => p.Definition == definition))
            {
                element.AddParameter(definition);
            }
        }

        internal BindingMap CopyFor(Document document) => new BindingMap(document) { _bindings = _bindings.ToList() };
    }
}
