/*
 * Carries the outcome of checking one element against a formula: its status, a message that
 * defaults to empty, and optionally the element, property and computed Value. It also flags
 * whether the sheet number changed.
 */
using IPropertyWizard;
using Parser.Grammars;

namespace PropertyWizard.Core
{
    internal class PWResult : IResult
    {
        public string Message { get; set; } = "";
        public PWUpdateResult Result { get; set; }
        public IPWElement Element { get; set; }
        public IProperty Property { get; set; }
        public Value Value { get; set; }

        public bool SheetNumberWasChanged { get; set; } = false;

        public PWResult()
        { }

        public PWResult(PWUpdateResult result)
        {
            Result = result;
        }

        public PWResult(PWUpdateResult result, string message)
        {
            Result = result;
            Message = message;
        }
    }
}
