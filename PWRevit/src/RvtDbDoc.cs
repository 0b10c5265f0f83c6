using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using IPropertyWizard;
using Parser;
using Parser.Grammars;
using MoreLinq;

namespace PWRevit
{
    /// <inheritdoc/>
    public class RvtDbDoc : IRvtDbDoc
    {
        /// <summary>
        /// The Revit document
        /// </summary>
        private readonly Document _document;
        private readonly ILogger _logger;
        private readonly DocVersionStore _docVersionStore;
        private readonly ElementFormulaRelationStore _elementFormulaRelationStore;

        /// <summary>
        /// Looks up category ids by name when the document's categories don't match.
        /// Created on first use.
        /// </summary>
        private CategoryFinder? _categoryFinder;

        /// <inheritdoc/>
        public RvtDbDoc(Document doc, ILogger logger)
        {
            _document = doc;
            _logger = logger;
            _docVersionStore = new DocVersionStore(doc);
            _elementFormulaRelationStore = new ElementFormulaRelationStore(doc);
            PWEnabler = new RvtPWEnabler(doc, logger);
        }

        /// <inheritdoc/>
        public bool IsFamilyDocument => _document.IsFamilyDocument;

        /// <inheritdoc/>
        public bool IsReadOnly => _document.IsReadOnly;

        /// <inheritdoc/>
        public bool IsWorkshared => _document.IsWorkshared;

        /// <inheritdoc/>
        public bool IsDetached => _document.IsDetached;

        /// <inheritdoc/>
        public string LoginUserId => _document.Application.LoginUserId;

        /// <inheritdoc/>
        public int DocHashCode => _document.GetHashCode();

        /// <inheritdoc/>
        internal Document DbDoc => _document;

        /// <inheritdoc/>
        public bool IsModified => _document.IsModified;

        /// <inheritdoc/>
        private bool IsModelInCloud => _document.IsModelInCloud;

        /// <inheritdoc/>
        public IPWEnabler PWEnabler { get; }

        /// <summary>
        /// Given the name of a Category, returns the corresponding Revit Category object
        /// </summary>
        /// <param name="categoryName"></param>
        /// A Category name to be searched
        /// <returns></returns>
        /// Revit Category with a name matching <code>categoryName</code>
        internal Category GetCategory(string categoryName)
        {
            var cats = _document.Settings.Categories;

            // An exact BuiltInCategory enum name such as "OST_Walls" wins over a display name, so
            // a category whose display name happens to parse as an enum name resolves to that enum
            // member.
            if (Enum.TryParse(categoryName, out BuiltInCategory builtInCat))
                return cats.get_Item(builtInCat);
            else if (cats.Contains(categoryName))
                return cats.get_Item(categoryName);
            else
                foreach (Category cat in cats)
                    if (cat.Name == categoryName)
                        return cat;

            // Reached only when no category in the document carries the name, e.g. a name given in
            // another language.
            if (_categoryFinder == null)
                _categoryFinder = new CategoryFinder();
            var catId = _categoryFinder.GetCategoryId(categoryName);
            // A result of -1 from the finder means no match; the id must also be a defined
            // BuiltInCategory before casting, or get_Item would be asked for a value outside the
            // enum.
            if (catId != - 1 && CategoryIsDefined(catId))
                return cats.get_Item((BuiltInCategory)(long)catId);

            // CategoryExists matches on this message prefix, so changing the text turns "not
            // found" into a thrown exception there.
            throw new Exception("RvtDbDoc.GetCategory: Category not found: " + categoryName);
        }

        /// <summary>
        /// Determine if the <code>int</code> value of a category id converts to an
        /// entry in the Revit <code>BuiltInCategory</code> enumeration.
        /// </summary>
        /// <param name="categoryId"></param>
        /// An <code>int</code> value of the Category Id
        /// <returns></returns>
        /// <code>true</code> if the value is defined as a valid
        /// <code>BuiltInCategory</code>, converted to the underlying type of the
        /// enumeration first. <code>false</code> otherwise.
        private bool CategoryIsDefined(int categoryId)
        {
            // The enum's underlying type is checked at run time so the int is widened to long
            // before IsDefined, which throws when the value's type differs from the underlying
            // type.
            if (Enum.GetUnderlyingType(typeof(BuiltInCategory)) == typeof(long))
                return Enum.IsDefined(typeof(BuiltInCategory), (long)categoryId);
            else
                return Enum.IsDefined(typeof(BuiltInCategory), categoryId);
        }

