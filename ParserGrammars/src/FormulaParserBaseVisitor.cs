namespace Parser.Grammars {
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DecimalAlias = System.Decimal;
using ParserRuleContext = Antlr4.Runtime.ParserRuleContext;

/// <summary>
/// This class provides an empty implementation of {@link FormulaParserVisitor},
/// which can be used as a base class for concrete visitors.
/// </summary>
/// <typeparam name="Result">The return type of the visit operation.</typeparam>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
[System.CLSCompliant(false)]
public class FormulaParserBaseVisitor<Result> : AbstractParseTreeVisitor<Result>, IFormulaParserVisitor<Result> {
	/// <summary>
	/// Visit a parse tree produced by the {@code integerAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitIntegerAtom([NotNull] FormulaParser.IntegerAtomContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code unitAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitUnitAtom([NotNull] FormulaParser.UnitAtomContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code floatAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitFloatAtom([NotNull] FormulaParser.FloatAtomContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code stringAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitStringAtom([NotNull] FormulaParser.StringAtomContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code booleanAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitBooleanAtom([NotNull] FormulaParser.BooleanAtomContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code andExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitAndExpr([NotNull] FormulaParser.AndExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code leftstrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitLeftstrExpr([NotNull] FormulaParser.LeftstrExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code substrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitSubstrExpr([NotNull] FormulaParser.SubstrExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code idExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitIdExpr([NotNull] FormulaParser.IdExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code tryExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitTryExpr([NotNull] FormulaParser.TryExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code piExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitPiExpr([NotNull] FormulaParser.PiExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code ifExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitIfExpr([NotNull] FormulaParser.IfExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code unaryMinusExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitUnaryMinusExpr([NotNull] FormulaParser.UnaryMinusExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code strlenExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitStrlenExpr([NotNull] FormulaParser.StrlenExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code strCaseExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitStrCaseExpr([NotNull] FormulaParser.StrCaseExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code binaryRoundExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitBinaryRoundExpr([NotNull] FormulaParser.BinaryRoundExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code equalityExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitEqualityExpr([NotNull] FormulaParser.EqualityExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code notExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitNotExpr([NotNull] FormulaParser.NotExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code atan2Expr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitAtan2Expr([NotNull] FormulaParser.Atan2ExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code mulDiv}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitMulDiv([NotNull] FormulaParser.MulDivContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code atomExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitAtomExpr([NotNull] FormulaParser.AtomExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code parens}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitParens([NotNull] FormulaParser.ParensContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code trigExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitTrigExpr([NotNull] FormulaParser.TrigExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code andOrFnExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitAndOrFnExpr([NotNull] FormulaParser.AndOrFnExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code orExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitOrExpr([NotNull] FormulaParser.OrExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code formatExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitFormatExpr([NotNull] FormulaParser.FormatExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code powExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitPowExpr([NotNull] FormulaParser.PowExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code instrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitInstrExpr([NotNull] FormulaParser.InstrExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code exprIdExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitExprIdExpr([NotNull] FormulaParser.ExprIdExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code relationalExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitRelationalExpr([NotNull] FormulaParser.RelationalExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code addSub}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitAddSub([NotNull] FormulaParser.AddSubContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code rightstrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitRightstrExpr([NotNull] FormulaParser.RightstrExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code strcatExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitStrcatExpr([NotNull] FormulaParser.StrcatExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code unaryFnExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitUnaryFnExpr([NotNull] FormulaParser.UnaryFnExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by the {@code invTrigExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitInvTrigExpr([NotNull] FormulaParser.InvTrigExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by <see cref="FormulaParser.formula"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitFormula([NotNull] FormulaParser.FormulaContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by <see cref="FormulaParser.expr"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitExpr([NotNull] FormulaParser.ExprContext context) { return VisitChildren(context); }

	/// <summary>
	/// Visit a parse tree produced by <see cref="FormulaParser.atom"/>.
	/// <para>
	/// The default implementation returns the result of calling
	/// <see cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitAtom([NotNull] FormulaParser.AtomContext context) { return VisitChildren(context); }
}
} // namespace Parser.Grammars
