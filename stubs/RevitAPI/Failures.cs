// Stand-in for the Revit API: failure definitions and the warnings posted to a model. A warning
// must have a registered definition and is posted inside a transaction; nothing here shows it.
namespace Autodesk.Revit.DB
{
    public class FailureDefinitionId
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }

    public class FailureDefinition
    {
        private static readonly HashSet<Guid> _definitions = new();

        private FailureDefinition() { }

        public static FailureDefinition CreateFailureDefinition(FailureDefinitionId id, FailureSeverity severity, string messageString)
        {
            lock (_definitions) _definitions.Add(id.Guid);
            return new FailureDefinition();
        }

        internal static bool IsRegistered(FailureDefinitionId id)
        {
            lock (_definitions) return id != null && _definitions.Contains(id.Guid);
        }
    }

    public class FailureMessage
    {
        public FailureMessage(FailureDefinitionId id)
        {
            if (!FailureDefinition.IsRegistered(id)) throw new Exceptions.ArgumentException("The failure definition is not registered.");
        }

        public FailureMessage SetFailingElement(ElementId id) => this;
    }

    public class FailureMessageKey { }
}
