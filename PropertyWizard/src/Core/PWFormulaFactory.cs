using IPropertyWizard;

namespace PropertyWizard.Core
{
    internal class PWFormulaFactory : IFormulaFactory
    {
        /// <summary>
        /// Categories stays null until assigned, so set it before CategoriesText.
        /// </summary>
        public IFormula CreateFormula()
        {
            return new PWFormula();
        }
    }
}
