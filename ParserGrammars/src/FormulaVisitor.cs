/*
 * Evaluates a parsed formula tree into a Value by walking the ANTLR parse tree, with each Visit
 * override first evaluating its child expressions and then combining the results. Literals become
 * plain Values, and unit literals become UnitsNet quantities. Arithmetic and comparison resolve
 * their operators at run time on the operands' AsDynamic objects. For addition, subtraction,
 * multiplication and division, fixed electrical rules are tried first, for example current times
 * voltage gives power. Identifiers, property chains and the X/Y/Z/D coordinate functions are
 * handed to Element. Element is the only state and must be set before visiting any formula that
 * reaches one of these paths.
 */
using UnitsNet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Parser;
using UnitsNet.Units;
using Math = System.Math;

using Antlr4.Runtime.Misc;

namespace Parser.Grammars
{
    /// <summary>
    /// Several visits return null when the operator token is none of the cases they handle, so a
    /// caller may receive null as well as a Value.
    /// </summary>
    class FormulaVisitor : FormulaParserBaseVisitor<Value>
    {
        /// <summary>
        /// Resolves identifiers and property chains, converts coordinates, and supplies the
        /// UnitFormatter attached to every unit-bearing result; each of those paths dereferences
        /// it.
        /// </summary>
        public IElement Element { get; set; }
        /// <summary>
        /// Re-exposes Value.SMALL_VALUE so it can be read through the visitor type.
        /// </summary>
        public const double SMALL_VALUE = Value.SMALL_VALUE;
        public override Value VisitFormula(FormulaParser.FormulaContext ctx)
        {
            return Visit(ctx.expr());   // the formula's value, not that of the EOF that follows it
        }

        public override Value VisitFloatAtom(FormulaParser.FloatAtomContext ctx)
        {
            // double.Parse uses the current culture's number format, so the decimal separator it
            // expects follows that culture.
            return new Value(double.Parse(ctx.GetText()));
        }

        public override Value VisitIntegerAtom(FormulaParser.IntegerAtomContext ctx)
        {
            // int.Parse throws OverflowException for a literal beyond int's range, such as
            // 3000000000.
            return new Value(int.Parse(ctx.GetText()));
        }

        public override Value VisitStringAtom(FormulaParser.StringAtomContext ctx)
        {
            string s = ctx.GetText();
            // Drops the delimiting quotes first, so that only the inner doubled quotes remain to
            // be collapsed next.
            s = s.Substring(1, s.Length - 2);            // remove leading & trailing quotes
            // Example: the literal "say ""hi""" loses its outer quotes to become say ""hi"", and
            // that then becomes say "hi".
            s = s.Replace("\"\"", "\"");                 // deal with escaped quotes
            return new Value(s);
        }

