using Antlr4.Runtime.Misc;
using IErrorNode = Antlr4.Runtime.Tree.IErrorNode;
using ITerminalNode = Antlr4.Runtime.Tree.ITerminalNode;
using IToken = Antlr4.Runtime.IToken;
using ParserRuleContext = Antlr4.Runtime.ParserRuleContext;

namespace Parser.Grammars
{
	/** <summary>
	 *  This class provides an empty implementation of <see cref="IFormulaParserListener"/>,
	 *  which can be extended to create a listener which only needs to handle a subset
	 *  of the available methods.
	 *  </summary>
	 */
	[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
	[System.CLSCompliant(false)]
	public class FormulaParserBaseListener : IFormulaParserListener
	{
		/** <summary>Enter a parse tree produced by the <c>IntegerAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterIntegerAtom([NotNull] FormulaParser.IntegerAtomContext context) { }
		/** <summary>Exit a parse tree produced by the <c>IntegerAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitIntegerAtom([NotNull] FormulaParser.IntegerAtomContext context) { }
		/** <summary>Enter a parse tree produced by the <c>UnitAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterUnitAtom([NotNull] FormulaParser.UnitAtomContext context) { }
		/** <summary>Exit a parse tree produced by the <c>UnitAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitUnitAtom([NotNull] FormulaParser.UnitAtomContext context) { }
		/** <summary>Enter a parse tree produced by the <c>FloatAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterFloatAtom([NotNull] FormulaParser.FloatAtomContext context) { }
		/** <summary>Exit a parse tree produced by the <c>FloatAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitFloatAtom([NotNull] FormulaParser.FloatAtomContext context) { }
		/** <summary>Enter a parse tree produced by the <c>StringAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterStringAtom([NotNull] FormulaParser.StringAtomContext context) { }
		/** <summary>Exit a parse tree produced by the <c>StringAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitStringAtom([NotNull] FormulaParser.StringAtomContext context) { }
		/** <summary>Enter a parse tree produced by the <c>BooleanAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterBooleanAtom([NotNull] FormulaParser.BooleanAtomContext context) { }
		/** <summary>Exit a parse tree produced by the <c>BooleanAtom</c>
		 *  labeled alternative in <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitBooleanAtom([NotNull] FormulaParser.BooleanAtomContext context) { }
		/** <summary>Enter a parse tree produced by the <c>AndExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterAndExpr([NotNull] FormulaParser.AndExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>AndExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitAndExpr([NotNull] FormulaParser.AndExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>LeftstrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterLeftstrExpr([NotNull] FormulaParser.LeftstrExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>LeftstrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitLeftstrExpr([NotNull] FormulaParser.LeftstrExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>SubstrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterSubstrExpr([NotNull] FormulaParser.SubstrExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>SubstrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitSubstrExpr([NotNull] FormulaParser.SubstrExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>IdExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterIdExpr([NotNull] FormulaParser.IdExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>IdExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitIdExpr([NotNull] FormulaParser.IdExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>TryExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterTryExpr([NotNull] FormulaParser.TryExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>TryExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitTryExpr([NotNull] FormulaParser.TryExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>PiExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterPiExpr([NotNull] FormulaParser.PiExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>PiExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitPiExpr([NotNull] FormulaParser.PiExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>IfExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterIfExpr([NotNull] FormulaParser.IfExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>IfExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitIfExpr([NotNull] FormulaParser.IfExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>UnaryMinusExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterUnaryMinusExpr([NotNull] FormulaParser.UnaryMinusExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>UnaryMinusExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitUnaryMinusExpr([NotNull] FormulaParser.UnaryMinusExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>StrlenExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterStrlenExpr([NotNull] FormulaParser.StrlenExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>StrlenExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitStrlenExpr([NotNull] FormulaParser.StrlenExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>StrCaseExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterStrCaseExpr([NotNull] FormulaParser.StrCaseExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>StrCaseExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitStrCaseExpr([NotNull] FormulaParser.StrCaseExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>BinaryRoundExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterBinaryRoundExpr([NotNull] FormulaParser.BinaryRoundExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>BinaryRoundExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitBinaryRoundExpr([NotNull] FormulaParser.BinaryRoundExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>EqualityExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterEqualityExpr([NotNull] FormulaParser.EqualityExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>EqualityExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitEqualityExpr([NotNull] FormulaParser.EqualityExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>NotExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterNotExpr([NotNull] FormulaParser.NotExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>NotExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitNotExpr([NotNull] FormulaParser.NotExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>Atan2Expr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterAtan2Expr([NotNull] FormulaParser.Atan2ExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>Atan2Expr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitAtan2Expr([NotNull] FormulaParser.Atan2ExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>MulDiv</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterMulDiv([NotNull] FormulaParser.MulDivContext context) { }
		/** <summary>Exit a parse tree produced by the <c>MulDiv</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitMulDiv([NotNull] FormulaParser.MulDivContext context) { }
		/** <summary>Enter a parse tree produced by the <c>AtomExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterAtomExpr([NotNull] FormulaParser.AtomExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>AtomExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitAtomExpr([NotNull] FormulaParser.AtomExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>Parens</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterParens([NotNull] FormulaParser.ParensContext context) { }
		/** <summary>Exit a parse tree produced by the <c>Parens</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitParens([NotNull] FormulaParser.ParensContext context) { }
		/** <summary>Enter a parse tree produced by the <c>TrigExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterTrigExpr([NotNull] FormulaParser.TrigExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>TrigExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitTrigExpr([NotNull] FormulaParser.TrigExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>AndOrFnExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterAndOrFnExpr([NotNull] FormulaParser.AndOrFnExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>AndOrFnExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitAndOrFnExpr([NotNull] FormulaParser.AndOrFnExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>OrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterOrExpr([NotNull] FormulaParser.OrExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>OrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitOrExpr([NotNull] FormulaParser.OrExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>FormatExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterFormatExpr([NotNull] FormulaParser.FormatExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>FormatExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitFormatExpr([NotNull] FormulaParser.FormatExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>PowExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterPowExpr([NotNull] FormulaParser.PowExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>PowExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitPowExpr([NotNull] FormulaParser.PowExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>InstrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterInstrExpr([NotNull] FormulaParser.InstrExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>InstrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitInstrExpr([NotNull] FormulaParser.InstrExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>ExprIdExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterExprIdExpr([NotNull] FormulaParser.ExprIdExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>ExprIdExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitExprIdExpr([NotNull] FormulaParser.ExprIdExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>RelationalExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterRelationalExpr([NotNull] FormulaParser.RelationalExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>RelationalExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitRelationalExpr([NotNull] FormulaParser.RelationalExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>AddSub</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterAddSub([NotNull] FormulaParser.AddSubContext context) { }
		/** <summary>Exit a parse tree produced by the <c>AddSub</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitAddSub([NotNull] FormulaParser.AddSubContext context) { }
		/** <summary>Enter a parse tree produced by the <c>RightstrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterRightstrExpr([NotNull] FormulaParser.RightstrExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>RightstrExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitRightstrExpr([NotNull] FormulaParser.RightstrExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>StrcatExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterStrcatExpr([NotNull] FormulaParser.StrcatExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>StrcatExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitStrcatExpr([NotNull] FormulaParser.StrcatExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>UnaryFnExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterUnaryFnExpr([NotNull] FormulaParser.UnaryFnExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>UnaryFnExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitUnaryFnExpr([NotNull] FormulaParser.UnaryFnExprContext context) { }
		/** <summary>Enter a parse tree produced by the <c>InvTrigExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterInvTrigExpr([NotNull] FormulaParser.InvTrigExprContext context) { }
		/** <summary>Exit a parse tree produced by the <c>InvTrigExpr</c>
		 *  labeled alternative in <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitInvTrigExpr([NotNull] FormulaParser.InvTrigExprContext context) { }
		/** <summary>Enter a parse tree produced by <see cref="FormulaParser.formula"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterFormula([NotNull] FormulaParser.FormulaContext context) { }
		/** <summary>Exit a parse tree produced by <see cref="FormulaParser.formula"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitFormula([NotNull] FormulaParser.FormulaContext context) { }
		/** <summary>Enter a parse tree produced by <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterExpr([NotNull] FormulaParser.ExprContext context) { }
		/** <summary>Exit a parse tree produced by <see cref="FormulaParser.expr"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitExpr([NotNull] FormulaParser.ExprContext context) { }
		/** <summary>Enter a parse tree produced by <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void EnterAtom([NotNull] FormulaParser.AtomContext context) { }
		/** <summary>Exit a parse tree produced by <see cref="FormulaParser.atom"/>.</summary>
		 *  <param name="context">The parse tree.</param>
		 */
		public virtual void ExitAtom([NotNull] FormulaParser.AtomContext context) { }

		/// <summary>
		/// The default implementation does nothing.
		/// </summary>
		/// <inheritdoc/>
		public virtual void EnterEveryRule([NotNull] ParserRuleContext context) { }
		/// <summary>
		/// The default implementation does nothing.
		/// </summary>
		/// <inheritdoc/>
		public virtual void ExitEveryRule([NotNull] ParserRuleContext context) { }
		/// <summary>
		/// The default implementation does nothing.
		/// </summary>
		/// <inheritdoc/>
		public virtual void VisitTerminal([NotNull] ITerminalNode node) { }
		/// <summary>
		/// The default implementation does nothing.
		/// </summary>
		/// <inheritdoc/>
		public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
	}
}