        /// <summary>
        /// Determines if the given category exists in the Document
        /// </summary>
        /// <param name="categoryName"></param>
        /// A Category name to be checked
        /// <returns></returns>
        /// <code>true</code> if the category was found, 
        /// <code>false</code> if it wasn't.
        /// It may result in an exception being thrown if the category
        /// is invalid.
        public bool CategoryExists(string categoryName)
        {
            try
            {
                return GetCategory(categoryName) != null;
            }
            catch (Exception e)
            {
                // Only the not-found message from GetCategory maps to false; any other failure is
                // rethrown.
                if (e.Message.StartsWith("RvtDbDoc.GetCategory: Category not found: "))
                    return false;
                else
                    throw;
            }
        }

        /// <summary>
        /// Given the name of a category, returns the Revit CategoryId object
        /// for the corresponding built-in category.
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        private ElementId? GetCategoryId(string categoryName)
        {
            // GetCategory throws rather than returning null when nothing matches, so this yields
            // null only if the category collection itself returns null.
            return GetCategory(categoryName)?.Id;
        }

        /// <summary>
        /// Set up a Formulas Store, since different types of documents treat
        /// Formulas differently.
        /// </summary>
        /// <param name="formulaFactory"></param>
        /// Factory to make specialized Property Formulas for this application.
        /// <returns></returns>
        /// An object that allows the application to manage Formulas and Results.
        public IFormulasStore SetupFormulasStore(IFormulaFactory formulaFactory)
        {
            return new FormulasStore(_document, formulaFactory);
        }

        /// <summary>
        /// Create a unit formatter for this document.
        /// </summary>
        /// <returns></returns>
        /// An object that can convert a double to a type-dependent unit-formatted string.
        public IUnitFormatter SetupUnitFormatter()
        {
            return new RvtUnitFormatter(_document.GetUnits());
        }

        /// <summary>
        /// Updates the unit formatter with the document's current units.
        /// </summary>
        /// <param name="formatter">Unit formatter to update</param>
        public void UpdateUnitFormatter(IUnitFormatter formatter)
        {
            (formatter as RvtUnitFormatter)?.SetUnits(DbDoc.GetUnits());
        }

        /// <summary>
        /// Get the names of all categories that target elements
        /// for the given document.
        /// </summary>
        /// <returns></returns>
        /// An enumerable list of strings, each a name of a category of Element that
        /// doesn't belong to another Element.
        public ICollection<string> GetCategoryNames()
        {
            List<string> retval = new List<string>();
            foreach (Category category in _document.Settings.Categories)
            {
                // Same filter as GetCategories; the two must stay in step so names and category
                // objects describe the same set. Model categories, non-tag annotations, views,
                // title blocks and assemblies pass, whatever their category type.
                if
                (
                    category.CategoryType == CategoryType.Model
                    || ((category.CategoryType == CategoryType.Annotation && !category.IsTagCategory)
                    || category.BuiltInCategory() == BuiltInCategory.OST_Views
                    || category.BuiltInCategory() == BuiltInCategory.OST_TitleBlocks
                    || category.BuiltInCategory() == BuiltInCategory.OST_Assemblies))
                {
                    retval.Add(category.Name);
                }
            }
            return retval;
        }

