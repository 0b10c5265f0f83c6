/*
 * Converts numbers between Revit's internal units and the parser's Value type. The From methods
 * read an internal number out in a fixed unit (feet, square feet, cubic feet, amperes, volts,
 * volt-amperes or watts) and build a Value in that unit. The To methods take the number out of a
 * Value in metric or electrical units and convert it into internal units. Because both directions
 * go through UnitUtils, each pair stays consistent: 1 m becomes about 3.28084 internal units, and
 * reading that back gives 3.28084 ft, which is the same length.
 */
using Autodesk.Revit.DB;
using Parser.Grammars;

namespace PWRevit;

class RvtUnitUtils
{
    internal static Value FromRevitLengthValue(double lengthValue)
    {
        // Revit's internal length unit is the foot, so this conversion leaves the number as it is;
        // for example, 10.0 becomes a Value of 10 ft.
        return Value.FromLengthInFeet(UnitUtils.ConvertFromInternalUnits(lengthValue, UnitTypeId.Feet));
    }
    internal static Value FromRevitAreaValue(double areaValue)
    {
        return Value.FromAreaInSqFeet(UnitUtils.ConvertFromInternalUnits(areaValue, UnitTypeId.SquareFeet));
    }
    internal static Value FromRevitVolumeValue(double volumeValue)
    {
        return Value.FromVolumeInCuFeet(UnitUtils.ConvertFromInternalUnits(volumeValue, UnitTypeId.CubicFeet));
    }
    internal static Value FromRevitElectricCurrentValue(double dblValue)
    {
        return Value.FromElectricCurrentInAmperes(UnitUtils.ConvertFromInternalUnits(dblValue, UnitTypeId.Amperes));
    }
    internal static Value FromRevitElectricPotentialValue(double dblValue)
    {
        return Value.FromElectricPotentialInVolts(UnitUtils.ConvertFromInternalUnits(dblValue , UnitTypeId.Volts));
    }
    internal static Value FromRevitApparentPowerValue(double dblValue)
    {
        return Value.FromApparentPowerInVoltamperes(UnitUtils.ConvertFromInternalUnits(dblValue, UnitTypeId.VoltAmperes));
    }
    internal static Value FromRevitPowerValue(double dblValue)
    {
        return Value.FromPowerInWatts(UnitUtils.ConvertFromInternalUnits(dblValue, UnitTypeId.Watts));
    }
    internal static double ToRevitLengthValue(Value value)
    {
        // For example, a Value of 1 m gives about 3.28084 here.
        return UnitUtils.ConvertToInternalUnits(value.AsLengthInMeters(), UnitTypeId.Meters);
    }
    internal static double ToRevitAreaValue(Value value)
    {
        // For example, a Value of 1 m² gives about 10.7639, the same area in square feet.
        return UnitUtils.ConvertToInternalUnits(value.AsAreaInSquareMeters(), UnitTypeId.SquareMeters);
    }
    internal static double ToRevitVolumeValue(Value value)
    {
        return UnitUtils.ConvertToInternalUnits(value.AsVolumeInCubicMeters(), UnitTypeId.CubicMeters);
    }
    internal static double ToRevitMassValue(Value value)
    {
        return UnitUtils.ConvertToInternalUnits(value.AsMassInKilograms(), UnitTypeId.Kilograms);
    }
    internal static double ToRevitElectricCurrentValue(Value value)
    {
        return UnitUtils.ConvertToInternalUnits(value.AsElectricCurrentInAmperes(), UnitTypeId.Amperes);
    }
    internal static double ToRevitElectricPotentialValue(Value value)
    {
        return UnitUtils.ConvertToInternalUnits(value.AsElectricPotentialInVolts(), UnitTypeId.Volts);
    }
    internal static double ToRevitApparentPowerValue(Value value)
    {
        return UnitUtils.ConvertToInternalUnits(value.AsApparentPowerInVoltamperes(), UnitTypeId.VoltAmperes);
    }
    internal static double ToRevitPowerValue(Value value)
    {
        return UnitUtils.ConvertToInternalUnits(value.AsPowerInWatts(), UnitTypeId.Watts);
    }
}
