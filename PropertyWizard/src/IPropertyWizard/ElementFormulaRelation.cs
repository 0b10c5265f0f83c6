using System;

namespace IPropertyWizard
{
    /// <summary>
    /// One link: the formula with this Guid, evaluated on the target element, read the source
    /// element. Elements are named by their UniqueId.
    /// </summary>
    public class ElementFormulaRelation
    {
        public string _sourceElementUniqueId;
        public Guid _formulaGuid;
        public string _targetElementUniqueId;

        public ElementFormulaRelation(string sourceElementUniqueId, Guid formulaGuid, string targetElementUniqueId)
        {
            _sourceElementUniqueId = sourceElementUniqueId;
            _formulaGuid = formulaGuid;
            _targetElementUniqueId = targetElementUniqueId;
        }
    }
}