        public override Value VisitUnitAtom([NotNull] FormulaParser.UnitAtomContext ctx)
        {
            // Only the numeric token is parsed here; the unit token is read separately and chooses
            // which quantity the number becomes.
            double d = double.Parse(ctx.value.Text);
            Value v;
            // Each pair of synonym tokens shares one case, so Meter2 and SquareMeter both yield
            // square meters.
            switch (ctx.unit.Type)
            {
                case FormulaParser.Meter:
                    v = new Value(Length.FromMeters(d));
                    break;
                case FormulaParser.Centimeter:
                    v = new Value(Length.FromCentimeters(d));
                    break;
                case FormulaParser.Millimeter:
                    v = new Value(Length.FromMillimeters(d));
                    break;
                case FormulaParser.Inch:
                    v = new Value(Length.FromInches(d));
                    break;
                case FormulaParser.Foot:
                    v = new Value(Length.FromFeet(d));
                    break;
                case FormulaParser.Kilogram:
                    v = new Value(Mass.FromKilograms(d));
                    break;
                case FormulaParser.Meter2:
                case FormulaParser.SquareMeter:
                    v = new Value(Area.FromSquareMeters(d));
                    break;
                case FormulaParser.Foot2:
                case FormulaParser.SquareFoot:
                    // Square feet and cubic feet are built through Value factory methods rather
                    // than a UnitsNet constructor.
                    v = Value.FromAreaInSqFeet(d);
                    break;
                case FormulaParser.CuFt:
                    v = Value.FromVolumeInCuFeet(d);
                    break;
                case FormulaParser.CubicMeter:
                    v = new Value(Volume.FromCubicMeters(d));
                    break;
                case FormulaParser.Amp:
                    v = new Value(ElectricCurrent.FromAmperes(d));
                    break;
                case FormulaParser.Volt:
                    v = new Value(ElectricPotential.FromVolts(d));
                    break;
                case FormulaParser.VoltAmp:
                    v = new Value(ApparentPower.FromVoltamperes(d));
                    break;
                case FormulaParser.Watt:
                    v = new Value(Power.FromWatts(d));
                    break;
                case FormulaParser.KAmp:
                    v = new Value(ElectricCurrent.FromKiloamperes(d));
                    break;
                case FormulaParser.KVolt:
                    v = new Value(ElectricPotential.FromKilovolts(d));
                    break;
                case FormulaParser.KVoltAmp:
                    v = new Value(ApparentPower.FromKilovoltamperes(d));
                    break;
                case FormulaParser.KWatt:
                    v = new Value(Power.FromKilowatts(d));
                    break;
                default:
                    v = null;
                    break;
            }
            // Attaches Element's formatter to the literal, the same formatter the arithmetic
            // visits attach to their results.
            v.UnitFormatter = Element.UnitFormatter;
            return v;
        }


        public override Value VisitBooleanAtom(FormulaParser.BooleanAtomContext ctx)
        {
            bool b;
            // bool.TryParse accepts "true" and "false" in any letter case; any other text yields
            // null.
            if (bool.TryParse(ctx.GetText(), out b))
            {
                return new Value(b);
            }
            return null;
        }

        public override Value VisitPowExpr(FormulaParser.PowExprContext ctx)
        {
            // Both operands are reduced to doubles, so any unit is dropped; for example, 2 ^ 3
            // gives the plain double 8.
            double d1 = Visit(ctx.expr(0)).AsDouble();
            double d2 = Visit(ctx.expr(1)).AsDouble();
            return new Value(Math.Pow(d1, d2));
        }

        public override Value VisitIfExpr(FormulaParser.IfExprContext ctx)
        {
            // Only the branch that is chosen gets visited, so an error inside the other branch
            // never surfaces.
            return Visit(ctx.expr(0)).AsBoolean() ? Visit(ctx.expr(1)) : Visit(ctx.expr(2));
        }

        public override Value VisitStrcatExpr(FormulaParser.StrcatExprContext ctx)
        {
            var strings = new List<string>();
            foreach (var e in ctx.expr())
            {
                // Each argument is rendered through Value.ToString, so numbers and quantities are
                // joined in their display form.
                strings.Add(Visit(e).ToString());
            }
            return new Value(string.Concat(strings));
        }

        public override Value VisitStrlenExpr(FormulaParser.StrlenExprContext ctx)
        {
            // Counts the UTF-16 characters of the argument's string form, so the number 12.5 has
            // length 4.
            return new Value(Visit(ctx.expr()).ToString().Length);
        }


        public override Value VisitSubstrExpr(FormulaParser.SubstrExprContext ctx)
        {
            string s = Visit(ctx.expr(0)).ToString();
            int start = Visit(ctx.expr(1)).AsInteger();
            // A start at or beyond the end gives an empty string; a negative start reaches
            // Substring, which throws ArgumentOutOfRangeException.
            if (start >= s.Length) return new Value("");

            if (ctx.expr().Count() == 3)
            {
                int len = Visit(ctx.expr(2)).AsInteger();
                // The length is clamped to what remains; for example, "hello" with start 3 and
                // length 10 takes Min(10, 2) = 2 characters and gives "lo".
                return new Value(s.Substring(start, Math.Min(len, s.Length - start)));
            }
            else
            {
                return new Value(s.Substring(start));
            }
        }

