// Stand-in for the Revit API: type ids, units and their conversion to and from Revit's internal units.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Names a spec (the kind of value a parameter holds), a unit or a parameter group.
    /// </summary>
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId() : this("") { }
        public ForgeTypeId(string typeId) { TypeId = typeId ?? ""; }
        public string TypeId { get; }
        public bool Empty() => TypeId.Length == 0;
        public bool Equals(ForgeTypeId other) => other is not null && TypeId == other.TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
        public override string ToString() => TypeId;
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public static class SpecTypeId
    {
        static ForgeTypeId Spec(string name) => new ForgeTypeId("spec:" + name);
        public static ForgeTypeId Number { get; } = Spec("number");
        public static ForgeTypeId Angle { get; } = Spec("angle");
        public static ForgeTypeId Currency { get; } = Spec("currency");
        public static ForgeTypeId Length { get; } = Spec("length");
        public static ForgeTypeId Distance { get; } = Spec("distance");
        public static ForgeTypeId PipeSize { get; } = Spec("pipeSize");
        public static ForgeTypeId DuctSize { get; } = Spec("ductSize");
        public static ForgeTypeId PipeInsulationThickness { get; } = Spec("pipeInsulationThickness");
        public static ForgeTypeId DuctInsulationThickness { get; } = Spec("ductInsulationThickness");
        public static ForgeTypeId PipeDimension { get; } = Spec("pipeDimension");
        public static ForgeTypeId DuctLiningThickness { get; } = Spec("ductLiningThickness");
        public static ForgeTypeId BarDiameter { get; } = Spec("barDiameter");
        public static ForgeTypeId CableTraySize { get; } = Spec("cableTraySize");
        public static ForgeTypeId ConduitSize { get; } = Spec("conduitSize");
        public static ForgeTypeId CrackWidth { get; } = Spec("crackWidth");
        public static ForgeTypeId ReinforcementCover { get; } = Spec("reinforcementCover");
        public static ForgeTypeId ReinforcementLength { get; } = Spec("reinforcementLength");
        public static ForgeTypeId ReinforcementSpacing { get; } = Spec("reinforcementSpacing");
        public static ForgeTypeId SectionDimension { get; } = Spec("sectionDimension");
        public static ForgeTypeId Area { get; } = Spec("area");
        public static ForgeTypeId Volume { get; } = Spec("volume");
        public static ForgeTypeId Mass { get; } = Spec("mass");
        public static ForgeTypeId Current { get; } = Spec("current");
        public static ForgeTypeId ElectricalPotential { get; } = Spec("electricalPotential");
        public static ForgeTypeId ElectricalPower { get; } = Spec("electricalPower");
        public static ForgeTypeId ApparentPower { get; } = Spec("apparentPower");

        public static class String
        {
            public static ForgeTypeId Text { get; } = Spec("text");
            public static ForgeTypeId Url { get; } = Spec("url");
        }

        public static class Int
        {
            public static ForgeTypeId Integer { get; } = Spec("integer");
            public static ForgeTypeId NumberOfPoles { get; } = Spec("numberOfPoles");
        }

        public static class Boolean
        {
            public static ForgeTypeId YesNo { get; } = Spec("yesNo");
        }
    }

    public static class UnitTypeId
    {
        static ForgeTypeId Unit(string name) => new ForgeTypeId("unit:" + name);
        public static ForgeTypeId Feet { get; } = Unit("feet");
        public static ForgeTypeId Meters { get; } = Unit("meters");
        public static ForgeTypeId Millimeters { get; } = Unit("millimeters");
        public static ForgeTypeId SquareFeet { get; } = Unit("squareFeet");
        public static ForgeTypeId SquareMeters { get; } = Unit("squareMeters");
        public static ForgeTypeId CubicFeet { get; } = Unit("cubicFeet");
        public static ForgeTypeId CubicMeters { get; } = Unit("cubicMeters");
        public static ForgeTypeId Kilograms { get; } = Unit("kilograms");
        public static ForgeTypeId Amperes { get; } = Unit("amperes");
        public static ForgeTypeId Volts { get; } = Unit("volts");
        public static ForgeTypeId Watts { get; } = Unit("watts");
        public static ForgeTypeId VoltAmperes { get; } = Unit("voltAmperes");
        public static ForgeTypeId General { get; } = Unit("general");
    }

    public static class GroupTypeId
    {
        public static ForgeTypeId General { get; } = new ForgeTypeId("group:general");
    }

    /// <summary>
    /// Revit keeps values in feet, kilograms, seconds and amperes, so a volt or a watt is
    /// 1 / 0.09290304 internal units (square metres to square feet).
    /// </summary>
    public static class UnitUtils
    {
        private const double SquareFootInSquareMeters = 0.09290304;

        private static readonly Dictionary<ForgeTypeId, double> _internalPerUnit = new()
        {
            { UnitTypeId.Feet, 1 },
            { UnitTypeId.Meters, 1 / 0.3048 },
            { UnitTypeId.Millimeters, 1 / 304.8 },
            { UnitTypeId.SquareFeet, 1 },
            { UnitTypeId.SquareMeters, 1 / SquareFootInSquareMeters },
            { UnitTypeId.CubicFeet, 1 },
            { UnitTypeId.CubicMeters, 1 / 0.028316846592 },
            { UnitTypeId.Kilograms, 1 },
            { UnitTypeId.Amperes, 1 },
            { UnitTypeId.Volts, 1 / SquareFootInSquareMeters },
            { UnitTypeId.Watts, 1 / SquareFootInSquareMeters },
            { UnitTypeId.VoltAmperes, 1 / SquareFootInSquareMeters },
            { UnitTypeId.General, 1 },
        };

        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) => value * Factor(unitTypeId);

        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId) => value / Factor(unitTypeId);

        private static double Factor(ForgeTypeId unitTypeId) =>
            _internalPerUnit.TryGetValue(unitTypeId, out double f) ? f : throw new Exceptions.ArgumentException("Unknown unit: " + unitTypeId);
    }

    /// <summary>
    /// The model's display units: the unit and symbol shown for each spec.
    /// </summary>
    public class Units
    {
        /// <summary>
        /// These display choices are fixed here, while Revit's Units keep format options for each
        /// spec that SetFormatOptions can change.
        /// </summary>
        private readonly Dictionary<ForgeTypeId, (ForgeTypeId Unit, string Symbol)> _display = new()
        {
            { SpecTypeId.Length, (UnitTypeId.Millimeters, "mm") },
            { SpecTypeId.Area, (UnitTypeId.SquareMeters, "m²") },
            { SpecTypeId.Volume, (UnitTypeId.CubicMeters, "m³") },
            { SpecTypeId.Mass, (UnitTypeId.Kilograms, "kg") },
            { SpecTypeId.Current, (UnitTypeId.Amperes, "A") },
            { SpecTypeId.ElectricalPotential, (UnitTypeId.Volts, "V") },
            { SpecTypeId.ElectricalPower, (UnitTypeId.Watts, "W") },
            { SpecTypeId.ApparentPower, (UnitTypeId.VoltAmperes, "VA") },
        };

        internal (ForgeTypeId Unit, string Symbol) GetDisplay(ForgeTypeId specTypeId) =>
            _display.TryGetValue(specTypeId, out var display) ? display : (UnitTypeId.General, "");
    }

    public static class UnitFormatUtils
    {
        /// <summary>
        /// The value in the spec's display unit, to two decimals, with its symbol; for editing the
        /// symbol is left out.
        /// </summary>
        public static string Format(Units units, ForgeTypeId specTypeId, double value, bool forEditing)
        {
            var (unit, symbol) = units.GetDisplay(specTypeId);
            // For example, a Length of 1 internal foot divided by the millimetre factor 1 / 304.8
            // gives "304.8 mm". Revit rounds by the format options' accuracy and uses the
            // document's decimal symbol, while this stub always keeps at most two decimals with a
            // point.
            string number = UnitUtils.ConvertFromInternalUnits(value, unit).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            return forEditing || symbol.Length == 0 ? number : number + " " + symbol;
        }
    }
}
