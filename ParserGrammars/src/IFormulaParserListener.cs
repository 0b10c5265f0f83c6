namespace Parser.Grammars {
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DecimalAlias = System.Decimal;
using IToken = Antlr4.Runtime.IToken;


/// <summary>
/// This interface defines a complete listener for a parse tree produced by
/// <see cref="FormulaParser"/>.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
[System.CLSCompliant(false)]
public interface IFormulaParserListener : IParseTreeListener {
	/// <summary>
	/// Enter a parse tree produced by the {@code integerAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterIntegerAtom([NotNull] FormulaParser.IntegerAtomContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code integerAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitIntegerAtom([NotNull] FormulaParser.IntegerAtomContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code unitAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterUnitAtom([NotNull] FormulaParser.UnitAtomContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code unitAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitUnitAtom([NotNull] FormulaParser.UnitAtomContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code floatAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterFloatAtom([NotNull] FormulaParser.FloatAtomContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code floatAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitFloatAtom([NotNull] FormulaParser.FloatAtomContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code stringAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterStringAtom([NotNull] FormulaParser.StringAtomContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code stringAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitStringAtom([NotNull] FormulaParser.StringAtomContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code booleanAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterBooleanAtom([NotNull] FormulaParser.BooleanAtomContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code booleanAtom}
	/// labeled alternative in {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitBooleanAtom([NotNull] FormulaParser.BooleanAtomContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code andExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterAndExpr([NotNull] FormulaParser.AndExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code andExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitAndExpr([NotNull] FormulaParser.AndExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code leftstrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterLeftstrExpr([NotNull] FormulaParser.LeftstrExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code leftstrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitLeftstrExpr([NotNull] FormulaParser.LeftstrExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code substrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterSubstrExpr([NotNull] FormulaParser.SubstrExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code substrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitSubstrExpr([NotNull] FormulaParser.SubstrExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code idExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterIdExpr([NotNull] FormulaParser.IdExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code idExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitIdExpr([NotNull] FormulaParser.IdExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code tryExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterTryExpr([NotNull] FormulaParser.TryExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code tryExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitTryExpr([NotNull] FormulaParser.TryExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code piExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterPiExpr([NotNull] FormulaParser.PiExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code piExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitPiExpr([NotNull] FormulaParser.PiExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code ifExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterIfExpr([NotNull] FormulaParser.IfExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code ifExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitIfExpr([NotNull] FormulaParser.IfExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code unaryMinusExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterUnaryMinusExpr([NotNull] FormulaParser.UnaryMinusExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code unaryMinusExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitUnaryMinusExpr([NotNull] FormulaParser.UnaryMinusExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code strlenExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterStrlenExpr([NotNull] FormulaParser.StrlenExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code strlenExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitStrlenExpr([NotNull] FormulaParser.StrlenExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code strCaseExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterStrCaseExpr([NotNull] FormulaParser.StrCaseExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code strCaseExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitStrCaseExpr([NotNull] FormulaParser.StrCaseExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code binaryRoundExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterBinaryRoundExpr([NotNull] FormulaParser.BinaryRoundExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code binaryRoundExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitBinaryRoundExpr([NotNull] FormulaParser.BinaryRoundExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code equalityExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterEqualityExpr([NotNull] FormulaParser.EqualityExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code equalityExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitEqualityExpr([NotNull] FormulaParser.EqualityExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code notExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterNotExpr([NotNull] FormulaParser.NotExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code notExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitNotExpr([NotNull] FormulaParser.NotExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code atan2Expr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterAtan2Expr([NotNull] FormulaParser.Atan2ExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code atan2Expr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitAtan2Expr([NotNull] FormulaParser.Atan2ExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code mulDiv}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterMulDiv([NotNull] FormulaParser.MulDivContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code mulDiv}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitMulDiv([NotNull] FormulaParser.MulDivContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code atomExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterAtomExpr([NotNull] FormulaParser.AtomExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code atomExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitAtomExpr([NotNull] FormulaParser.AtomExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code parens}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterParens([NotNull] FormulaParser.ParensContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code parens}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitParens([NotNull] FormulaParser.ParensContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code trigExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterTrigExpr([NotNull] FormulaParser.TrigExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code trigExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitTrigExpr([NotNull] FormulaParser.TrigExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code andOrFnExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterAndOrFnExpr([NotNull] FormulaParser.AndOrFnExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code andOrFnExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitAndOrFnExpr([NotNull] FormulaParser.AndOrFnExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code orExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterOrExpr([NotNull] FormulaParser.OrExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code orExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitOrExpr([NotNull] FormulaParser.OrExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code formatExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterFormatExpr([NotNull] FormulaParser.FormatExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code formatExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitFormatExpr([NotNull] FormulaParser.FormatExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code powExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterPowExpr([NotNull] FormulaParser.PowExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code powExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitPowExpr([NotNull] FormulaParser.PowExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code instrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterInstrExpr([NotNull] FormulaParser.InstrExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code instrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitInstrExpr([NotNull] FormulaParser.InstrExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code exprIdExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterExprIdExpr([NotNull] FormulaParser.ExprIdExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code exprIdExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitExprIdExpr([NotNull] FormulaParser.ExprIdExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code relationalExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterRelationalExpr([NotNull] FormulaParser.RelationalExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code relationalExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitRelationalExpr([NotNull] FormulaParser.RelationalExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code addSub}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterAddSub([NotNull] FormulaParser.AddSubContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code addSub}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitAddSub([NotNull] FormulaParser.AddSubContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code rightstrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterRightstrExpr([NotNull] FormulaParser.RightstrExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code rightstrExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitRightstrExpr([NotNull] FormulaParser.RightstrExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code strcatExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterStrcatExpr([NotNull] FormulaParser.StrcatExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code strcatExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitStrcatExpr([NotNull] FormulaParser.StrcatExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code unaryFnExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterUnaryFnExpr([NotNull] FormulaParser.UnaryFnExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code unaryFnExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitUnaryFnExpr([NotNull] FormulaParser.UnaryFnExprContext context);

	/// <summary>
	/// Enter a parse tree produced by the {@code invTrigExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterInvTrigExpr([NotNull] FormulaParser.InvTrigExprContext context);
	/// <summary>
	/// Exit a parse tree produced by the {@code invTrigExpr}
	/// labeled alternative in {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitInvTrigExpr([NotNull] FormulaParser.InvTrigExprContext context);

	/// <summary>
	/// Enter a parse tree produced by {@link FormulaParser#formula}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterFormula([NotNull] FormulaParser.FormulaContext context);
	/// <summary>
	/// Exit a parse tree produced by {@link FormulaParser#formula}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitFormula([NotNull] FormulaParser.FormulaContext context);

	/// <summary>
	/// Enter a parse tree produced by {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterExpr([NotNull] FormulaParser.ExprContext context);
	/// <summary>
	/// Exit a parse tree produced by {@link FormulaParser#expr}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitExpr([NotNull] FormulaParser.ExprContext context);

	/// <summary>
	/// Enter a parse tree produced by {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void EnterAtom([NotNull] FormulaParser.AtomContext context);
	/// <summary>
	/// Exit a parse tree produced by {@link FormulaParser#atom}.
	/// <param name="context">The parse tree.</param>
	/// </summary>
	void ExitAtom([NotNull] FormulaParser.AtomContext context);
}
} // namespace Parser.Grammars