        public override Value VisitInstrExpr(FormulaParser.InstrExprContext ctx)
        {
            var tmp = Visit(ctx.expr(0)).ToString();
            var str = Visit(ctx.expr(1)).ToString();

            // The result is a zero-based index, or -1 when the text is not found; for example,
            // searching "abc" for "c" gives 2.
            return new Value(tmp.IndexOf(str, StringComparison.CurrentCulture));
        }

        public override Value VisitStrCaseExpr([NotNull] FormulaParser.StrCaseExprContext context)
        {
            string str = Visit(context.expr()).ToString();
            // All three conversions follow the current culture's casing rules; ToTitleCase leaves
            // words that are entirely upper case unchanged.
            var textInfo = CultureInfo.CurrentCulture.TextInfo;
            switch (context.op.Type)
            {
                case FormulaParser.LCASE:
                    return new Value(textInfo.ToLower(str));
                case FormulaParser.UCASE:
                    return new Value(textInfo.ToUpper(str));
                case FormulaParser.INIT:
                    return new Value(textInfo.ToTitleCase(str));
            }
            // An operator token other than LCASE, UCASE or INIT yields null.
            return null;
        }

        public override Value VisitLeftstrExpr([NotNull] FormulaParser.LeftstrExprContext context)
        {
            string str = Visit(context.expr(0)).ToString();
            int length = Visit(context.expr(1)).AsInteger();
            return new Value(str.Left(length));
        }

        public override Value VisitRightstrExpr([NotNull] FormulaParser.RightstrExprContext context)
        {
            string str = Visit(context.expr(0)).ToString();
            int length = Visit(context.expr(1)).AsInteger();
            return new Value(str.Right(length));
        }

        public override Value VisitTryExpr(FormulaParser.TryExprContext ctx)
        {
            try
            {
                // Any exception raised while evaluating the first argument, whether from
                // conversion, lookup or a null result, falls through to the second argument; the
                // only state here is Element, so there is nothing to roll back.
                return Visit(ctx.expr(0));
            }
            catch (Exception)
            {
                return Visit(ctx.expr(1));
            }
        }

        public override Value VisitFormatExpr(FormulaParser.FormatExprContext ctx)
        {
            var args = new List<object>();
            // The first argument is the composite format string, for example "{0} of {1}".
            string formatStr = Visit(ctx.expr(0)).ToString();
            if (ctx.expr().Count() > 1)
            {
                for (int n = 1; n < ctx.expr().Count(); n++)
                {
                    // Each argument is passed as its AsObject result, so format specifiers apply
                    // to that object rather than to the Value's string form.
                    args.Add(Visit(ctx.expr(n)).AsObject());
                }
                return new Value(string.Format(formatStr, args.ToArray()));
            }
            else
            {
                // A call with only a format string throws, because at least one argument is
                // required.
                throw new ArgumentException("Too few arguments to 'format' function");
            }

        }

        public override Value VisitAndOrFnExpr(FormulaParser.AndOrFnExprContext ctx)
        {
            // Every condition is evaluated before they are combined, so and(false, x) still
            // evaluates x, and any error in x is still raised.
            var conditions = new List<bool>();
            foreach (var e in ctx.expr())
            {
                conditions.Add(Visit(e).AsBoolean());
            }

            switch (ctx.op.Type)
            {
                case FormulaParser.AND:
                    // AND is true when no condition is false; if the list were empty, AND would
                    // give true and OR would give false.
                    return new Value(conditions.Any(x => !x) == false);
                case FormulaParser.OR:
                    return new Value(conditions.Any(x => x) == true);

            }
            return null;
        }

        public override Value VisitPiExpr(FormulaParser.PiExprContext context)
        {
            return new Value(Math.PI);
        }

        public override Value VisitUnaryFnExpr(FormulaParser.UnaryFnExprContext ctx)
        {
            // The coordinate operators X, Y, Z and D pass their argument to Element; every other
            // unary operator is numeric.
            if(ctx.op.Type == FormulaParser.X || ctx.op.Type == FormulaParser.Y || ctx.op.Type == FormulaParser.Z || ctx.op.Type == FormulaParser.D)
            {
                return VisitXYZUnaryFnExpr(ctx);
            }
            return VisitDoubleUnaryFnExpr(ctx);

        }

