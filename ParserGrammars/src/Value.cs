/*
 * Wraps one object, which may be an int, double, string, bool or a UnitsNet quantity, and gives
 * typed reads, type tests and feet-based factory methods over it. The constructor turns a decimal
 * into a double, so numeric checks only need to handle int and double. Equals compares numbers and
 * quantities within SMALL_VALUE and falls back to the wrapped object's own Equals for everything
 * else. ToString returns strings and numbers as they are, but passes quantities to the unit
 * formatter, which callers can replace after construction.
 */
using System;
using System.Globalization;
using UnitsNet;
using UnitsNet.Units;

namespace Parser.Grammars
{
    public class Value
    {
        /// <summary>
        /// The single wrapped object, set once in the constructor; it may be null, and every As, Is
        /// and Equals call reads it.
        /// </summary>
        private readonly Object val;

        /// <summary>
        /// Tolerance used by Equals for numbers and every quantity branch; for example, 0.1 + 0.2
        /// and 0.3 differ by about 5.5e-17, which is below 1e-11, so they compare equal.
        /// </summary>
        public const double SMALL_VALUE = 1e-11;

        /// <summary>
        /// Area is stored in square meters and read back by dividing by this: 10 sq ft is stored as
        /// 0.9290304 m², and dividing by 0.09290304 gives 10 again.
        /// </summary>
        public const double SQUARE_FEET_TO_SQUARE_METERS = 0.09290304;
        /// <summary>
        /// Works like the area factor, for volumes stored in cubic meters.
        /// </summary>
        public const double CUBIC_FEET_TO_CUBIC_METERS = 0.028316846592;
        
        /// <summary>
        /// Used only when ToString meets a quantity; the second constructor or the setter can
        /// replace it.
        /// </summary>
        private IUnitFormatter _unitFormatter = new DefaultUnitFormatter();

        /// <summary>
        /// UnitsNet 5 gives Power / Power as a decimal; it is kept as the double the rest expects.
        /// </summary>
        public Value(Object value)
        {
            // Because the conversion happens here, a decimal passed in answers true to IsDouble
            // and IsNumeric; every other object, null included, is stored unchanged.
            val = value is decimal d ? (double)d : value;
        }

        /// <summary>
        /// Runs the one-argument constructor first, so the decimal conversion still applies, and
        /// then swaps in the given formatter.
        /// </summary>
        public Value(Object Value, IUnitFormatter unitFormatter) : this(Value)
        {
            _unitFormatter = unitFormatter;
        }

        /// <summary>
        /// Write-only; a new formatter changes how every later ToString call renders a quantity.
        /// </summary>
        public IUnitFormatter UnitFormatter
        {
            set { _unitFormatter = value; }
        }

        /// <summary>
        /// Accepts only double or int, and an int is widened; any other content throws a plain
        /// Exception.
        /// </summary>
        public double AsDouble()
        {
            if (val is double)
            {
                return (double)val;
            }
            else if (val is int)
            {
                return (int)val;
            }
            throw (new Exception("Invalid cast to Double"));
        }

        public int AsInteger()
        {
            if (val is int)
            {
                return (int)val;
            }
            else if (val is double)
            {
                // Floor rounds toward negative infinity, so 2.7 gives 2 and -2.3 gives -3, where a
                // plain cast would give -2.
                return (int)Math.Floor((double)val);
            }
            throw (new Exception("Invalid cast to Integer"));
        }

        /// <summary>
        /// Length, Area and Volume check the type and throw a plain Exception, while the readers
        /// from AsBoolean on cast directly and throw InvalidCastException when val holds another
        /// type.
        /// </summary>
        public Length AsLength()
        {
            if (val is Length)
            {
                return (Length)val;
            }
            throw (new Exception("Invalid cast to Length"));
        }

        public Area AsArea()
        {
            if (val is Area)
            {
                return (Area)val;
            }
            throw (new Exception("Invalid cast to Area"));
        }

        public Volume AsVolume()
        {
            if (val is Volume)
            {
                return (Volume)val;
            }
            throw (new Exception("Invalid cast to Volume"));
        }

        public bool AsBoolean()
        {
            return (bool)val;
        }
        
        public ElectricCurrent AsElectricCurrent()
        {
            return (ElectricCurrent)val;
        }

        public ApparentPower AsApparentPower()
        {
            return (ApparentPower)val;
        }

        public ElectricPotential AsElectricPotential()
        {
            return (ElectricPotential)val;
        }

