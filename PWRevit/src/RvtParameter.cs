/*
 * Wraps a single Revit element parameter so the formula engine can read it as a Value, write a
 * Value back, or follow it to the element it references. GetValue and SetValue both branch on the
 * data type of the parameter's definition. Text, integer, plain number and Yes/No values map
 * directly, while length-like, area, volume and electrical specs pass through RvtUnitUtils
 * conversions in each direction. SetValue checks that the incoming Value has the matching kind of
 * unit before converting, then hands off to one of four setters. Each setter compares the new
 * value with the stored one, and honours a check-only action so callers learn whether an update is
 * due without changing the document.
 */
using System;
using System.Linq;

using Autodesk.Revit.DB;

using IPropertyWizard;

using Parser.Grammars;

namespace PWRevit
{
  internal class RvtParameter : IParameter
  {
    private readonly Parameter _parameter;

    public bool IsReadOnly => _parameter.IsReadOnly;

    public bool VariesAcrossGroups => (_parameter.Definition as InternalDefinition).VariesAcrossGroups;

    internal RvtParameter(Parameter parameter)
    {
      _parameter = parameter;
    }

    public Value GetValue()
    {
      Definition paramDef = _parameter.Definition;
      // Checked first, so a parameter with no value throws rather than returning a default such as
      // 0 or an empty string.
      if (!_parameter.HasValue)
      {
        throw new InvalidOperationException("Parameter does not have value: " + paramDef.Name);
      }

      ForgeTypeId storageType = paramDef.GetDataType();

      // An empty data type id reads as an empty string here, while SetValue throws for the same
      // case.
      if (storageType.Empty())
      {
        return new Value(string.Empty);
      }

      if (storageType == SpecTypeId.String.Text || storageType == SpecTypeId.String.Url)
      {
        return new Value(_parameter.AsString());
      }

      if (storageType == SpecTypeId.Int.Integer || storageType == SpecTypeId.Int.NumberOfPoles)
      {
        return new Value(_parameter.AsInteger());
      }

      // Plain numbers, angles and currency are returned as the stored double with no unit
      // conversion.
      if (storageType == SpecTypeId.Number || storageType == SpecTypeId.Angle || storageType == SpecTypeId.Currency)
      {
        return new Value(_parameter.AsDouble());
      }

      if (storageType == SpecTypeId.Length ||
          storageType == SpecTypeId.PipeSize ||
          storageType == SpecTypeId.DuctSize ||
          storageType == SpecTypeId.PipeInsulationThickness ||
          storageType == SpecTypeId.DuctInsulationThickness ||
          storageType == SpecTypeId.PipeDimension ||
          storageType == SpecTypeId.DuctLiningThickness ||
          storageType == SpecTypeId.BarDiameter ||
          storageType == SpecTypeId.CableTraySize ||
          storageType == SpecTypeId.ConduitSize ||
          storageType == SpecTypeId.CrackWidth ||
          storageType == SpecTypeId.ReinforcementCover ||
          storageType == SpecTypeId.ReinforcementLength ||
          storageType == SpecTypeId.ReinforcementSpacing ||
          storageType == SpecTypeId.SectionDimension ||
          storageType == SpecTypeId.Distance)
      {
        return RvtUnitUtils.FromRevitLengthValue(_parameter.AsDouble());
      }

      if (storageType == SpecTypeId.Area)
      {
        return RvtUnitUtils.FromRevitAreaValue(_parameter.AsDouble());
      }

      if (storageType == SpecTypeId.Volume)
      {
        return RvtUnitUtils.FromRevitVolumeValue(_parameter.AsDouble());
      }

      // Yes/No is stored as an integer, and only 1 becomes true.
      if (storageType == SpecTypeId.Boolean.YesNo)
      {
        return new Value(_parameter.AsInteger() == 1);
      }

      if (storageType == SpecTypeId.Current)
      {
        return RvtUnitUtils.FromRevitElectricCurrentValue(_parameter.AsDouble());
      }

      if (storageType == SpecTypeId.ElectricalPotential)
      {
        return RvtUnitUtils.FromRevitElectricPotentialValue(_parameter.AsDouble());
      }

      if (storageType == SpecTypeId.ElectricalPower)
      {
        return RvtUnitUtils.FromRevitPowerValue(_parameter.AsDouble());
      }

      if (storageType == SpecTypeId.ApparentPower)
      {
        return RvtUnitUtils.FromRevitApparentPowerValue(_parameter.AsDouble());
      }
      // Any data type not matched above is read as text, giving an empty string when AsString
      // yields null.
      return new Value(_parameter?.AsString() ?? string.Empty);
    }