        private Value VisitXYZUnaryFnExpr(FormulaParser.UnaryFnExprContext ctx)
        {

            if(ctx.op.Type == FormulaParser.X || ctx.op.Type == FormulaParser.Z)
            {
                // X and Z convert with LocalToWorld; Y and D, below, convert with WorldToLocal; in
                // both cases the argument is passed as a whole Value.
                return Element.LocalToWorld(Visit(ctx.expr()));
            }

            return Element.WorldToLocal(Visit(ctx.expr()));
        }

        private Value VisitDoubleUnaryFnExpr(FormulaParser.UnaryFnExprContext ctx)
        {
            // The argument is converted to a double before the switch, so every function here
            // drops units, and an unmatched operator yields null.
            double d = Visit(ctx.expr()).AsDouble();
            switch (ctx.op.Type)
            {
                case FormulaParser.SQRT:
                    return new Value(Math.Sqrt(d));
                case FormulaParser.LOG:
                    // LOG is base 10 and EXP raises 10 to the power, so they invert each other:
                    // log(1000) = 3 and exp(3) = 1000.
                    return new Value(Math.Log10(d));
                case FormulaParser.EXP:
                    return new Value(Math.Pow(10, d));
                case FormulaParser.ABS:
                    return new Value(Math.Abs(d));
                case FormulaParser.ROUND:
                    // Rounding is done on a decimal so that the midpoint is exact, and ties go
                    // away from zero: 2.5 gives 3 and -2.5 gives -3. A NaN, an infinity or a value
                    // beyond decimal's range makes the cast throw OverflowException.
                    return new Value((double)Math.Round((decimal)d, MidpointRounding.AwayFromZero));
                case FormulaParser.ROUNDUP:
                    // Ceiling moves toward positive infinity and Floor toward negative infinity,
                    // so -2.5 gives -2 for ROUNDUP and -3 for ROUNDDOWN.
                    return new Value(Math.Ceiling(d));
                case FormulaParser.ROUNDDOWN:
                    return new Value(Math.Floor(d));
            }
            return null;
        }

        public override Value VisitBinaryRoundExpr(FormulaParser.BinaryRoundExprContext ctx)
        {
            // The second argument is the number of decimal places and must lie between 0 and 28,
            // or Math.Round throws ArgumentOutOfRangeException.
            decimal d = (decimal)Visit(ctx.expr(0)).AsDouble();
            int nearest = Visit(ctx.expr(1)).AsInteger();
            // Example: 2.345 with 2 places becomes the exact decimal 2.345, which is a midpoint,
            // so it rounds away from zero to 2.35.
            return new Value((double)Math.Round(d, nearest, MidpointRounding.AwayFromZero));
        }

        public override Value VisitTrigExpr(FormulaParser.TrigExprContext ctx)
        {
            // Angles are in radians, as System.Math expects; an unmatched operator yields null.
            double d = Visit(ctx.expr()).AsDouble();
            switch (ctx.op.Type)
            {
                case FormulaParser.SIN:
                    return new Value(Math.Sin(d));
                case FormulaParser.COS:
                    return new Value(Math.Cos(d));
                case FormulaParser.TAN:
                    return new Value(Math.Tan(d));
            }
            return null;
        }

        public override Value VisitInvTrigExpr(FormulaParser.InvTrigExprContext ctx)
        {
            double d = Visit(ctx.expr()).AsDouble();
            switch (ctx.op.Type)
            {
                case FormulaParser.Asin:
                    // Asin and Acos return NaN for an argument outside the range -1 to 1.
                    return new Value(Math.Asin(d));
                case FormulaParser.Acos:
                    return new Value(Math.Acos(d));
                case FormulaParser.Atan:
                    return new Value(Math.Atan(d));
            }
            return null;
        }

