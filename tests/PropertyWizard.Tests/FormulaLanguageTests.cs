/*
 * Tests the formula language by parsing texts with Parser.Formula and evaluating them for an
 * InternalElement, which answers ids such as west.weight. They cover precedence and numeric types,
 * physical units through UnitsNet, string functions, logic and comparison, maths functions, try,
 * dotted and unknown ids, syntax error messages, and the ids a formula depends on.
 */
using Parser;
using Parser.Grammars;
using UnitsNet;
using Xunit;

namespace PropertyWizard.Tests
{
    public class FormulaLanguageTests
    {
        /// <summary>
        /// Parses and evaluates in one step: syntax errors throw from the Formula constructor and
        /// type errors from evaluation, both surfacing from Eval.
        /// </summary>
        static Value Eval(string text) => new Formula(text).EvaluateForElement(new InternalElement());

        [Fact]
        public void Numbers()
        {
            // Integer arithmetic stays int, and 2 + 3 * 4 = 14 by precedence. Division gives a
            // double, so 5 / 2 = 2.5.
            Assert.Equal(14, Eval("2 + 3 * 4").AsObject());
            Assert.Equal(2.5, Eval("5 / 2").AsObject());
            Assert.Equal(1.5, Eval("3.0 / 2").AsObject());
            // ^ is right-associative: 3 ^ 2 = 9 first, then 2 ^ 9 = 512. Unary minus binds tighter
            // than ^, so -2 ^ 2 = (-2)² = 4.
            Assert.Equal(512.0, Eval("2 ^ 3 ^ 2").AsObject());
            Assert.Equal(4.0, Eval("-2 ^ 2").AsObject());
            Assert.Equal(-5, Eval("-(2 + 3)").AsObject());
        }

        [Fact]
        public void Units()
        {
            // 50 cm is converted to 0.5 m before adding; the precision of 9 places allows for
            // floating error.
            Assert.Equal(2.5, Eval("2 m + 50 cm").AsLengthInMeters(), 9);
            // Current times voltage gives power, 10 × 230 = 2300 W. VA and W add as one quantity:
            // 2000 + 500 = 2500 W, and 1000 - 100 = 900 W.
            Assert.Equal(2300.0, Eval("10 A * 230 V").AsPowerInWatts(), 9);
            Assert.Equal(2500.0, Eval("2 kW + 500 VA").AsPowerInWatts(), 9);
            Assert.Equal(900.0, Eval("1 kVA - 100 W").AsPowerInWatts(), 9);
            // Dividing like units gives a plain number, 2000 / 500 = 4, which compares with 4 and
            // can go into sqrt, giving 2.
            Assert.Equal(true, Eval("2 kW / 500 W == 4").AsObject());
            Assert.Equal(2.0, Eval("sqrt(2 kW / 500 W)").AsObject());
            // Power over voltage gives current: 2300 / 230 = 10 A.
            Assert.Equal(10.0, Eval("2300 W / 230 V").AsElectricCurrentInAmperes(), 9);
            Assert.Equal(100.0, Eval("100 sqft").AsAreaInSquareFeet(), 9);
            Assert.True(Eval("-(5 m)").IsLength());
            // A length and a mass have no common unit, so adding them throws.
            Assert.ThrowsAny<Exception>(() => Eval("1 m + 1 kg"));
        }

        [Fact]
        public void Strings()
        {
            // A doubled quote inside a string literal stands for one quote character.
            Assert.Equal("a\"b", Eval("\"a\"\"b\"").ToString());
            Assert.Equal("abc", Eval("strcat(\"a\", \"b\", \"c\")").ToString());
            // substr is zero-based and clips a length that runs past the end, and a start past the
            // end gives "". leftstr and rightstr clip the same way, and instr is zero-based, so
            // "b" is found at 1.
            Assert.Equal("bc", Eval("substr(\"abc\", 1, 10)").ToString());
            Assert.Equal("", Eval("substr(\"abc\", 5)").ToString());
            Assert.Equal("ab", Eval("leftstr(\"abc\", 2)").ToString());
            Assert.Equal("abc", Eval("rightstr(\"abc\", 9)").ToString());
            Assert.Equal(1, Eval("instr(\"abc\", \"b\")").AsObject());
            Assert.Equal(3, Eval("strlen(\"abc\")").AsObject());
            Assert.Equal("ABC", Eval("ucase(\"abc\")").ToString());
            // init capitalises the first letter of each word of the lowercased text.
            Assert.Equal("Fire Door", Eval("init(lcase(\"FIRE DOOR\"))").ToString());
            // format uses .NET composite formatting, so {0:00} with 7 gives "07". With no argument
            // to format, it throws ArgumentException.
            Assert.Equal("W-07", Eval("format(\"W-{0:00}\", 7)").ToString());
            // + with a string and a number concatenates.
            Assert.Equal("L2", Eval("\"L\" + 2").ToString());
            Assert.Throws<ArgumentException>(() => Eval("format(\"x\")"));
        }