        public Power AsPower()
        {
            return (Power)val;
        }

        /// <summary>
        /// Feet and meters come from UnitsNet's own conversion, while area and volume below use the
        /// class constants.
        /// </summary>
        public double AsLengthInFeet()
        {
            return ((Length)val).Feet;
        }

        public double AsLengthInMeters()
        {
            return ((Length)val).Meters;
        }

        public double AsAreaInSquareFeet()
        {
            return ((Area)val).SquareMeters / SQUARE_FEET_TO_SQUARE_METERS;
        }
        
        public double AsAreaInSquareMeters()
        {
            return ((Area)val).SquareMeters;
        }

        public double AsVolumeInCubicFeet()
        {
            return ((Volume)val).CubicMeters / CUBIC_FEET_TO_CUBIC_METERS;
        }

        public double AsVolumeInCubicMeters()
        {
            return ((Volume)val).CubicMeters;
        }

        public double AsMassInKilograms()
        {
            return ((Mass)val).Kilograms;
        }

        public double AsElectricCurrentInAmperes()
        {
            return ((ElectricCurrent)val).Amperes;
        }

        public double AsElectricPotentialInVolts()
        {
            return ((ElectricPotential)val).Volts;
        }

        public double AsApparentPowerInVoltamperes()
        {
            return ((ApparentPower)val).Voltamperes;
        }

        public double AsPowerInWatts()
        {
            // Watts is cast to double because Power works in decimal here, as the decimal argument
            // in FromPowerInWatts also shows.
            return (double)((Power)val).Watts;
        }

        public dynamic AsDynamic()
        {
            return val;
        }

        public Object AsObject()
        {
            return val;
        }

        public bool IsDouble()
        {
            return val is double;
        }

        public bool IsInteger()
        {
            return (val is int);
        }

        public bool IsNumeric()
        {
            // Only int and double count, so these are exactly the values that AsDouble accepts
            // without throwing.
            return (val is int) || (val is double);
        }

        public bool IsLength()
        {
            return val is Length;
        }

        public bool IsArea()
        {
            return val is Area;
        }

        public bool IsVolume()
        {
            return val is Volume;
        }

        public bool IsMass()
        {
            return val is Mass;
        }
        
        public bool IsElectricCurrent()
        {
            return val is ElectricCurrent;
        }

        public bool IsApparentPower()
        {
            return val is ApparentPower;
        }

        public bool IsElectricPotential()
        {
            return val is ElectricPotential;
        }

        public bool IsPower()
        {
            return val is Power;
        }

        /// <summary>
        /// The static form lets callers test a raw object before wrapping it.
        /// </summary>
        public static bool IsElectrical(object value)
        {
            return value is ElectricCurrent ||
                value is ElectricPotential ||
                value is ApparentPower ||
                value is Power;
        }

        public bool IsElectrical()
        {
            return IsElectrical(val);
        }

        public bool IsString()
        {
            return val is string;
        }

        public bool IsBoolean()
        {
            return val is bool;
        }

        /// <summary>
        /// Reads the runtime type of val, so a Value holding null throws here.
        /// </summary>
        public Type GetValueType()
        {
            return val.GetType();
        }

        public static Value FromLengthString(string lengthString)
        {
            // The invariant culture keeps '.' as the decimal separator whatever the thread culture
            // is.
            return new Value(Length.Parse(lengthString, CultureInfo.InvariantCulture));
        }

        public static Value FromLengthInFeet(double lengthInFeet)
        {
            return new Value(new Length(lengthInFeet, LengthUnit.Foot));
        }

        public static Value FromAreaInSqFeet(double areaInSqFeet)
        {
            // The feet figure is converted once with the constant and then stored in square
            // meters, matching how AsAreaInSquareFeet divides it back.
            return new Value(new Area(areaInSqFeet * SQUARE_FEET_TO_SQUARE_METERS, AreaUnit.SquareMeter));
        }

        public static Value FromVolumeInCuFeet(double volumeInCuFeet)
        {
            return new Value(new Volume(volumeInCuFeet * CUBIC_FEET_TO_CUBIC_METERS, VolumeUnit.CubicMeter));
        }

        public static Value FromElectricCurrentInAmperes(double currentInAmperes)
        {
            return new Value(new ElectricCurrent(currentInAmperes, ElectricCurrentUnit.Ampere));
        }

        public static Value FromElectricPotentialInVolts(double value)
        {
            return new Value(new ElectricPotential(value, ElectricPotentialUnit.Volt));
        }