        /// <summary>
        /// Get a list of Categories for this application.
        /// </summary>
        /// <returns></returns>
        /// An enumerable list of <code>Category</code> objects, each corresponding to
        /// a Revit <code>Category</code> whose CategoryType is either "Model" or a "non-Tag Annotation" type,
        /// which excludes categories like "Sketch" or "Revision Cloud".
        public ICollection<ICategory> GetCategories()
        {
            List<ICategory> retval = new();
            foreach (Category category in _document.Settings.Categories)
            {
                // Keep in step with the filter in GetCategoryNames.
                if
                (
                    category.CategoryType == CategoryType.Model
                    || ((category.CategoryType == CategoryType.Annotation && !category.IsTagCategory)
                    || category.BuiltInCategory() == BuiltInCategory.OST_Views
                    || category.BuiltInCategory() == BuiltInCategory.OST_TitleBlocks
                    || category.BuiltInCategory() == BuiltInCategory.OST_Assemblies))
                {
                    retval.Add(new RvtCategory(category));
                }
            }

            return retval;
        }

        /// <summary>
        /// Get an Element with the given id.
        /// </summary>
        /// <param name="id"></param>
        /// Id of the Element
        /// <returns></returns>
        /// An Element with the required id, or null
        public IRvtElement? GetElement(IRvtElementId id)
        {
            var eleId = new ElementId(id.Id);
            var ele = _document.GetElement(eleId);
            return ele == null ? null : new RvtElement(ele);
        }

        public IRvtElement? GetElement(string uniqueId)
        {
            var ele = _document.GetElement(uniqueId);
            return ele == null ? null : new RvtElement(ele);
        }

        /// <summary>
        /// Returns all the the Elements in the Document in a given Category
        /// </summary>
        /// <param name="categoryName"></param>
        /// Target Category
        /// <param name="getTypeElements"></param>
        /// <code>true</code> if you want only Type Elements (Family Types, 
        /// MEP Types, etc.). <code>false</code> to get regular
        /// Elements in that category.
        /// <returns></returns>
        /// All the Elements of the selected type.
        public IEnumerable<IRvtElement> GetElementsByCategory(string categoryName, bool getTypeElements)
        {
            var coll = GetFilteredElementCollector(categoryName, getTypeElements);
            if (coll != null)
            {
                // Only the "Views" category is screened, to drop view templates.
                var checkViews = categoryName == "Views";
                return GetNonWorksharedTargetElements(coll, checkViews);
            }

            return new List<IRvtElement>();
        }

        private FilteredElementCollector? GetFilteredElementCollector(string categoryName, bool getTypeElements)
        {
            var catId = GetCategoryId(categoryName);

            // A null or invalid id yields no collector, and the caller returns an empty list.
            if (null != catId && ElementId.InvalidElementId != catId)
            {
                FilteredElementCollector retval = new FilteredElementCollector(_document).OfCategoryId(catId);

                if (getTypeElements)
                    retval = retval.WhereElementIsElementType();
                else
                    retval = retval.WhereElementIsNotElementType();

                return retval;
            }

            return null;
        }

        private static IEnumerable<IRvtElement> GetNonWorksharedTargetElements(FilteredElementCollector coll, bool checkViews)
        {
            IEnumerable<Element> elements;

            if (checkViews)
                elements = GetNonVTElements(coll);
            else
                elements = coll.ToElements();

            // Select is lazy, so each enumeration of the result builds new RvtElement wrappers.
            return elements.Select((ele) => new RvtElement(ele));
        }

        private static IEnumerable<Element> GetNonVTElements(FilteredElementCollector coll)
        {
            var eles = coll.ToElements();

            // Not eligible for formulas, just skip them. No exceptions.
            List<Element> retval = new List<Element>();
            foreach (var ele in eles)
            {
                // View templates are left out; every other element, view or not, is kept.
                if (ele is View view)
                {
                    if (!view.IsTemplate)
                        retval.Add(view);
                }
                else
                    retval.Add(ele);
            }

            return retval;
        }
        