        [Fact]
        public void Logic()
        {
            // Only the chosen branch is evaluated, so the invalid 1 / "x" in the other branch
            // raises nothing.
            Assert.Equal("yes", Eval("if(2 > 1, \"yes\", 1 / \"x\")").ToString());
            Assert.Equal(true, Eval("1 < 2 and not(2 <= 1)").AsObject());
            Assert.Equal(true, Eval("false or 3 >= 3").AsObject());
            Assert.Equal(false, Eval("and(true, true, false)").AsObject());
            Assert.Equal(true, Eval("or(false, true)").AsObject());
            Assert.Equal(true, Eval("3 == 3.0").AsObject());
            Assert.Equal(true, Eval("\"a\" != \"b\"").AsObject());
            // == binds looser than <, so 1 < 2 is evaluated first and then compared with true.
            Assert.Equal(true, Eval("1 < 2 == true").AsObject());
        }

        [Fact]
        public void Functions()
        {
            // 2.5 rounds up to 3, not to the even 2. The second argument of round gives the number
            // of decimal places.
            Assert.Equal(3.0, Eval("round(2.5)").AsObject());
            Assert.Equal(3.14, Eval("round(3.14159, 2)").AsObject());
            Assert.Equal(3.0, Eval("roundup(2.1)").AsObject());
            Assert.Equal(2.0, Eval("rounddown(2.9)").AsObject());
            Assert.Equal(3.0, Eval("sqrt(9)").AsObject());
            // log is base 10, so log(100) = 2, and exp here is its inverse: exp(2) = 100.
            Assert.Equal(2.0, Eval("log(100)").AsObject());
            Assert.Equal(100.0, Eval("exp(2)").AsObject());
            Assert.Equal(4.0, Eval("abs(-4)").AsObject());
            // Trig functions use radians, and pi is a built-in constant.
            Assert.Equal(1.0, Eval("sin(pi / 2)").AsDouble(), 12);
            Assert.Equal(Math.PI / 4, Eval("atan2(1, 1)").AsDouble(), 12);
            Assert.Equal(Math.PI / 2, Eval("asin(1)").AsDouble(), 12);
        }

        [Fact]
        public void TryFallsBackOnError()
        {
            // try returns its second argument when the first throws, and the first argument
            // otherwise.
            Assert.Equal(0, Eval("try(1 m + 1 kg, 0)").AsObject());
            Assert.Equal(2, Eval("try(2, 0)").AsObject());
        }

        [Fact]
        public void DottedIdsAndUnknownIds()
        {
            // The dotted id resolves through the element to a mass of 1.5 kilopounds, while an
            // unknown id gives null instead of throwing.
            Assert.Equal(Mass.FromKilopounds(1.5), Eval("west.weight").AsObject());
            Assert.Null(Eval("east.weight"));
        }

        [Fact]
        public void SyntaxErrorReachesCaller()
        {
            var e = Assert.ThrowsAny<Exception>(() => new Formula("1 +\n2 +\n  * 3"));
            Assert.Contains("line 3, position 3", e.Message);
            // An unknown character such as # is rejected while parsing.
            Assert.ThrowsAny<Exception>(() => new Formula("1 # 2"));
        }

        [Fact]
        public void DependentIds()
        {
            // Ids come back in order of appearance and in written form, keeping brackets and
            // dotted prefixes. Function names and string literals are not ids.
            var ids = new Formula("ProjectInfo.Author + [Width] * if(Type.Name == \"x\", 1, 2)").GetDependentIds();
            Assert.Equal(new[] { "ProjectInfo.Author", "[Width]", "Type.Name" }, ids);
        }
    }
}
