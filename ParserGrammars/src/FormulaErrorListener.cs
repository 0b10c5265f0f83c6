using System;
using Antlr4.Runtime;

namespace Parser.Grammars
{
    /// <summary>
    /// Stops parsing at the first syntax error: the exception's message says where the error is and
    /// what the parser found.
    /// </summary>
    public class FormulaErrorListener : IAntlrErrorListener<IToken>
    {
        public void SyntaxError(IRecognizer recognizer, IToken offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
        {
            throw new Exception($"Syntax error at line {line}, position {charPositionInLine + 1}: {msg}", e);
        }
    }
}