        /// <summary>
        /// Given a set of RvtElementIds, acquire the ownership rights
        /// of the elements.
        /// </summary>
        /// <param name="eleSet"></param>
        /// The set of Elements to acquire ownership
        /// <returns></returns>
        /// The actual elements that were acquired.
        /// <remarks>
        /// Revit's WorksharingUtils.CheckoutElements() method will cause
        /// interior Revit errors when there are a large number of elements, and
        /// cannot be counted upon to return all elements it was supposed to
        /// acquire.
        /// </remarks>
        public ISet<IRvtElementId> BorrowElements(HashSet<IRvtElementId> eleSet)
        {
            // Ids are matched back by their long value so the caller gets its own IRvtElementId
            // instances, not new wrappers.
            var rvtEleSet = new HashSet<ElementId>(eleSet.Select((id) => new ElementId(id.Id)));
            var borrowedEleSet = BorrowElements(rvtEleSet);
            // borrowedInts is a lazy query, re-evaluated for each element in the Where below; for
            // large sets this is a nested scan.
            var borrowedInts = borrowedEleSet.Select((id) => id.Value);
            return new HashSet<IRvtElementId>(eleSet.Where((eleId) => borrowedInts.Contains(eleId.Id)));
        }

        /// <summary>
        /// Acquire ownership rights to the elements.
        /// </summary>
        /// <param name="eleSet"></param>
        /// <returns></returns>
        /// The IDs of the elements that were successfully acquired.
        private ISet<ElementId> BorrowElements(HashSet<ElementId> eleSet)
        {
            try
            {
                // Only cloud models are split into batches; other worksharing models check out
                // everything in one call.
                if (IsModelInCloud)
                {
                    return BorrowElementsInBatches(eleSet);
                }
                else
                {
                    return DoBorrowElements(eleSet);
                }
            }
            catch (Exception exc)
            {
                // These known Revit messages are logged silently; any other exception is reported
                // normally. Either way an empty set comes back, so the caller sees nothing
                // borrowed rather than an exception.
                if
                (
                    "CheckoutElements is temporarily disabled." == exc.Message
                    || "A managed exception was thrown by Revit or by one of its external applications." == exc.Message
                    || "An internal error has occurred." == exc.Message
                    || exc.Message.StartsWith("Saving is not allowed in the current application mode.")
                    || "The central model was saved in a different version of Revit." == exc.Message
                )
                {
                    _logger.ReportExceptionSilent(exc);
                }
                else
                    _logger.ReportException(exc);
                return new HashSet<ElementId>();
            }
        }

        private ISet<ElementId> DoBorrowElements(HashSet<ElementId> eleSet)
        {
            _logger.ReportTrace("DoBorrowElements. Number of elements: " + eleSet.Count);
            var transactOpts = RvtWorksharingUtils.GetTransactWithCentralOptions();
            return WorksharingUtils.CheckoutElements(_document, eleSet, transactOpts);
        }

        /// <summary>
        /// Batch the document Elements into lots of 2000 and borrow them.
        /// </summary>
        /// <param name="eleSet"></param>
        /// Set of Revit ElementIds that we want to borrow
        /// <returns></returns>
        /// Actual Ids of elements that were checked out. It will be less than
        /// or equal to eleIds in length.
        /// There are limits to the number of elements that
        /// Revit API's CheckoutElements can check out at one time. If implemented
        /// by itself, it will cause internal errors in Revit when there are a 
        /// large number of elements.
        private ISet<ElementId> BorrowElementsInBatches(HashSet<ElementId> eleSet)
        {
            _logger.ReportTrace("BorrowElementsInBatches. Number of elements: " + eleSet.Count);
            List <ElementId> borrowedEleIds = new List<ElementId>();
            // Batches of 2000: for 4500 ids this makes three checkout calls of 2000, 2000 and 500.
            // A failure in any batch throws out to the catch in BorrowElements, discarding earlier
            // batches' results.
            foreach (var batch in eleSet.Batch(2000))
            {
                var sublist = new HashSet<ElementId>(batch);
                borrowedEleIds.AddRange(DoBorrowElements(sublist));
            }
            // The union of all batches; it can be smaller than the input when Revit declines some
            // ids.
            return new HashSet<ElementId>(borrowedEleIds);
        }

