/*
 * Lookups of parameter and property values by a collection of names, local/world conversion of a
 * Value, and a unit formatter.
 */
using System.Collections.Generic;

namespace Parser.Grammars
{
    public interface IElement
    {
        Value GetParameterValue(ICollection<string> paramName);
        Value GetPropertyValue(Value value, ICollection<string> paramName);
        Value WorldToLocal(Value value);
        Value LocalToWorld(Value value);
        IUnitFormatter UnitFormatter { get; }
    }
}