        public static Value FromApparentPowerInVoltamperes(double value)
        {
            return new Value(new ApparentPower(value, ApparentPowerUnit.Voltampere));
        }

        public static Value FromPowerInWatts(double value)
        {
            // The double-to-decimal cast throws OverflowException for NaN, infinity or values
            // beyond the decimal range.
            return new Value(new Power((decimal)value, PowerUnit.Watt));
        }

        public override bool Equals(object o)
        {
            // Compares the wrapped object with o by reference, before any type handling.
            if (val == o)
                return true;

            // A Value wrapping null equals another Value wrapping null, itself included.
            if (val == null || o == null)
                return val == null && o is Value { val: null };

            // From here o must be a Value; any other type makes this cast throw
            // InvalidCastException.
            Value other = (Value)o;

            if (IsNumeric() && other.IsNumeric())
            {
                // An int and a double compare as doubles: 3 and 3.000000000001 differ by 1e-12 and
                // are equal, while 3 and 3.00001 are not.
                return (Math.Abs(AsDouble() - other.AsDouble()) < SMALL_VALUE);
            }
            else if (val is Length && other.val is Length)
            {
                Length thisLength = (Length)val;
                Length otherLength = (Length)other.val;
                // UnitsNet converts the other quantity before it compares, so 1 m and 100 cm are
                // equal within the tolerance.
                return thisLength.Equals(otherLength, SMALL_VALUE, ComparisonType.Absolute);
            }
            else if (val is Area && other.val is Area)
            {
                Area thisArea = (Area)val;
                Area otherArea = (Area)other.val;
                return thisArea.Equals(otherArea, SMALL_VALUE, ComparisonType.Absolute);
            }
            else if (val is Volume && other.val is Volume)
            {
                Volume thisVolume = (Volume)val;
                Volume otherVolume = (Volume)other.val;
                return thisVolume.Equals(otherVolume, SMALL_VALUE, ComparisonType.Absolute);
            }
            else if (val is ElectricCurrent && other.val is ElectricCurrent)
            {
                ElectricCurrent thisElectricCurrent = (ElectricCurrent)val;
                ElectricCurrent otherElectricCurrent = (ElectricCurrent)other.val;
                return thisElectricCurrent.Equals(otherElectricCurrent, SMALL_VALUE, ComparisonType.Absolute);
            }
            else if (val is ElectricPotential && other.val is ElectricPotential)
            {
                ElectricPotential thisElectricPotential = (ElectricPotential)val;
                ElectricPotential otherElectricPotential = (ElectricPotential)other.val;
                return thisElectricPotential.Equals(otherElectricPotential, SMALL_VALUE, ComparisonType.Absolute);
            }
            else if (val is ApparentPower && other.val is ApparentPower)
            {
                ApparentPower thisApparentPower = (ApparentPower)val;
                ApparentPower otherApparentPower = (ApparentPower)other.val;
                return thisApparentPower.Equals(otherApparentPower, SMALL_VALUE, ComparisonType.Absolute);
            }
            else if (val is Power && other.val is Power)
            {
                Power thisPower = (Power)val;
                Power otherPower = (Power)other.val;
                // Power compares in decimal, so the tolerance is cast to match.
                return thisPower.Equals(otherPower, (decimal)SMALL_VALUE, ComparisonType.Absolute);
            }
            else
            {
                // Mixed kinds, strings, bools and Mass end up here; a Length against a number, for
                // example, gets the quantity's own Equals result.
                return val.Equals(other.val);
            }
        }

        public override string ToString()
        {
            if (val is string)
            {
                return (string)val;
            }
            else if (val is double)
            {
                // Uses the current culture, so the decimal separator can differ from the invariant
                // parsing in FromLengthString.
                return val.ToString();
            }
            else if (val is bool)
            {
                return (bool)val ? "true" : "false";
            }
            else if (
                (val is Length ||
                    val is Area ||
                    val is Volume ||
                    val is Mass ||
                    val is ElectricCurrent ||
                    val is ElectricPotential ||
                    val is Power ||
                    val is ApparentPower))
            {
                // The whole Value is passed, so the formatter picks the quantity kind and the
                // unit.
                return _unitFormatter.Format(this);
            }
            else
            {
                // Ints and any other types end here; a null val throws.
                return val.ToString();
            }
        }

        /// <summary>
        /// Skips the formatter, so quantities show UnitsNet's default text.
        /// </summary>
        public string ToUnformattedString()
        {
            return val.ToString();
        }
    }
}
