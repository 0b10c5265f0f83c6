using System.Collections.Generic;

namespace Parser.Grammars
{
    /// <summary>
    /// Collects the identifiers a formula reads, each dotted path joined with '.', e.g.
    /// "ProjectInfo.Author".
    /// </summary>
    class FormulaDependentsVisitor : FormulaParserBaseVisitor<object>
    {
        public List<string> Dependents { get; } = new List<string>();

        public override object VisitIdExpr(FormulaParser.IdExprContext ctx)
        {
            var parts = new List<string>();
            foreach (var t in ctx.ID())
            {
                parts.Add(t.GetText());
            }
            Dependents.Add(string.Join(".", parts));
            return null;
        }
    }
}
