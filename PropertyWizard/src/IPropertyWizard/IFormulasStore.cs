using System.Collections.Generic;

namespace IPropertyWizard
{
    /// <summary>
    /// The formulas kept in one model.
    /// </summary>
    public interface IFormulasStore
    {
        void AddFormula(IFormula f);
        void UpdateFormula(IFormula f);
        void DeleteFormula(IFormula f);
        ICollection<IFormula> GetFormulas();
    }
}
