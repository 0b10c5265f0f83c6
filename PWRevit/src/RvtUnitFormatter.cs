/*
 * Turns a parser Value into display text using a Revit document's unit settings. The kind of value
 * picks a Revit spec, RvtUnitUtils converts the number to Revit internal units, and
 * UnitFormatUtils applies the Units currently held. SetUnits swaps those settings, so every later
 * call follows the new units.
 */
using Autodesk.Revit.DB;
using IPropertyWizard;

namespace PWRevit;

class RvtUnitFormatter : Parser.Grammars.IUnitFormatter
{
    Units _units;
    public RvtUnitFormatter(Units units)
    {
        _units = units;
    }

    internal void SetUnits(Units units)
    {
        _units = units;
    }

    public string Format(Parser.Grammars.Value val)
    {
        // The checks run in order and the first match wins; apparent power is tested before power,
        // so a value that passes both tests is formatted as apparent power.
        if (val.IsLength())
        {
            return Format(RvtUnitUtils.ToRevitLengthValue(val), SpecTypeId.Length);
        }
        else if (val.IsArea())
        {
            return Format(RvtUnitUtils.ToRevitAreaValue(val), SpecTypeId.Area);
        }
        else if (val.IsVolume())
        {
            return Format(RvtUnitUtils.ToRevitVolumeValue(val), SpecTypeId.Volume);
        }
        else if (val.IsMass())
        {
            return Format(RvtUnitUtils.ToRevitMassValue(val), SpecTypeId.Mass);
        }
        else if (val.IsElectricCurrent())
        {
            return Format(RvtUnitUtils.ToRevitElectricCurrentValue(val), SpecTypeId.Current);
        }
        else if (val.IsElectricPotential())
        {
            return Format(RvtUnitUtils.ToRevitElectricPotentialValue(val), SpecTypeId.ElectricalPotential);
        }
        else if (val.IsApparentPower())
        {
            return Format(RvtUnitUtils.ToRevitApparentPowerValue(val), SpecTypeId.ApparentPower);
        }
        else if (val.IsPower())
        {
            return Format(RvtUnitUtils.ToRevitPowerValue(val), SpecTypeId.ElectricalPower);
        }
        else return "";
    }

    private string Format(double value, ForgeTypeId unitType)
    {
        // The false argument asks Revit for display text rather than text meant for editing.
        return UnitFormatUtils.Format(_units, unitType, value, false);
    }
}
