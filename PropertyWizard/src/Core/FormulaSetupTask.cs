/*
 * Sets up evaluation of one formula by registering a single transaction task over all given
 * elements. It then queues a minor evaluation task for each element whose category and typeness
 * match the formula. Each of those tasks is handed the shared transaction task.
 */
using System.Collections.Generic;
using System.Linq;
using IPropertyWizard;

namespace PropertyWizard.Core
{
  internal class FormulaSetupTask : ITask
  {
    readonly PWFormula _formula;
    readonly IEnumerable<IPWElement> _pwElements;
    readonly PWTaskManager _taskManager;
    private PWDocument _document;

    internal FormulaSetupTask(PWFormula formula, IEnumerable<IPWElement> pwElements, PWTaskManager taskManager, PWDocument document)
    {
      _formula = formula;
      _pwElements = pwElements;
      _taskManager = taskManager;
      _document = document;
    }

    public void Execute()
    {
      // The transaction task gets its own list copy of the elements.
      var transactionTask = new TransactionTask(_document, _formula, _pwElements.ToList());
      _taskManager.AddTransactionTask(transactionTask);
      var parserFormula = _formula.GetSetParserFormula();
      foreach (IPWElement element in _pwElements)
      {
        // Global parameters are never evaluated here, whatever their category.
        if (element is IRvtGlobalParameter) continue;

        if (element.GetCategoryName() == _formula.CategoryText && _formula.TypenessMatches(element))
          _taskManager.AddMinorTask(new ElementFormulaEvaluationTask(element, _formula.TargetPropertyClean, parserFormula, transactionTask));
      }
    }
  }
}
