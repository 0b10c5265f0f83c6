/*
 * Parses a formula string once, at construction, into an ANTLR parse tree and keeps that tree for
 * repeated use. The text goes through lexer, token stream and parser, and parsing starts at the
 * grammar's root rule. Evaluation and dependency lookup each run a fresh visitor over the stored
 * tree. A throwing error strategy is also defined here, which stops parsing at the first error
 * instead of recovering.
 */
using Parser.Grammars;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using System;
using System.Collections.Generic;

namespace Parser
{
    public class Formula
    {
        private string _formulaText;
        private FormulaParser _parser;
        private IParseTree _parseTree;

        public FormulaErrorListener ErrorListener { get; set; }

        public Formula(string formulaText)
        {
            // Rejecting blank text here means a Formula object always holds a parsed tree.
            if (string.IsNullOrWhiteSpace(formulaText)) throw new ArgumentException("Argument cannot be null, empty or whitespace", nameof(formulaText));
            _formulaText = formulaText;
            _parser = PrepareParser(_formulaText);
            _parseTree = PrepareParseTree(_parser);
        }

        private FormulaParser PrepareParser(string formulaText)
        {
            var inputStream = new AntlrInputStream(formulaText);
            FormulaLexer lexer = new FormulaLexer(inputStream);
            CommonTokenStream tokenStream = new CommonTokenStream(lexer);
            FormulaParser parser = new FormulaParser(tokenStream);
            // The listener is created during construction, so any listener assigned afterwards
            // does not see the syntax errors from the parse that has already run.
            ErrorListener = new FormulaErrorListener();
            // Removing the default listeners sends syntax errors only to ErrorListener instead of
            // the console.
            parser.RemoveErrorListeners();
            parser.AddErrorListener(ErrorListener);

            return parser;
        }

        private IParseTree PrepareParseTree(FormulaParser parser)
        {
            return parser.formula(); // begin to parse at grammar root
        }

        public Value EvaluateForElement(IElement ele)
        {
            // A new visitor on each call keeps the element of one evaluation from leaking into the
            // next.
            var visitor = new FormulaVisitor();
            visitor.Element = ele;
            return visitor.Visit(_parseTree);
        }

        public IEnumerable<string> GetDependentIds()
        {
            var visitor = new FormulaDependentsVisitor();
            visitor.Visit(_parseTree);
            return visitor.Dependents;
        }
    }
}

namespace Parser.Grammars
{
    /// <summary>
    /// Each error or recovery request throws, so parsing stops at the first problem.
    /// </summary>
    class BailErrorStrategy : IAntlrErrorStrategy
    {
        public bool InErrorRecoveryMode(Antlr4.Runtime.Parser recognizer)
        {
            throw new NotSupportedException();
        }

        public void Recover(Antlr4.Runtime.Parser recognizer, RecognitionException e)
        {
            throw new Exception("Parser Exception", e);
        }

        public IToken RecoverInline(Antlr4.Runtime.Parser recognizer)
        {
            throw new Exception("Input Mismatch Exception");
        }

        public void ReportError(Antlr4.Runtime.Parser recognizer, RecognitionException e)
        {
            throw new Exception("Parser Error Report", e);
        }

        public void ReportMatch(Antlr4.Runtime.Parser recognizer)
        {
        }

        public void Reset(Antlr4.Runtime.Parser recognizer)
        {
        }

        public void Sync(Antlr4.Runtime.Parser recognizer)
        {
        }
    }
}
