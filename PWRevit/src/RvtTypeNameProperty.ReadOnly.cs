using System;
using IPropertyWizard;
using Parser.Grammars;

namespace PWRevit;

/// <summary>
/// A type name is read-only, like a global parameter: it cannot be written or dereferenced.
/// </summary>
internal partial class RvtTypeNameProperty
{
    public PWUpdateResult SetValue(Value value, PWUpdateAction action)
    {
        throw new NotSupportedException();
    }

    public object AsObject()
    {
        throw new NotSupportedException();
    }
}