        public override Value VisitAtan2Expr(FormulaParser.Atan2ExprContext ctx)
        {
            // The first argument is y and the second is x, so atan2(1, 0) gives π/2; results lie
            // between -π and π.
            return new Value(Math.Atan2(Visit(ctx.expr(0)).AsDouble(), Visit(ctx.expr(1)).AsDouble()));
        }

        public override Value VisitAddSub(FormulaParser.AddSubContext ctx)
        {

            // Both operands are evaluated before the operator is checked, so both sides are always
            // visited.
            var left = Visit(ctx.expr(0));
            var right = Visit(ctx.expr(1));

            if (ctx.op.Type == FormulaParser.ADD)
            {
                // A string on either side turns + into concatenation, so "a" + 1 gives "a1";
                // subtraction has no string rule.
                if (left.IsString() || right.IsString())
                {
                    return new Value(left.ToString() + right.ToString());
                }

                if (left.IsElectrical() && right.IsElectrical())
                {
                    // The electrical rules are tried first; when none matches they return null,
                    // and the operands fall through to the general dynamic operator.
                    Value val = AddElectrical(left, right);
                    if (val != null) return val;
                }

                // Operator resolution happens at run time, so two quantities of the same kind add,
                // while a pair with no + operator throws RuntimeBinderException.
                return new Value(left.AsDynamic() + right.AsDynamic(), Element.UnitFormatter);

            }
            else
            {
                if (left.IsElectrical() && right.IsElectrical())
                {
                    Value val = SubtractElectrical(left, right);
                    if (val != null) return val;
                }

                return new Value(left.AsDynamic() - right.AsDynamic(), Element.UnitFormatter);
            }
        }

        private Value AddElectrical(dynamic left, dynamic right)
        {
            Value val;
            // Trying both argument orders makes power plus apparent power commutative; for
            // example, 100 W + 50 VA and 50 VA + 100 W both give 150 W.
            if ((val = TryAddElectrical(left, right)) != null ||
                (val = TryAddElectrical(right, left)) != null)
            {
                return val; // success
            }
            return null;
        }

        private Value TryAddElectrical(Value left, Value right)
        {
            if (left.IsPower() && right.IsApparentPower())
            {
                Power lp = left.AsPower();
                ApparentPower rp = right.AsApparentPower();
                // Watts is used as a decimal and Voltamperes as a double, so the apparent power is
                // cast before the sum, and the result is always in watts.
                return new Value(new Power(lp.Watts + (decimal)rp.Voltamperes, PowerUnit.Watt), Element.UnitFormatter);
            }
            return null;
        }

        /// <summary>
        /// Subtraction depends on operand order, so each order has its own case instead of a swap;
        /// for example, 50 VA - 20 W gives 30 W.
        /// </summary>
        private Value SubtractElectrical(Value left, Value right)
        {
            if (left.IsPower() && right.IsApparentPower())
            {
                Power lp = left.AsPower();
                ApparentPower rp = right.AsApparentPower();
                return new Value(new Power(lp.Watts - (decimal)rp.Voltamperes, PowerUnit.Watt), Element.UnitFormatter);
            }
            else if (left.IsApparentPower() && right.IsPower())
            {
                ApparentPower lp = left.AsApparentPower();
                Power rp = right.AsPower();
                return new Value(new Power((decimal)lp.Voltamperes - rp.Watts, PowerUnit.Watt), Element.UnitFormatter);
            }
            return null;
        }

		public override Value VisitMulDiv(FormulaParser.MulDivContext ctx)
		{
			// Raw quantity objects are used here rather than Values, so the electrical checks can
			// compare exact runtime types and the fallback operators resolve at run time.
			dynamic left = Visit(ctx.expr(0)).AsDynamic();
			dynamic right = Visit(ctx.expr(1)).AsDynamic();

			if (ctx.op.Type == FormulaParser.MUL)
			{
				if(Value.IsElectrical(left) || Value.IsElectrical(right))
				{
					// Any electrical operand, even one with no matching rule, returns null here
					// and falls through to the general dynamic multiply.
					Value val = MultiplyElectrical(left, right);
					if(val != null)
					{
						return val;
					}
				}
				return new Value(left * right, Element.UnitFormatter);
			}
			// DIV operator
			if(Value.IsElectrical(left) || Value.IsElectrical(right))
			{
				Value val = DivideElectrical(left, right);
				if (val != null)
				{
					return val;
				}
			}
			// an integer dividend is divided in floating point
			if (left.GetType() != typeof(int))
			{
				return new Value(left / right, Element.UnitFormatter);
			}
			// Example: 7 / 2 becomes 7 * 1.0 / 2 = 3.5 rather than the integer result 3.
			return new Value(left * 1.0 / right, Element.UnitFormatter);
		}

