using Autodesk.Revit.DB;
using IPropertyWizard;
using Parser.Grammars;
using System;
using System.Reflection;

namespace PWRevit;

/// <summary>
/// Wraps one reflected property of one object so it can be read through IProperty. Writing is not
/// supported.
/// </summary>
internal class APIProperty: IProperty
{
    private PropertyInfo _propInfo;
    private object _targetObject;

    internal APIProperty(PropertyInfo propInfo, object targetObject)
    {
        _propInfo = propInfo;
        _targetObject = targetObject;
    }

    /// <summary>
    /// A property with no getter reads as an empty string rather than throwing, so callers always
    /// get a Value.
    /// </summary>
    public Value GetValue()
    {
        if (_propInfo.CanRead)
        {
            return new Value(_propInfo.GetValue(_targetObject));
        }
        else
        {
            return new Value("");
        }
    }

    public PWUpdateResult SetValue(Value value, PWUpdateAction action)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The property getter runs on every call, so any side effect or exception it has repeats each
    /// time.
    /// </summary>
    public bool IsElementReference()
    {
        var val = _propInfo.GetValue(_targetObject);
        return (val is Element || val is ElementId);
    }

    public Element AsElement()
    {
        var val = _propInfo.GetValue(_targetObject);
        if (val is Element) return (val as Element);
        ElementId id = (val as ElementId);
        if (id != null)
        {
            // Resolving an id requires the target to be an Element; a non-Element target, such as
            // a category, has no document to resolve it in and gives null.
            return (_targetObject as Element)?.Document.GetElement(id);
        }
        return null;
    }

    /// <summary>
    /// Same as AsElement, except non-reference values pass through unchanged instead of becoming
    /// null, and so does an id on a non-Element target, which has no document to resolve it in.
    /// </summary>
    public object AsObject()
    {
        var val = _propInfo.GetValue(_targetObject);
        ElementId id = val as ElementId;
        if (id != null && _targetObject is Element element)
        {
            return element.Document.GetElement(id);
        }
        else
        {
            return val;
        }
    }
}
