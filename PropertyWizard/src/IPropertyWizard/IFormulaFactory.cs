/*
 * Creates empty formulas; AddBadFormula then fills in Id, category, target and text.
 */
namespace IPropertyWizard
{
    public interface IFormulaFactory
    {
        IFormula CreateFormula();
    }
}
