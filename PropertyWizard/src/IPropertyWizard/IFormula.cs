/*
 * One user formula: identity, sort order, last-edit record, the category it applies to, the
 * property it writes and its text. ApplyToElements runs it over wrapped elements and can hand
 * results to checkResult to get the user's PWResultResponse. Because ignoreAllErrors is passed by
 * ref, a change made inside reaches the caller and can be passed on to later formulas.
 */
using System;
using System.Collections.Generic;

namespace IPropertyWizard
{
    public interface IFormula
    {
        Guid Id { get; set; }
        string Name { get; set; }
        int SortOrder { get; set; }
        string LastEditedUser { get; set; }
        string LastEditedDate { get; set; }
        string CategoryText { get; set; }
        string TargetProperty { get; set; }
        string FormulaText { get; set; }
        string Title { get; }
        string ParseResult { get; }
        bool IsValidFormula { get; }
        bool TargetsTypeProperty { get; }
        string CheckParseFormulaText();
        bool InvolvesProjectInfo();
        void RecordLastEdit();
        IEnumerable<IResult> ApplyToElements(IEnumerable<IPWElement> pwElements,
            Func<IFormula, IResult, PWResultResponse> checkResult, ref bool ignoreAllErrors);
    }
}
