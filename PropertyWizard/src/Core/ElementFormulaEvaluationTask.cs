/*
 * Wraps one check as a deferred ITask: it stores an element, a cleaned target property name, a
 * parsed formula and a shared TransactionTask. When Execute runs, it asks the element to check
 * that property against the formula and adds the result to the transaction task.
 */
using IPropertyWizard;
using Parser;

namespace PropertyWizard.Core
{
    class ElementFormulaEvaluationTask : ITask
    {
        private readonly IPWElement _pwEle;
        private readonly string _targetPropertyClean;
        private readonly Formula _parserFormula;
        private readonly TransactionTask _transactionTask;

        public ElementFormulaEvaluationTask(IPWElement pwEle, string targetPropertyClean, Formula formula, TransactionTask transactionTask)
        {
            this._pwEle = pwEle;
            this._targetPropertyClean = targetPropertyClean;
            this._parserFormula = formula;
            this._transactionTask = transactionTask;
        }

        /// <summary>
        /// Can run any time after construction; the transaction task collects the results of every
        /// task that shares it.
        /// </summary>
        public void Execute()
        {
            IResult result = _pwEle.CheckParameterByFormula(_targetPropertyClean, _parserFormula);
            _transactionTask.AddResult(result);
        }
    }
}
