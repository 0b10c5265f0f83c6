/*
 * Wraps one formula's write to the document as a task. Execute passes SetValuesAsynch the formula,
 * the affected elements and the same list object that AddResult appends to, so results added
 * before Execute travel with it.
 */
using System.Collections.Generic;
using IPropertyWizard;

namespace PropertyWizard.Core
{
    internal class TransactionTask : ITask
    {
        private readonly PWDocument _document;
        private readonly IFormula _formula;
        private readonly List<IResult> _results = new List<IResult>();
        private readonly List<IPWElement> _affectedElements;

        public TransactionTask(PWDocument document, IFormula f, List<IPWElement> affectedElements)
        {
            this._document = document;
            this._formula = f;
            this._affectedElements = affectedElements;
        }

        public void Execute()
        {
            _document.SetValuesAsynch(_results, _formula, _affectedElements);
        }

        internal void AddResult(IResult result)
        {
            _results.Add(result);
        }
    }
}
