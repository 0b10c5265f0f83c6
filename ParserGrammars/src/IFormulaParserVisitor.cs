namespace Parser.Grammars {
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DecimalAlias = System.Decimal;
using IToken = Antlr4.Runtime.IToken;


/// <summary>
/// This interface defines a complete generic visitor for a parse tree produced
/// by <see cref="FormulaParser"/>.
/// </summary>
/// <typeparam name="Result">The return type of the visit operation.</typeparam>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
[System.CLSCompliant(false)]
public interface IFormulaParserVisitor<Result> : IParseTreeVisitor<Result> {
	/// <summary>
	/// Visit a parse tree produced by the {@code integerAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitIntegerAtom([NotNull] FormulaParser.IntegerAtomContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code unitAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitUnitAtom([NotNull] FormulaParser.UnitAtomContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code floatAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitFloatAtom([NotNull] FormulaParser.FloatAtomContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code stringAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitStringAtom([NotNull] FormulaParser.StringAtomContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code booleanAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitBooleanAtom([NotNull] FormulaParser.BooleanAtomContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code andExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAndExpr([NotNull] FormulaParser.AndExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code leftstrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitLeftstrExpr([NotNull] FormulaParser.LeftstrExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code substrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSubstrExpr([NotNull] FormulaParser.SubstrExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code idExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitIdExpr([NotNull] FormulaParser.IdExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code tryExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitTryExpr([NotNull] FormulaParser.TryExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code piExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitPiExpr([NotNull] FormulaParser.PiExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code ifExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitIfExpr([NotNull] FormulaParser.IfExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code unaryMinusExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitUnaryMinusExpr([NotNull] FormulaParser.UnaryMinusExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code strlenExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitStrlenExpr([NotNull] FormulaParser.StrlenExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code strCaseExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitStrCaseExpr([NotNull] FormulaParser.StrCaseExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code binaryRoundExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitBinaryRoundExpr([NotNull] FormulaParser.BinaryRoundExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code equalityExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitEqualityExpr([NotNull] FormulaParser.EqualityExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code notExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNotExpr([NotNull] FormulaParser.NotExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code atan2Expr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAtan2Expr([NotNull] FormulaParser.Atan2ExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code mulDiv}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMulDiv([NotNull] FormulaParser.MulDivContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code atomExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAtomExpr([NotNull] FormulaParser.AtomExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code parens}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitParens([NotNull] FormulaParser.ParensContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code trigExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitTrigExpr([NotNull] FormulaParser.TrigExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code andOrFnExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAndOrFnExpr([NotNull] FormulaParser.AndOrFnExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code orExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitOrExpr([NotNull] FormulaParser.OrExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code formatExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitFormatExpr([NotNull] FormulaParser.FormatExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code powExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitPowExpr([NotNull] FormulaParser.PowExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code instrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitInstrExpr([NotNull] FormulaParser.InstrExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code exprIdExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitExprIdExpr([NotNull] FormulaParser.ExprIdExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code relationalExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitRelationalExpr([NotNull] FormulaParser.RelationalExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code addSub}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAddSub([NotNull] FormulaParser.AddSubContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code rightstrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitRightstrExpr([NotNull] FormulaParser.RightstrExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code strcatExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitStrcatExpr([NotNull] FormulaParser.StrcatExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code unaryFnExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitUnaryFnExpr([NotNull] FormulaParser.UnaryFnExprContext context);

	/// <summary>
	/// Visit a parse tree produced by the {@code invTrigExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitInvTrigExpr([NotNull] FormulaParser.InvTrigExprContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="FormulaParser.formula"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitFormula([NotNull] FormulaParser.FormulaContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="FormulaParser.expr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitExpr([NotNull] FormulaParser.ExprContext context);

	/// <summary>
	/// Visit a parse tree produced by <see cref="FormulaParser.atom"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAtom([NotNull] FormulaParser.AtomContext context);
}
} // namespace Parser.Grammars
