/*
 * A model element wrapped for formula evaluation, with its ids, a type flag and the source
 * elements it reads. CheckParameterByFormula produces an IResult, and SetParameterByValue takes
 * one as input.
 */
using System.Collections.Generic;

namespace IPropertyWizard
{
    public interface IPWElement
    {
        string ElementUniqueId { get; }
        IRvtElementId RvtElementId { get; }
        bool IsElementType { get; }
        IList<IRvtElement> SourceElements { get; }
        IResult CheckParameterByFormula(string parameter, Parser.Formula parserFormula);
        IResult SetParameterByValue(IResult result);
        string GetCategoryName();
    }
}
