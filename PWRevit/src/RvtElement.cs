/*
 * Wraps one Revit Element for the formula layer. It exposes ids, category and type information,
 * and looks up parameters by name, by built-in parameter name or by GUID. It converts points
 * between internal and shared coordinates and reaches document-level objects, such as project
 * information and global parameters, through the wrapped element's document. When a lookup finds
 * nothing it returns null, while the coordinate methods throw when the value isn't an XYZ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using IPropertyWizard;
using Parser.Grammars;

namespace PWRevit;

/// <inheritdoc/>
public class RvtElement : IRvtElement
{
    private Element? _element;

    /// <summary>
    /// The element must not be null. EleId is captured once here from the element's id, while Id
    /// reads the wrapped element on every call; Id returns the int IntegerValue, whereas EleId.Id
    /// returns the long Value.
    /// </summary>
    internal RvtElement(Element ele)
    {
        if (ele == null)
            throw new ArgumentNullException("ele", "RvtElement.ctor: input ele is null");
        _element = ele;
        EleId = new RvtElementId(ele.Id);
    }

    /// <inheritdoc/>
    public int Id
    {
        get
        {
            if (_element == null)
                throw new InvalidOperationException("RvtElement.Id: _element is null");
            if (_element.Id == null)
                throw new InvalidOperationException("RvtElement.Id: _element.Id is null");
            return _element.Id.IntegerValue;
        }
    }

    /// <inheritdoc/>
    public IRvtElementId EleId { get; }

    /// <inheritdoc/>
    public string UniqueId
    {
        get => _element.UniqueId;
    }

    /// <inheritdoc/>
    public string CategoryName => _element.Category?.Name ?? "Null";

    /// <inheritdoc/>
    public bool IsElementType => _element is ElementType;

    /// <inheritdoc/>
    public string? GetSheetNumber() => (_element as ViewSheet)?.SheetNumber;

    /// <inheritdoc/>
    public void SetSheetNumber(string newNumber) => (_element as ViewSheet).SheetNumber = newNumber;

    /// <summary>
    /// Converts a location from the document's internal project coordinates to the
    /// shared coordinates for the project.
    /// </summary>
    /// <param name="value">The location.</param>
    /// <returns>The converted location.</returns>
    public Value LocalToWorld(Value value)
    {
        // LocalToWorld applies the inverse of the same total transform that WorldToLocal applies
        // directly, so the two methods undo each other for a given point.
        if (value.AsDynamic() is XYZ xyz)
        {
            var totalTransform = _element.Document.ActiveProjectLocation.GetTotalTransform();
            return new Value(totalTransform.Inverse.OfPoint(xyz));
        }
        else
            throw new ArgumentException($"InternalToShared failed: Argument is not an {nameof(XYZ)}");
    }

    /// <summary>
    /// Converts a location from shared coordinates to internal project coordinates.
    /// </summary>
    /// <param name="value">The location.</param>
    /// <returns>The converted location.</returns>
    public Value WorldToLocal(Value value)
    {
        if (value.AsDynamic() is XYZ xyz)
        {
            var totalTransform = _element.Document.ActiveProjectLocation.GetTotalTransform();
            return new Value(totalTransform.OfPoint(xyz));
        }
        else
            throw new ArgumentException($"SharedToInternal failed: Argument is not an {nameof(XYZ)}");
    }

    /// <inheritdoc/>
    public IParameter? GetFirstParameterByName(string parameterName)
    {
        // GetParameters can return several parameters that share one name. Only the first in the
        // returned order is wrapped, and an empty result gives null.
        List<Parameter> pars = _element.GetParameters(parameterName).ToList();
        if (0 >= pars.Count)
            return null;

        return new RvtParameter(pars[0]);
    }
    
    /// <inheritdoc/>
    public bool IsNotInGroup { get => _element.GroupId == ElementId.InvalidElementId; }

    /// <inheritdoc/>
    public object GetElementAsObject() => _element;

    /// <inheritdoc/>
    public IRvtElement? GetRevitElement(object obj)
    {
        // Any object that isn't a Revit Element gives null, so callers can pass arbitrary API
        // values and test the result.
        if (obj is Element ele)
            return new RvtElement(ele);
        return null;
    }

    /// <inheritdoc/>
    public IRvtElement GetProjectInfo() => new RvtElement(_element.Document.ProjectInformation);

    /// <inheritdoc/>
    public IProperty? GetAPIPropertyByName(object obj, string propertyName)
    {
        // The empty parameter-type array makes GetProperty match only non-indexed public
        // properties on the runtime type of obj; if no property of that name matches, the method
        // returns null.
        var parameterTypes = new Type[0];
        var nextProperty = obj.GetType().GetProperty(propertyName, parameterTypes);
        if (nextProperty != null)
            return new APIProperty(nextProperty, obj);
        return null;
    }

    /// <inheritdoc/>
    public IRvtGlobalParameter? GetGlobalParameter(string parameterName)
    {
        Document doc = _element.Document;
        return RvtGlobalParameter.GetGlobalParameter(parameterName, doc);
    }

    /// <inheritdoc/>
    public IParameter? GetBuiltInParameter(string parameterName)
    {
        // Enum.TryParse also accepts a numeric string, which parses even when no BuiltInParameter
        // member has that value; any text that fails to parse returns null without touching the
        // element.
        if (Enum.TryParse(parameterName, out BuiltInParameter parId))
        {
            // get_Parameter knows the index for Built In Parameters, not
            // LookupParameter, so we use the index here.
            var par = _element.get_Parameter(parId);
            return par == null ? null : new RvtParameter(par);
        }

        return null;
    }

    /// <inheritdoc/>
    public IParameter? GetSharedParameter(string parameterName)
    {
        // Shared parameters are addressed by GUID text; a name that isn't a valid GUID returns
        // null.
        if (Guid.TryParse(parameterName, out var parId))
        {
            var par = _element.get_Parameter(parId);
            return par == null ? null : new RvtParameter(par);
        }

        return null;
    }

    /// <inheritdoc/>
    public IRvtElement? GetTypeElement()
    {
        // An element without a type parameter, or whose type id resolves to no element, has no
        // type element.
        var id = _element.get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM)?.AsElementId();
        var type = id == null ? null : _element.Document.GetElement(id);
        return type == null ? null : new RvtElement(type);
    }

    /// <inheritdoc/>
    public IProperty? GetTypeName()
    {
        // This is the same type lookup as GetTypeElement, but the type element is wrapped as a
        // property instead of an element.
        var id = _element.get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM)?.AsElementId();
        var type = id == null ? null : _element.Document.GetElement(id);
        return type == null ? null : new RvtTypeNameProperty(type);
    }

    /// <inheritdoc />
    public bool IsGlobalParameter => _element is GlobalParameter;
}
