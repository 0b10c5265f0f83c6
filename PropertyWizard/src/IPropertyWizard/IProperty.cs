using Parser.Grammars;

namespace IPropertyWizard
{
    /// <summary>
    /// A value a formula reads or writes: a parameter, an API property, a type name or a global
    /// parameter.
    /// </summary>
    public interface IProperty
    {
        Value GetValue();
        PWUpdateResult SetValue(Value value, PWUpdateAction action = PWUpdateAction.ACTION_UPDATE);
        object AsObject();
    }
}
