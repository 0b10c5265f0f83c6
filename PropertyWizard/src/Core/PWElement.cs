/*
 * Wraps one model element for formula evaluation. The parser evaluates a formula with this element
 * as its context and calls back to read values. Each dotted name is resolved through ProjectInfo,
 * GlobalParameter, Type.Name or a chain of objects, and every element read along the way is added
 * to SourceElements. CheckParameterByFormula compares the value with the target parameter without
 * writing and returns a result. SetParameterByValue later writes that result, and "Sheet Number"
 * on a sheet goes through a separate path. Exceptions during checking and writing are logged and
 * become RESULT_ERROR results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IPropertyWizard;
using Parser;
using Parser.Grammars;

namespace PropertyWizard.Core
{
    internal class PWElement : IElement, IPWElement
    {
        private readonly IRvtElement _iRvtElement;
        private readonly IRvtElementId _iRvtElementId;
        private readonly IUnitFormatter _unitFormatter;
        private readonly ILogger _logger;
        private readonly IContext   _context;

        /// <summary>
        /// Grows with each element read while formulas are evaluated, duplicates included. Nothing
        /// here clears it. PWDocument.UpdateMap removes the duplicates by UniqueId when recording
        /// relations.
        /// </summary>
        public IList<IRvtElement> SourceElements { get; } = new List<IRvtElement>();

        internal PWElement(IRvtElement ele, IUnitFormatter unitFormatter, IContext context)
        {
            if (null == ele) throw new ArgumentNullException("ele", "PWElement.ctor: input ele is null");
            _iRvtElement = ele;
            // Keeps the element's numeric id in a PWElementId, which PWDocument uses to borrow,
            // look up and trigger.
            _iRvtElementId = new PWElementId(ele.Id);
            _unitFormatter = unitFormatter;
            _logger = context.Logger;
            _context = context;
        }

        public string ElementUniqueId => _iRvtElement.UniqueId;

        public IRvtElementId RvtElementId => _iRvtElementId;

        public bool IsElementType => _iRvtElement.IsElementType;

        public IUnitFormatter UnitFormatter
        {
            get { return _unitFormatter; }
        }

        public Value GetParameterValue (ICollection<string> paramName)
        {
            IProperty prop = GetProperty(paramName);

            return GetPropertyValueWithFormatter(prop);
        }

        public Value GetPropertyValue(Value val, ICollection<string> paramName)
        {
            // The lookup starts from the object value given by the formula, not from this element,
            // so a property can be read from an object an earlier expression returned.
            object o = val.AsDynamic();
            IProperty prop = GetProperty(o, paramName);

            return GetPropertyValueWithFormatter(prop);
        }

        private Value GetPropertyValueWithFormatter(IProperty property)
        {
            Value value = property.GetValue();

            // SET Formatter
            if (value.IsLength() || value.IsArea() || value.IsMass() || value.IsVolume() || value.IsElectrical())
            {
                value.UnitFormatter = _unitFormatter;
            }

            return value;
        }

        public Value LocalToWorld(Value value) => _iRvtElement.LocalToWorld(value);

        public Value WorldToLocal(Value value) => _iRvtElement.WorldToLocal(value);

        private IProperty GetProperty(ICollection<string> paramName)
        {
            // For example, ["ProjectInfo","Author"] records the project info element as a source,
            // then resolves "Author" on its object. A lone "ProjectInfo" has one part and falls
            // through to the plain lookup below.
            if (paramName.Count > 1 && "ProjectInfo" == StripSquareBrackets(paramName.First()))
            {
                IRvtElement projectInfo = _iRvtElement.GetProjectInfo();
                SourceElements.Add(projectInfo);
                return GetProperty(projectInfo.GetElementAsObject(), paramName.Skip(1).ToList());
            }
            else if (paramName.Count == 2 && "GlobalParameter" == StripSquareBrackets(paramName.First()))
            {
                return GetGlobalParameter(StripSquareBrackets(paramName.Last()));
            }
            else if (paramName.Count == 2 && "Type" == StripSquareBrackets(paramName.First()) && "Name" == StripSquareBrackets(paramName.Last()))
            {
                // Both the element and its type element are recorded, so a change to either one
                // re-queues the targets that read the type name.
                SourceElements.Add(_iRvtElement);
                SourceElements.Add(_iRvtElement.GetTypeElement());
                // A null type name ends evaluation with the same message as an unknown property.
                return _iRvtElement.GetTypeName() // Return element type name in the form of IProperty
                    ?? throw new ArgumentException("Property name not recognised: " + string.Join(".", paramName));
            }

            object v = _iRvtElement.GetElementAsObject();
            return GetProperty(v, paramName);
        }

        private IProperty GetGlobalParameter(string paramName)
        {
            IRvtGlobalParameter globalParam = _iRvtElement.GetGlobalParameter(paramName);
            if (null != globalParam)
            {
                // The global parameter is recorded as a source element, so changing its value
                // re-queues the targets that read it.
                SourceElements.Add((IRvtElement)globalParam);
                return globalParam;
            }
            else
                throw new ArgumentException("Global Parameter name not recognised: " + paramName);
        }

        private IProperty GetProperty(object obj, ICollection<string> paramName)
        {
            // Each part but the last is resolved to an object through AsObject, and the last is
            // looked up on that object. For example, ["Room","Name"] reads "Room" from this
            // element, then "Name" from the room. A null object ends with "Child Object not
            // found".
            if (1 == paramName.Count)
            {
                return GetProperty(obj, paramName.First());
            }
            else
            {
                object o = GetObjectFromProperty(obj, paramName.First());
                if (null != o)
                {
                    return GetProperty(o, paramName.Skip(1).ToList());
                }
                else
                    throw new ArgumentException("Child Object not found: " + paramName.First());
            }
        }

        private object GetObjectFromProperty(object obj, string paramName)
        {
            IProperty prop = GetProperty(obj, paramName);
            return prop.AsObject();
        }

        private IProperty GetProperty(object obj, string paramName)
        {
            // remove square brackets from param name
            string pStr = StripSquareBrackets(paramName);

            // Only an object that maps to a model element is recorded as a source and searched for
            // parameters. Any object can still be matched by an API property below.
            IRvtElement rvtElem = _iRvtElement.GetRevitElement(obj);
            if (null != rvtElem)
            {
                SourceElements.Add(rvtElem);

                // The order is: named parameter, then built-in, then shared, then API property.
                // The first match wins, so a named parameter hides an API property with the same
                // name.
                IParameter param = rvtElem.GetFirstParameterByName(pStr);
                if (null != param)
                {
                    return param;
                }

                param = rvtElem.GetBuiltInParameter(pStr);
                if (null != param)
                {
                    return param;
                }

                param = rvtElem.GetSharedParameter(pStr);
                if (null != param)
                {
                    return param;
                }
            }

            IProperty apiParam = _iRvtElement.GetAPIPropertyByName(obj, pStr);
            if (null != apiParam)
            {
                return apiParam;
            }
            else
                throw new ArgumentException("Property name not recognised: " + paramName);
        }

        private static string StripSquareBrackets(string s)
        {
            // Only a name with both brackets is stripped: "[Width]" gives "Width", while "[Width"
            // stays as it is.
            if (s.StartsWith("[") && s.EndsWith("]"))
            {
                return s.Substring(1, s.Length - 2);
            }
            else
                return s;
        }

        public IResult CheckParameterByFormula(string parameter, Parser.Formula parserFormula)
        {
            try
            {
                // Evaluation calls back into GetParameterValue and GetPropertyValue, which fill
                // SourceElements. Lookup failures and "not found" or read-only target errors all
                // end in the catch below as RESULT_ERROR.
                Value v = parserFormula.EvaluateForElement(this);
                PWResult result = CheckParameterByValue(StripSquareBrackets(parameter), v);
                return result;
            }
            catch (Exception e)
            {
                _logger.CacheException(e);
                return new PWResult(PWUpdateResult.RESULT_ERROR, e.Message);
            }
        }

        private PWResult CheckParameterByValue (string parameterName, Value value)
        {
            // The sheet-number case is checked before the parameter lookup, so it never needs a
            // target parameter.
            if(SettingSheetNumber(parameterName))
            {
                return CheckSheetNumber(value);
            }
            else
            {
                // The target is found by name only; built-in and shared lookups are not used for
                // targets.
                IParameter param = _iRvtElement.GetFirstParameterByName(parameterName);
                if (null == param)
                {
                    throw new InvalidOperationException("Target Property not found: " + parameterName);
                }
                if (param.IsReadOnly)
                {
                    throw new InvalidOperationException("Target Property is Read-Only: " + parameterName);
                }

                return CheckParameterByValue(param, value);
            }
        }

        private PWResult CheckParameterByValue(IParameter param, Value value)
        {
            if (null == param)
            {
                throw new ArgumentNullException("Param cannot be null");
            }
            // ACTION_CHECK_ONLY asks what a write would give without writing. The result keeps the
            // property, value and element so that SetParameterByValue can write the same value
            // later.
            PWUpdateResult result = param.SetValue(value, PWUpdateAction.ACTION_CHECK_ONLY);
            PWResult r = new PWResult(result);
            r.Property = param;
            r.Value = value;
            r.Element = this;
            return r;
        }

        public IResult SetParameterByValue(IResult result)
        {
            try
            {
                // A sheet-number result carries no Property, so it has to be routed before the
                // group check and the SetValue call.
                if (result.SheetNumberWasChanged)
                {
                    return SetSheetNumber(result);
                }

                if (AttemptToChangeGroupOutsideGroupEdit(result.Property))
                {
                    return new PWResult(PWUpdateResult.RESULT_GENERAL_ERROR, "Cannot change Group Parameter outside of Group Edit Mode");
                }

                // The write returns a fresh result, which copies the property, value and element
                // of the one it was given.
                PWUpdateResult update = result.Property.SetValue(result.Value);
                PWResult r = new PWResult(update);
                r.Property = result.Property;
                r.Value = result.Value;
                r.Element = result.Element;
                return r;
            }
            catch (Exception e)
            {
                _logger.CacheException(e);
                return new PWResult(PWUpdateResult.RESULT_ERROR, e.Message);
            }
        }

        private bool AttemptToChangeGroupOutsideGroupEdit(IProperty property)
        {
            IParameter param = property as IParameter;
            // A write is refused only when the element is in a group and the parameter does not
            // vary across groups.
            if (param.VariesAcrossGroups || _iRvtElement.IsNotInGroup)
            {
                return false;
            }

            return true;
        }

        private bool SettingSheetNumber(string parameterName)
        {
            // Both must match exactly: the parameter "Sheet Number" on an element of category
            // "Sheets".
            return "Sheet Number" == parameterName && "Sheets" == _iRvtElement.CategoryName;
        }

        private IResult SetSheetNumber(IResult result)
        {
            try
            {
                // The flag is cleared before the attempt and set again only after success. On
                // failure the original result no longer shows a sheet change; WriteResults had
                // already saved the flag for its warning.
                result.SheetNumberWasChanged = false;
                Value v = result.Value;
                string sheetNumber = v.ToString();
                _iRvtElement.SetSheetNumber(sheetNumber);
                result.Result = PWUpdateResult.RESULT_UPDATED;
                result.SheetNumberWasChanged = true;
                return result;
            }
            catch (Exception e)
            {
                string name_of_exception = e.GetType().ToString();
                // A Revit ArgumentException (blank, duplicate or invalid number) becomes a general
                // error result, which makes WriteResults post a warning. Other exceptions go on to
                // the catch in SetParameterByValue and become RESULT_ERROR.
                if ("Autodesk.Revit.Exceptions.ArgumentException" == name_of_exception)
                {
                    _logger.ReportTrace($"SheetParameterUpdater.SetSheetNumberValue: Argument Exception at Sheet {result.Value}");
                    return new PWResult(PWUpdateResult.RESULT_GENERAL_ERROR, "Calculated Sheet Number is blank, duplicate or invalid");
                }
                else
                    throw;  // throw this err exception for all other unanticipated exception.
            }
        }

        private PWResult CheckSheetNumber(Value value)
        {
            string calculatedSheetNumber = value.ToString();
            // The numbers are compared as strings. A difference gives RESULT_UPDATE flagged as a
            // sheet-number change with no Property, so it can only be written through
            // SetSheetNumber.
            if (_iRvtElement.GetSheetNumber() != calculatedSheetNumber)
            {
                PWResult result = new PWResult(PWUpdateResult.RESULT_UPDATE);
                result.Value = value;
                result.Element = this;
                result.SheetNumberWasChanged = true;
                return result;
            }
            else
            {
                return new PWResult(PWUpdateResult.RESULT_UP_TO_DATE);
            }
        }

        public string GetCategoryName()
        {
            if (null != _iRvtElement) return _iRvtElement.CategoryName;
            else throw new Exception("PWElement.GetCategoryName: _rvtElement is null");
        }        
    }

    public class PWElementId : IRvtElementId
    {
        internal PWElementId (long id)
        {
            Id = id;
        }

        public long Id { get; }
    }
}
