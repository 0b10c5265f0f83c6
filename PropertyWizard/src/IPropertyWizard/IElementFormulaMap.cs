/*
 * Store of ElementFormulaRelation links. GetElementsToUpdate looks links up by source element
 * unique id, and UpdateMap takes one formula and target together with a set of source ids.
 * Relations can be added in bulk or deleted per formula.
 */
using System;
using System.Collections.Generic;

namespace IPropertyWizard
{
    public interface IElementFormulaMap
    {
        IEnumerable<ElementFormulaRelation> GetRelations();
        IEnumerable<string> UpdateMap(Guid formulaGuid, string targetElementUniqueId, IEnumerable<string> sourceElementUniqueId);
        IEnumerable<ElementFormulaRelation> GetElementsToUpdate(string sourceElementUniqueId);
        void DeleteRelationsForFormula(Guid formulaGuid);
        void AddRelations(IEnumerable<ElementFormulaRelation> relations);
    }
}
