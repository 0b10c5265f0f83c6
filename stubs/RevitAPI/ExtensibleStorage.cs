// Stand-in for the Revit API: extensible storage, data that an add-in keeps on elements under a
// schema of its own.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> _schemas = new();

        internal Schema(Guid guid, Dictionary<string, Type> fields)
        {
            GUID = guid;
            Fields = fields;
        }

        public Guid GUID { get; }
        internal Dictionary<string, Type> Fields { get; }

        public static Schema Lookup(Guid guid)
        {
            lock (_schemas) return _schemas.TryGetValue(guid, out Schema s) ? s : null;
        }

        internal static void Register(Schema schema)
        {
            lock (_schemas)
            {
                if (_schemas.ContainsKey(schema.GUID)) throw new Exceptions.ArgumentException("A schema with this Guid already exists.");
                _schemas.Add(schema.GUID, schema);
            }
        }
    }

    public class SchemaBuilder
    {
        private readonly Guid _guid;
        private readonly Dictionary<string, Type> _fields = new();

        public SchemaBuilder(Guid guid) { _guid = guid; }

        /// <summary>
        /// The name is ignored in this stub and the builder is returned unchanged; Revit keeps it
        /// as the schema's SchemaName.
        /// </summary>
        public SchemaBuilder SetSchemaName(string name) => this;

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType)
        {
            _fields.Add(fieldName, fieldType);
            return new FieldBuilder();
        }

        public Schema Finish()
        {
            var schema = new Schema(_guid, new Dictionary<string, Type>(_fields));
            Schema.Register(schema);
            return schema;
        }
    }

    public class FieldBuilder { }

    /// <summary>
    /// The values of one schema's fields. An entity made without a schema is not valid; an unset
    /// field reads as its type's default.
    /// </summary>
    public class Entity
    {
        private readonly Dictionary<string, object> _values;

        public Entity() { _values = new Dictionary<string, object>(); }

        public Entity(Schema schema) : this() { Schema = schema; }

        private Entity(Schema schema, Dictionary<string, object> values)
        {
            Schema = schema;
            _values = new Dictionary<string, object>(values);
        }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public T Get<T>(string fieldName)
        {
            CheckField(fieldName, typeof(T));
            return _values.TryGetValue(fieldName, out object value) ? (T)value : default;
        }

        public void Set<T>(string fieldName, T value)
        {
            CheckField(fieldName, typeof(T));
            _values[fieldName] = value;
        }

        private void CheckField(string fieldName, Type type)
        {
            if (!IsValid()) throw new Exceptions.InvalidOperationException("The entity is not valid.");
            if (!Schema.Fields.TryGetValue(fieldName, out Type fieldType) || fieldType != type)
                throw new Exceptions.ArgumentException($"The schema has no field {fieldName} of type {type.Name}.");
        }

        internal Entity Copy() => new Entity(Schema, _values);
    }
}