    public PWUpdateResult SetValue(Value value, PWUpdateAction action)
    {
      if (value == null)
      {
        throw new ArgumentNullException("Value cannot be null");
      }

      double doubleValue;
      ForgeTypeId storageType = _parameter.Definition.GetDataType();

      // Each branch below picks both the unit conversion and the setter, so a new spec type must
      // be added here and in GetValue alike.
      if (storageType.Empty())
      {
        throw new InvalidOperationException("RvtParameter.SetValue: Target Property StorageType is Invalid, which is unsupported.");
      }
      else if (storageType == SpecTypeId.String.Text || storageType == SpecTypeId.String.Url)
      {
        return SetParameterAsString(_parameter, value, action);
      }
      else if (storageType == SpecTypeId.Int.Integer)
      {
        // Only plain integers come here. NumberOfPoles is handled further down with its own range
        // check.
        return SetParameterAsInteger(_parameter, value, action);
      }
      else if (storageType == SpecTypeId.Number || storageType == SpecTypeId.Angle || storageType == SpecTypeId.Currency)
      {
        return SetParameterAsDouble(_parameter, value, action);
      }
      else if (storageType == SpecTypeId.Length ||
               storageType == SpecTypeId.PipeSize ||
               storageType == SpecTypeId.DuctSize ||
               storageType == SpecTypeId.PipeInsulationThickness ||
               storageType == SpecTypeId.DuctInsulationThickness ||
               storageType == SpecTypeId.PipeDimension ||
               storageType == SpecTypeId.DuctLiningThickness ||
               storageType == SpecTypeId.BarDiameter ||
               storageType == SpecTypeId.CableTraySize ||
               storageType == SpecTypeId.ConduitSize ||
               storageType == SpecTypeId.CrackWidth ||
               storageType == SpecTypeId.ReinforcementCover ||
               storageType == SpecTypeId.ReinforcementLength ||
               storageType == SpecTypeId.ReinforcementSpacing ||
               storageType == SpecTypeId.SectionDimension ||
               storageType == SpecTypeId.Distance)
      {
        // A unit-kind mismatch throws with the Value's type name in the message, with its article
        // chosen by AnOrA.
        if (!value.IsLength())
        {
          throw new ArgumentException($"Target property is a Length-type parameter, but your formula returns {this.AnOrA(value.GetValueType().Name)}");
        }
        doubleValue = RvtUnitUtils.ToRevitLengthValue(value);
        return SetParameterAsUnitDouble(_parameter, doubleValue, action);
      }
      else if (storageType == SpecTypeId.Area)
      {
        if (!value.IsArea())
        {
          throw new ArgumentException($"Target property is an Area parameter, but your formula returns {this.AnOrA(value.GetValueType().Name)}");
        }
        doubleValue = RvtUnitUtils.ToRevitAreaValue(value);
        return SetParameterAsUnitDouble(_parameter, doubleValue, action);
      }
      else if (storageType == SpecTypeId.Volume)
      {
        if (!value.IsVolume())
        {
          throw new ArgumentException($"Target property is a Volume parameter, but your formula returns {this.AnOrA(value.GetValueType().Name)}");
        }
        doubleValue = RvtUnitUtils.ToRevitVolumeValue(value);
        return SetParameterAsUnitDouble(_parameter, doubleValue, action);
      }
      else if (storageType == SpecTypeId.Boolean.YesNo)
      {
        // Any Value is reduced to 1 or 0 through AsBoolean and then written by the integer setter,
        // so the comparison with the stored value is on 0 or 1.
        int adjustedValue = value.AsBoolean() ? 1 : 0;
        return SetParameterAsInteger(_parameter, new Value(adjustedValue), action);
      }
      else if (storageType == SpecTypeId.Current)
      {
        if (!value.IsElectricCurrent())
        {
          throw new ArgumentException($"Target property is an ElectricalCurrent parameter, but your formula returns {this.AnOrA(value.GetValueType().Name)}");
        }
        doubleValue = RvtUnitUtils.ToRevitElectricCurrentValue(value);
        return SetParameterAsUnitDouble(_parameter, doubleValue, action);
      }
      else if (storageType == SpecTypeId.ElectricalPotential)
      {
        if (!value.IsElectricPotential())
        {
          throw new ArgumentException($"Target property is an ElectricalPotential parameter, but your formula returns {this.AnOrA(value.GetValueType().Name)}");
        }
        doubleValue = RvtUnitUtils.ToRevitElectricPotentialValue(value);
        return SetParameterAsUnitDouble(_parameter, doubleValue, action);
      }
      else if (storageType == SpecTypeId.ElectricalPower)
      {
        // An ElectricalPower target accepts either a power Value or an apparent-power Value, each
        // converted with its own function. Anything else throws. The ApparentPower branch below
        // accepts the same two kinds.
        if (value.IsPower())
        {
          doubleValue = RvtUnitUtils.ToRevitPowerValue(value);
          return SetParameterAsUnitDouble(_parameter, doubleValue, action);
        }

        if (value.IsApparentPower())
        {
          doubleValue = RvtUnitUtils.ToRevitApparentPowerValue(value);
          return SetParameterAsUnitDouble(_parameter, doubleValue, action);
        }
        throw new ArgumentException($"Target property is an ElectricalPower parameter, but your formula returns {this.AnOrA(value.GetValueType().Name)}");
      }
      else if (storageType == SpecTypeId.ApparentPower)
      {
        if (value.IsPower())
        {
          doubleValue = RvtUnitUtils.ToRevitPowerValue(value);
          return SetParameterAsUnitDouble(_parameter, doubleValue, action);
        }

        if (value.IsApparentPower())
        {
          doubleValue = RvtUnitUtils.ToRevitApparentPowerValue(value);
          return SetParameterAsUnitDouble(_parameter, doubleValue, action);
        }
        throw new ArgumentException($"Target property is an ApparentPower parameter, but your formula returns {this.AnOrA(value.GetValueType().Name)}");
      }
      else if (storageType == SpecTypeId.Int.NumberOfPoles)
      {
        int val = value.AsInteger();
        // Only 1, 2 or 3 are written. For example, a formula giving 4 throws with 4 in the
        // message.
        return (val == 1 || val == 2 || val == 3)
                 ? SetParameterAsInteger(_parameter, value, action)
                 : throw new ArgumentException($"Target property is a NumberOfPoles parameter. The value must be 1, 2, or 3, but your formula returns {val}");
      }
      else
      {
        // An unrecognised spec throws with its type id text, rather than falling back to a string
        // write as GetValue does.
        string name = storageType.ToString();
        throw new InvalidOperationException("Target Property DataType is not recognised: " + name);
      }
    }