        // multiplication of electrical values is taken to mean current * voltage = pwr, or power * number
        private Value MultiplyElectrical(dynamic left, dynamic right)
        {
            Value val;
            // Both orders are tried, so amps times volts equals volts times amps, and a number
            // times a power equals the power times that number.
            if ((val = TryMultiplyElectrical(left, right)) != null ||
                (val = TryMultiplyElectrical(right, left)) != null)
            {
                return val; // success
            }
            return null;        // fail
        }

        private Value TryMultiplyElectrical(dynamic left, dynamic right)
        {
            if ((left.GetType() == typeof(ElectricCurrent)))
            {
                if (right.GetType() == typeof(ElectricPotential))
                {
                    ElectricCurrent lv = (ElectricCurrent)left;
                    ElectricPotential rv = (ElectricPotential)right;
                    // Example: 10 A * 230 V gives 2300 W.
                    return new Value(new Power((decimal)(lv.Amperes * rv.Volts), PowerUnit.Watt), Element.UnitFormatter);
                }
            }

            if (left.GetType() == typeof(Power))
            {
                // Only a right operand whose runtime type is exactly double matches here; any
                // other multiplier falls through to the general dynamic multiply.
                if (right.GetType() == typeof(double))
                {
                    Power lv = (Power)left;
                    double rv = (double)right;
                    return new Value(new Power((decimal)((double)lv.Watts * rv), PowerUnit.Watt), Element.UnitFormatter);
                }
            }
            return null;
        }

        // division of electrical values is taken to mean power / voltage = current, power / current = voltage, or power / number
        private Value DivideElectrical(dynamic left, dynamic right)
        {
            // Division is never swapped, so the power or apparent power must be on the left; 2300
            // W / 230 V gives 10 A, and 2300 W / 10 A gives 230 V.
            if (left.GetType() == typeof(Power))
            {
                if (right.GetType() == typeof(ElectricPotential))
                {
                    Power lv = (Power)left;
                    ElectricPotential rv = (ElectricPotential)right;
                    return new Value(new ElectricCurrent((double)lv.Watts / rv.Volts, ElectricCurrentUnit.Ampere), Element.UnitFormatter);
                }
            }

            if (left.GetType() == typeof(ApparentPower))
            {
                if (right.GetType() == typeof(ElectricPotential))
                {
                    ApparentPower lv = (ApparentPower)left;
                    ElectricPotential rv = (ElectricPotential)right;
                    // Apparent power divided by voltage also gives a current, so 2300 VA / 230 V
                    // gives 10 A, the same as for watts.
                    return new Value(new ElectricCurrent(lv.Voltamperes / rv.Volts, ElectricCurrentUnit.Ampere), Element.UnitFormatter);
                }
            }

            if ((left.GetType() == typeof(Power)))
            {
                if (right.GetType() == typeof(ElectricCurrent))
                {
                    Power lv = (Power)left;
                    ElectricCurrent rv = (ElectricCurrent)right;
                    return new Value(new ElectricPotential((double)lv.Watts / rv.Amperes, ElectricPotentialUnit.Volt), Element.UnitFormatter);
                }
            }

            if(left.GetType() == typeof(ApparentPower))
            {
                if (right.GetType() == typeof(ElectricCurrent))
                {
                    ApparentPower lv = (ApparentPower)left;
                    ElectricCurrent rv = (ElectricCurrent)right;
                    return new Value(new ElectricPotential(lv.Voltamperes / rv.Amperes, ElectricPotentialUnit.Volt), Element.UnitFormatter);
                }
            }

            if(left.GetType() == typeof(Power))
            {
                if (right.GetType() == typeof(double))
                {
                    Power lv = (Power)left;
                    double rv = (double)right;
                    // Example: 1000 W / 4.0 gives 250 W; a zero divisor produces an infinite
                    // double, and casting that to decimal throws OverflowException.
                    return new Value(new Power((decimal)((double)lv.Watts / rv), PowerUnit.Watt), Element.UnitFormatter);
                }
            }

            return null;
        }

