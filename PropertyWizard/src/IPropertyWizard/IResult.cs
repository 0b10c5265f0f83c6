/*
 * Outcome of one formula on one element: message, status, element, property, computed value, and
 * whether the sheet number changed.
 */
using Parser.Grammars;

namespace IPropertyWizard
{
    public interface IResult
    {
        string Message { get; set; }
        PWUpdateResult Result { get; set; }
        IPWElement Element { get; set; }
        IProperty Property { get; set; }
        Value Value { get; set; }
        bool SheetNumberWasChanged { get; set; }
    }
}