    /// <summary>
    /// Picks the article from the lowercased first letter only, so "Area" becomes "an Area" and
    /// "Length" becomes "a Length". An empty name throws from First().
    /// </summary>
    private object AnOrA(string name)
    {
      switch (name.ToLower().First())
      {
        case 'a':
        case 'e':
        case 'i':
        case 'o':
        case 'u':
          return "an " + name;

        default:
          return "a " + name;
      }
    }

    private static PWUpdateResult SetParameterAsInteger(Parameter p, Value value, PWUpdateAction action)
    {
      int oldValue = p.AsInteger();
      int newValue = value.AsInteger();
      // Writes when the parameter has no value yet or the integers differ. Equal values return
      // RESULT_UP_TO_DATE without touching the document.
      if (!p.HasValue || oldValue != newValue)
      {
        // Check-only stops here and reports that an update is due, so nothing is written.
        if (action == PWUpdateAction.ACTION_CHECK_ONLY)
        {
          return PWUpdateResult.RESULT_UPDATE;
        }

        if (p.Set(newValue))
        {
          return PWUpdateResult.RESULT_UPDATED;
        }
        // A false result from Set is treated as an error, not as up to date.
        throw new InvalidOperationException("RvtParameter.SetParameterAsInteger: Parameter could not be set");
      }

      return PWUpdateResult.RESULT_UP_TO_DATE;
    }