        public override Value VisitEqualityExpr(FormulaParser.EqualityExprContext ctx)
        {
            Value left = Visit(ctx.expr(0));
            Value right = Visit(ctx.expr(1));
            if (ctx.op.Type == FormulaParser.EQ)
            {
                // Equality is whatever Value.Equals decides, and not-equal is its exact negation.
                return new Value(left.Equals(right));
            }
            else
            {
                return new Value(!left.Equals(right));
            }
        }

        public override Value VisitRelationalExpr(FormulaParser.RelationalExprContext ctx)
        {
            // The comparison operators resolve at run time on the underlying objects, so operands
            // that cannot be compared throw when the operator is applied.
            dynamic left = Visit(ctx.expr(0)).AsDynamic();
            dynamic right = Visit(ctx.expr(1)).AsDynamic();

            switch (ctx.op.Type)
            {
                case FormulaParser.LT:
                    return new Value(left < right);
                case FormulaParser.LE:
                    return new Value(left <= right);
                case FormulaParser.GT:
                    return new Value(left > right);
                case FormulaParser.GE:
                    return new Value(left >= right);
                default:
                    // The error names the token by its display name from the parser vocabulary.
                    throw new Exception("unknown operator: " + FormulaParser.DefaultVocabulary.GetDisplayName(ctx.op.Type));
            }
        }

        public override Value VisitAndExpr(FormulaParser.AndExprContext ctx)
        {
            // Both sides are evaluated before && is applied, so the right side still runs, and can
            // still throw, when the left side is false.
            bool left = Visit(ctx.expr(0)).AsBoolean();
            bool right = Visit(ctx.expr(1)).AsBoolean();

            return new Value(left && right);
        }

        public override Value VisitOrExpr(FormulaParser.OrExprContext ctx)
        {
            // As with AND, both sides are evaluated before || is applied.
            bool left = Visit(ctx.expr(0)).AsBoolean();
            bool right = Visit(ctx.expr(1)).AsBoolean();

            return new Value(left || right);
        }

        public override Value VisitParens(FormulaParser.ParensContext ctx)
        {
            return Visit(ctx.expr());
        }

        public override Value VisitUnaryMinusExpr([NotNull] FormulaParser.UnaryMinusExprContext ctx)
        {
            var val = Visit(ctx.expr()).AsDynamic();
            // Negation resolves at run time, so a quantity keeps its kind and unit and only its
            // sign changes.
            return new Value(-val, Element.UnitFormatter);
        }

        public override Value VisitNotExpr([NotNull] FormulaParser.NotExprContext ctx)
        {
            return new Value(!Visit(ctx.expr()).AsBoolean());
        }

        public override Value VisitIdExpr([NotNull] FormulaParser.IdExprContext ctx)
        {
            // The dotted identifier parts are collected in source order, and Element resolves the
            // whole chain in one call.
            List<string> parts = new List<string>();
            foreach (var t in ctx.ID())
            {
                string s = t.GetText();
                parts.Add(s);
            }

            Value v = Element.GetParameterValue(parts);

            return v;
        }

        public override Value VisitExprIdExpr([NotNull] FormulaParser.ExprIdExprContext ctx)
        {
            // The leading expression is evaluated first, and the chain of identifiers is then
            // resolved on its result.
            var obj = Visit(ctx.expr());
            List<string> parts = new List<string>();
            foreach (var t in ctx.ID())
            {
                string s = t.GetText();
                parts.Add(s);
            }

            Value v = Element.GetPropertyValue(obj, parts);

            return v;
        }
    }
}
