// Stand-in for the Revit API: failure definitions and the warnings posted to a model.
namespace Autodesk.Revit.DB
{
    public class FailureDefinitionId
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }

    public class FailureDefinition
    {
        private static readonly Dictionary<Guid, FailureDefinition> _definitions = new();

        private FailureDefinition(FailureDefinitionId id, FailureSeverity severity, string messageString)
        {
            Id = id;
            Severity = severity;
            MessageString = messageString;
        }

        public FailureDefinitionId Id { get; }
        public FailureSeverity Severity { get; }
        public string MessageString { get; }

        public static FailureDefinition CreateFailureDefinition(FailureDefinitionId id, FailureSeverity severity, string messageString)
        {
            var definition = new FailureDefinition(id, severity, messageString);
            lock (_definitions) _definitions[id.Guid] = definition;
            return definition;
        }

        internal static FailureDefinition Find(FailureDefinitionId id)
        {
            lock (_definitions) return id != null && _definitions.TryGetValue(id.Guid, out var d) ? d : null;
        }
    }

    public class FailureMessage
    {
        public FailureMessage(FailureDefinitionId id)
        {
            Definition = FailureDefinition.Find(id) ?? throw new Exceptions.ArgumentException("The failure definition is not registered.");
        }

        internal FailureDefinition Definition { get; }
        internal List<ElementId> FailingElements { get; } = new();

        public FailureMessage SetFailingElement(ElementId id)
        {
            FailingElements.Clear();
            FailingElements.Add(id);
            return this;
        }
    }

    public class FailureMessageKey { }
}