    private static PWUpdateResult SetParameterAsDouble(Parameter p, Value value, PWUpdateAction action)
    {
      double oldValue = p.AsDouble();
      double newValue = value.AsDouble();
      // This comparison is exact, unlike SetParameterAsUnitDouble. Any bit difference, even one
      // from round-off, counts as a change and is written.
      if (!p.HasValue || oldValue != newValue)
      {
        if (action == PWUpdateAction.ACTION_CHECK_ONLY)
        {
          return PWUpdateResult.RESULT_UPDATE;
        }

        if (p.Set(newValue))
        {
          return PWUpdateResult.RESULT_UPDATED;
        }
        throw new InvalidOperationException("RvtParameter.SetParameterAsDouble: Parameter could not be set");
      }

      return PWUpdateResult.RESULT_UP_TO_DATE;
    }

    private static PWUpdateResult SetParameterAsString(Parameter p, Value value, PWUpdateAction action)
    {
      string oldValue = p?.AsString();
      // The new text is the Value's ToString, so non-text Values are written in their string form.
      string newValue = value.ToString();
      if (!p.HasValue || oldValue != newValue)
      {
        if (action == PWUpdateAction.ACTION_CHECK_ONLY)
        {
          return PWUpdateResult.RESULT_UPDATE;
        }

        if (p.Set(newValue))
        {
          return PWUpdateResult.RESULT_UPDATED;
        }
        throw new InvalidOperationException("RvtParameter.SetParameterAsString: Parameter could not be set");
      }

      return PWUpdateResult.RESULT_UP_TO_DATE;
    }

    private static PWUpdateResult SetParameterAsUnitDouble(Parameter p, double newValue, PWUpdateAction action)
    {
      double oldValue = p.AsDouble();
      // Differences up to Value.SMALL_VALUE count as equal, so small round-off from unit
      // conversion does not cause a write. Because newValue is already converted, the tolerance
      // applies in Revit's stored units.
      if (!p.HasValue || Math.Abs(oldValue - newValue) > Value.SMALL_VALUE)
      {
        if (action == PWUpdateAction.ACTION_CHECK_ONLY)
        {
          return PWUpdateResult.RESULT_UPDATE;
        }

        bool changed = p.Set(newValue);
        if (changed)
        {
          return PWUpdateResult.RESULT_UPDATED;
        }
        throw new InvalidOperationException("RvtParameter.SetParameterAsUnitDouble: Parameter could not be set");
      }
      return PWUpdateResult.RESULT_UP_TO_DATE;
    }

    /// <summary>
    /// True only for ElementId storage, which is the one case AsObject can dereference.
    /// </summary>
    public bool IsElementReference() => StorageType.ElementId == _parameter.StorageType;

    public object AsObject()
    {
      if (!_parameter.HasValue)
      {
        throw new InvalidOperationException("Parameter does not have value: " + _parameter.Definition.Name);
      }

      if (StorageType.ElementId == _parameter.StorageType)
      {
        // The id is resolved in the document of the element that owns this parameter.
        Document dbDoc = _parameter.Element.Document;
        ElementId elementId = _parameter.AsElementId();
        return dbDoc.GetElement(elementId);
      }
      else
      {
        // Any other storage type cannot be followed to an element, so the call throws instead of
        // returning the raw value.
        throw new InvalidOperationException("Parameter cannot be de-referenced: " + _parameter.Definition.Name);
      }
    }
  }
}
