/*
 * Represents one formula rule: a target property within a category, and formula text that is
 * parsed lazily into a parser Formula and cached. ApplyToElements keeps only elements of the
 * formula's category whose type-or-instance kind matches. It checks each through the element's
 * CheckParameterByFormula and asks the checkResult callback how to continue after an error.
 * Formulas round-trip through an XML Formula element. Reading one assigns a fresh Id and records
 * its parse outcome in ParseResult. Setting FormulaText discards the cached parse, so
 * GetSetParserFormula reparses the new text on next use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using IPropertyWizard;
using Parser;


namespace PropertyWizard.Core
{
    public class PWFormula : IFormula, IEquatable<IFormula>
    {
        /// <summary>
        /// Raw formula text; only the FormulaText setter assigns it, and that setter also clears
        /// the cached parse.
        /// </summary>
        private string _formulaText;
        /// <summary>
        /// Cached parse of _formulaText; null means not parsed yet or the text changed since the
        /// last parse.
        /// </summary>
        private Formula _parserFormula;

        public string CategoryText { get; set; }

        /// <summary>
        /// Comma-joined view of Categories; the setter clears the list in place and re-splits with
        /// trimming, so "Walls, Doors" becomes Walls and Doors, which means Categories must already
        /// be assigned before setting this.
        /// </summary>
        public string CategoriesText
        {
            get { return string.Join(",", Categories); }
            set
            {
                Categories.Clear();
                string[] categories = value.Split(',');
                foreach (string category in categories)
                {
                    Categories.Add(category.Trim());
                }
            }
        }

        public List<string> Categories { get; set; }

        public string TargetProperty { get; set; }

        internal string TargetPropertyClean
        { 
            get
            {
                // Skip(5) drops the five-character "Type." prefix, so "Type.Width" yields "Width";
                // instance targets pass through unchanged.
                if (TargetsTypeProperty) return string.Join("", TargetProperty.Skip(5));
                return TargetProperty;
            }
        }

        public string FormulaText
        {
            get { return _formulaText; }
            set
            {
                _formulaText = value;
                ResetFormulaText();
            }
        }

        public string Title
        {
            get
            {
                // Property names containing a space are bracketed, e.g. "Walls.[Fire Rating] = x"
                // versus "Walls.Width = x".
                if (TargetProperty.Contains(" ")) return CategoryText + ".[" + TargetProperty + "] = " + FormulaText;
                else return CategoryText + "." + TargetProperty + " = " + FormulaText;
            }
        }

        public Guid Id { get; set; }

        public int SortOrder { get; set; }

        public string LastEditedUser { get; set; }

        public string LastEditedDate { get; set; }

        public string Name { get; set; } = "";

        /// <summary>
        /// Drops the old parse, so the new text is parsed when GetSetParserFormula is next called
        /// and setting FormulaText does not throw.
        /// </summary>
        internal void ResetFormulaText()
        {
            _parserFormula = null;
        }

        /// <summary>
        /// Parses on first use and caches the result; if the Formula constructor throws, the
        /// exception propagates and the cache stays null, so the next call tries again.
        /// </summary>
        internal Formula GetSetParserFormula()
        {
            if (_parserFormula == null)
            {
                _parserFormula = new Formula(_formulaText);
            }

            return _parserFormula;
        }

        /// <summary>
        /// Records the parse outcome in ParseResult: empty on success, otherwise the exception
        /// message. IsValidFormula compares against empty, so it is false until this has run once,
        /// because ParseResult starts null.
        /// </summary>
        public string CheckParseFormulaText()
        {
            try
            {
                GetSetParserFormula();
                ParseResult = "";
                return "";
            }
            catch (Exception e)
            {
                ParseResult = e.Message;
                return e.Message;
            }
        }
        public string ParseResult { get; private set; }

        public bool IsValidFormula { get { return "" == ParseResult; } }

        public bool TargetsTypeProperty
        {
            get { return TargetProperty.StartsWith("Type."); }
        }

        /// <summary>
        /// Type-targeted formulas apply only to element types, and instance formulas only to
        /// instances.
        /// </summary>
        internal bool TypenessMatches(IPWElement pwEle)
        {
            return pwEle.IsElementType == TargetsTypeProperty;
        }

        /// <summary>
        /// Returns one result per checked element, in input order; globals, other categories and
        /// type/instance mismatches are passed over with no result. ignoreAllErrors is shared
        /// across calls: if true on entry nothing prompts, and an IGNORE_ALL answer sets it for the
        /// caller's later formulas.
        /// </summary>
        public IEnumerable<IResult> ApplyToElements(IEnumerable<IPWElement> pwElements, 
            Func<IFormula, IResult, PWResultResponse> checkResult, ref bool ignoreAllErrors )
        {
            List<IResult> results = new List<IResult>();
            Formula formula = GetSetParserFormula();

            bool skipRemaining = false;
            bool needsAsk = !ignoreAllErrors;

            foreach (IPWElement pwEle in pwElements)
            {
                // Once the callback answers SKIP_REMAINING, every later element, matching or not,
                // gets a SKIPPED result.
                if (skipRemaining)
                {
                    results.Add(new PWResult(PWUpdateResult.SKIPPED));
                    continue;
                }
                if ((pwEle is IRvtGlobalParameter) ||     //globals don't belong to a category
                    (CategoryText != pwEle.GetCategoryName()) || //the elements category doesn't match the formulas category
                    (!TypenessMatches(pwEle)))             //type parameter!=instance or vice versa
                    continue;

                IResult result = pwEle.CheckParameterByFormula(TargetPropertyClean, formula);
                results.Add(result);

                // Only these two statuses prompt; IGNORE_NEXT stops prompts for the rest of this
                // formula only, without touching ignoreAllErrors.
                if (PWUpdateResult.RESULT_ERROR == result.Result ||
                    PWUpdateResult.ERROR_READONLY == result.Result)
                {
                    if (needsAsk)
                    {
                        PWResultResponse response = checkResult(this,result);
                        if (PWResultResponse.SKIP_REMAINING == response)
                        {
                            skipRemaining = true;
                        }
                        if (PWResultResponse.IGNORE_NEXT == response)
                        {
                            needsAsk = false;
                        }
                        if (PWResultResponse.IGNORE_ALL == response)
                        {
                            needsAsk = false;
                            ignoreAllErrors = true;
                        }
                    }
                }
            }
            return results;
        }

        public bool InvolvesProjectInfo()
        {
            // Parses the formula if needed, so unparseable text throws here; any dependent id
            // beginning with ProjectInfo counts.
            List<string> param = new List<string>(GetSetParserFormula().GetDependentIds());
            foreach (string underlyingParam in param)
            {
                if (underlyingParam.StartsWith("ProjectInfo"))
                    return true;
            }
            return false;
        }

        public void RecordLastEdit()
        {
            // Stores local time with its UTC offset in round-trip "o" form under the invariant
            // culture, followed by _newDateTag.
            LastEditedDate = new DateTimeOffset(DateTime.Now).ToString("o", CultureInfo.InvariantCulture)+ _newDateTag;
            LastEditedUser = Environment.UserName;
        }

        public bool AffectsSheetNumber
        {
            get
            {
                // Both comparisons are exact, case-sensitive string matches.
                return ("Sheet Number" == TargetProperty) && ("Sheets" == CategoryText);
            }
        }

        public override string ToString()
        {
            return "Category: " + CategoryText + "   TargetProperty: " + TargetProperty + "   FormulaText: " + FormulaText + "   LastEditedUser: " + LastEditedUser + "   LastEditedDate: " + LastEditedDate;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            IFormula objAsFormula = obj as IFormula;
            if (objAsFormula == null) return false;
            else return Equals(objAsFormula);
        }
        /// <summary>
        /// Equal only when Id, TargetProperty, CategoryText and FormulaText all match ordinally;
        /// LastEdited fields, Name and SortOrder are ignored.
        /// </summary>
        public bool Equals(IFormula other)
        {
            if (other == null) return false;
            return (this.Id.Equals(other.Id)
                && (this.TargetProperty.Equals(other.TargetProperty)
                && (this.CategoryText.Equals(other.CategoryText)
                && (this.FormulaText.Equals(other.FormulaText)))));
        }

        internal static readonly string FORMULA_ELEMENT = "Formula";
        private static readonly string VERSION_ATTRIBUTE = "Version";
        private static readonly string ID_ATTRIBUTE = "Id";
        private static readonly string CATEGORY_ATTRIBUTE = "Category";
        private static readonly string TARGETPROPERTY_ATTRIBUTE = "TargetProperty";
        private static readonly string FORMULATEXT_ATTRIBUTE = "FormulaText";
        private const string _newDateTag = "(INV/UTC)";

        /// <summary>
        /// Writes Version 1 plus Id, Category, TargetProperty and FormulaText; Name, SortOrder,
        /// Categories and the edit stamps are not written.
        /// </summary>
        public XElement GetFormulaAsXElement()
        {
            XElement element = new XElement(FORMULA_ELEMENT, new XAttribute(VERSION_ATTRIBUTE, 1),
                    new XAttribute(ID_ATTRIBUTE, Id.ToString()),
                    new XAttribute(CATEGORY_ATTRIBUTE, CategoryText),
                    new XAttribute(TARGETPROPERTY_ATTRIBUTE, TargetProperty),
                    new XAttribute(FORMULATEXT_ATTRIBUTE, FormulaText));
            return element;
        }

        /// <summary>
        /// Returns null if Category, TargetProperty or FormulaText is missing or anything throws.
        /// The Id attribute is not read; each call assigns a new Guid, so a formula written and
        /// read back does not Equal the original. Text that fails to parse still yields a formula,
        /// with the message in ParseResult.
        /// </summary>
        public static PWFormula CreateFormula(XElement xEle)
        {
            try
            {
                XAttribute xAttrCategory = xEle.Attribute(CATEGORY_ATTRIBUTE);
                XAttribute xAttrTargetProperty = xEle.Attribute(TARGETPROPERTY_ATTRIBUTE);
                XAttribute xAttrFormulaText = xEle.Attribute(FORMULATEXT_ATTRIBUTE);
                if (xAttrCategory != null && xAttrTargetProperty != null && xAttrFormulaText != null)
                {
                    PWFormula formula = new PWFormula
                    {
                        Id = Guid.NewGuid(),
                        CategoryText = (string)xAttrCategory,
                        TargetProperty = (string)xAttrTargetProperty,
                        FormulaText = (string)xAttrFormulaText,
                    };
                    formula.CheckParseFormulaText();
                    return formula;
                }
                return null;
            }
            catch (Exception ) { return null; }
        }

    }
}
