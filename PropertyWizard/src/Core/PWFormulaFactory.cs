using IPropertyWizard;

namespace PropertyWizard.Core
{
    internal class PWFormulaFactory : IFormulaFactory
    {
        /// <summary>
        /// Categories stays null until assigned, so set it before CategoryText2.
        /// </summary>
        public IFormula CreateFormula()
        {
            return new PWFormula();
        }
    }
}