        /// <inheritdoc/>
        public bool IsElementBorrowedAndUpToDate(IRvtElementId elementId, ISet<IRvtElementId> borrowedElementIds)
        {
            var elementToIdTest = new ElementId(elementId.Id);
            // Ids are compared by value, so the borrowed set is rebuilt as ElementIds before the
            // lookup.
            var convertedElementBorrowedIds = new HashSet<ElementId>(
                borrowedElementIds.Select((id) => new ElementId(id.Id))
            );
            return IsElementBorrowedAndUpToDate(elementToIdTest, convertedElementBorrowedIds);
        }

        /// <summary>
        /// Determines if the selected Element is borrowed, and up-to-date
        /// </summary>
        /// <param name="elementId"></param>
        /// Id of the Element that might be borrowed
        /// <param name="borrowedElementIds"></param>
        /// List of Ids of borrowed Elements.
        /// <returns></returns>
        /// <code>true</code> if the element is in the borrowed list.
        /// <b>and</b>
        /// it doesn't have pending updates from other users that
        /// were saved after the checkout.
        /// <code>false</code> if either of the conditions is false.
        private bool IsElementBorrowedAndUpToDate(ElementId elementId, ISet<ElementId> borrowedElementIds)
        {
            // Is element not checked out?
            if (!borrowedElementIds.Contains(elementId))
                return false;

            // Is there a problem with pending modification requests?
            var modelUpdatesStatus = WorksharingUtils.GetModelUpdatesStatus(_document, elementId);
            // Any other update status, including current or not yet in central, counts as up to
            // date.
            if (modelUpdatesStatus == ModelUpdatesStatus.DeletedInCentral 
                || modelUpdatesStatus == ModelUpdatesStatus.UpdatedInCentral)
                return false;

            return true;
        }

        /// <summary>
        /// Wraps the given function in a transaction
        /// </summary>
        /// <param name="action"></param>
        /// Function that will be wrapped in a transaction. Typically,
        /// <code>SetFormulaValues</code>
        /// <param name="checkResult"></param>
        /// Function that determines what to do when a formula has a result
        /// <param name="results"></param>
        /// Results passed to the action.
        /// <param name="actionName"></param>
        /// The name of the transaction
        /// <returns></returns>
        /// <code>true</code> if the transaction successfully committed
        public bool WrapInTransaction
        (
            Action<Func<IFormula, IResult, PWResultResponse>, IResults> action, 
            Func<IFormula, IResult, PWResultResponse> checkResult,
            IResults results,
            string actionName
        )
        {
            using (Transaction transaction = new Transaction(_document))
            {
                var status = transaction.Start(
                    "PropertyWizard: " + actionName
                );
                // If the transaction fails to start, the action is skipped and nothing is
                // committed, so the result is false.
                if (TransactionStatus.Started == status)
                {
                    action(checkResult, results);
                }

                // Commit runs only on a started transaction; the using block rolls back if Commit
                // is never reached, e.g. when the action throws.
                return TransactionStatus.Started == status && TransactionStatus.Committed == transaction.Commit();
            }
        }

        /// <inheritdoc/>
        public bool CanGetDocumentVersion() => true;

        /// <summary>
        /// Determine what Elements have been changed since the hook version was stored.
        /// </summary>
        /// <returns></returns>
        /// The difference holding the IDs of the created, modified, and deleted elements.
        public IRvtDocumentDifference GetChangedElements()
        {
            // Compares against the version last stored by SaveDocVersion.
            return _docVersionStore.GetCurrentDocumentDifference();
        }

        /// <inheritdoc />
        public void SaveDocVersion()
        {
            _docVersionStore.StoreDocumentVersion();
        }

        /// <inheritdoc />
        public void SaveElementFormulaMap(IEnumerable<ElementFormulaRelation> relations)
        {
            _elementFormulaRelationStore.StoreElementFormulaMap(relations);
        }

        /// <inheritdoc />
        public IEnumerable<ElementFormulaRelation> ReadElementFormulaMap()
        {
            return _elementFormulaRelationStore.ReadElementFormulaMap();
        }
    }
}
