/*
 * One open model as the core sees it: state flags, the login user, a hash code of the kind IApp's
 * save and close handlers take, the enabler, element lookup by id, unique id or category, and the
 * storage of formulas, the element-formula map and a document version. For worksharing,
 * BorrowElements returns a set of ids of the kind that IsElementBorrowedAndUpToDate takes to check
 * one id. WrapInTransaction takes an action along with the checkResult callback and results object
 * that action's signature expects.
 */
using System;
using System.Collections.Generic;
using Parser.Grammars;

namespace IPropertyWizard
{
    /// <summary>
    /// One open model.
    /// </summary>
    public interface IRvtDbDoc
    {
        bool IsFamilyDocument { get; }
        bool IsReadOnly { get; }
        bool IsWorkshared { get; }
        bool IsDetached { get; }
        bool IsModified { get; }
        string LoginUserId { get; }
        int DocHashCode { get; }
        IPWEnabler PWEnabler { get; }
        bool CategoryExists(string categoryName);
        IFormulasStore SetupFormulasStore(IFormulaFactory formulaFactory);
        IUnitFormatter SetupUnitFormatter();
        ICollection<string> GetCategoryNames();
        IRvtElement GetElement(IRvtElementId id);
        IRvtElement GetElement(string uniqueId);
        IEnumerable<IRvtElement> GetElementsByCategory(string categoryName, bool getTypeElements);
        ISet<IRvtElementId> BorrowElements(HashSet<IRvtElementId> eleSet);
        bool IsElementBorrowedAndUpToDate(IRvtElementId elementId, ISet<IRvtElementId> borrowedElementIds);
        bool WrapInTransaction(Action<Func<IFormula, IResult, PWResultResponse>, IResults> action,
            Func<IFormula, IResult, PWResultResponse> checkResult, IResults results, string actionName);
        IRvtDocumentDifference GetChangedElements();
        void SaveDocVersion();
        void SaveElementFormulaMap(IEnumerable<ElementFormulaRelation> relations);
        IEnumerable<ElementFormulaRelation> ReadElementFormulaMap();
    }
}
