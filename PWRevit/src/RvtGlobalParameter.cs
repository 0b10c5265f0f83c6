/*
 * Reads the current value of a Revit global parameter, found by name in a document, and turns it
 * into a Value for the formula engine. GetGlobalParameter looks up the name and wraps the element.
 * GetValue then switches on the kind of stored ParameterValue. For numbers, it asks the
 * parameter's definition for its data type to decide how the raw number is converted. The wrapper
 * is read-only, because AsObject and SetValue both throw NotSupportedException.
 */
using System;

using Autodesk.Revit.DB;

using IPropertyWizard;

using Parser.Grammars;

namespace PWRevit
{
  internal class RvtGlobalParameter : RvtElement, IRvtGlobalParameter
  {
    private readonly GlobalParameter _gParameter;

    internal static IRvtGlobalParameter GetGlobalParameter(string parameterName, Document dbDoc)
    {
      ElementId globalParamId = GlobalParametersManager.FindByName(dbDoc, parameterName);
      // FindByName gives InvalidElementId when no global parameter has that name, so an unknown
      // name returns null rather than a wrapper.
      if (globalParamId == ElementId.InvalidElementId)
      {
        return null;
      }

      return new RvtGlobalParameter(dbDoc.GetElement(globalParamId) as GlobalParameter);
    }

    internal RvtGlobalParameter(Autodesk.Revit.DB.Element ele) : base(ele)
    {
      // This is a direct cast, so a non-null element that is not a GlobalParameter throws
      // InvalidCastException here.
      _gParameter = (GlobalParameter)ele;
    }

    public object AsObject()
    {
      throw new NotSupportedException();
    }

    public Value GetValue()
    {
      ParameterValue value = _gParameter.GetValue();
      // Element-id values, null values and any unlisted value kind all come back as an empty
      // string. Only double, integer and string values carry their content.
      switch (value)
      {
        case DoubleParameterValue doubleValue:
          return this.GetDoubleUnitValue(doubleValue.Value);
        case ElementIdParameterValue _:
          return new Value(string.Empty);
        case IntegerParameterValue intValue:
          return this.GetIntegerUnitValue(intValue.Value);
        case NullParameterValue _:
          return new Value(string.Empty); // Empty
        case StringParameterValue stringValue:
          return new Value(stringValue.Value);
        default:
          return new Value(string.Empty);
      }
    }

    private Value GetDoubleUnitValue(double doubleValue)
    {
      // The data type is taken from the definition on every call, not from the value, so the same
      // double is read differently per spec. For example, a Length spec goes through the length
      // conversion, while Number returns the raw double.
      ForgeTypeId storageType = _gParameter.GetDefinition().GetDataType();

      if (storageType == SpecTypeId.Number)
      {
        return new Value(doubleValue);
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
        return RvtUnitUtils.FromRevitLengthValue(doubleValue);
      }

      if (storageType == SpecTypeId.Area)
      {
        return RvtUnitUtils.FromRevitAreaValue(doubleValue);
      }

      if (storageType == SpecTypeId.Volume)
      {
        return RvtUnitUtils.FromRevitVolumeValue(doubleValue);
      }

      // Angle, Currency and any spec not listed above return the stored double unchanged.
      if (storageType == SpecTypeId.Angle)
      {
        return new Value(doubleValue);
      }

      if (storageType == SpecTypeId.Current)
      {
        return RvtUnitUtils.FromRevitElectricCurrentValue(doubleValue);
      }

      if (storageType == SpecTypeId.ElectricalPotential)
      {
        return RvtUnitUtils.FromRevitElectricPotentialValue(doubleValue);
      }

      if (storageType == SpecTypeId.ElectricalPower)
      {
        return RvtUnitUtils.FromRevitPowerValue(doubleValue);
      }

      if (storageType == SpecTypeId.ApparentPower)
      {
        return RvtUnitUtils.FromRevitApparentPowerValue(doubleValue);
      }

      if (storageType == SpecTypeId.Currency)
      {
        return new Value(doubleValue);
      }

      return new Value(doubleValue);
    }

    private Value GetIntegerUnitValue(int intValue)
    {
      ForgeTypeId storageType = _gParameter.GetDefinition().GetDataType();

      // Integer and NumberOfPoles return the raw int, as does any unlisted integer spec at the
      // end.
      if (storageType == SpecTypeId.Int.Integer || storageType == SpecTypeId.Int.NumberOfPoles)
      {
        return new Value(intValue);
      }
      else if (storageType == SpecTypeId.Boolean.YesNo)
      {
        // Only exactly 1 reads as true. Both 0 and any other integer, such as 2, give false.
        return new Value(intValue == 1);
      }

      return new Value(intValue);
    }

    public PWUpdateResult SetValue(Value value, PWUpdateAction action)
    {
      throw new NotSupportedException();
    }
  }
}
