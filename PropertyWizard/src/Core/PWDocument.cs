/*
 * Keeps one open model's formulas in step with its elements. Creation loads the formula store,
 * unit formatter, trigger manager, task manager and the stored element-formula relations, then,
 * when PropertyWizard is on, registers triggers and may queue a check of elements changed since
 * the stored version. Element changes reach ProcessUpdate, which only queues FormulaSetupTask
 * work; SetValuesAsynch later takes that work's results. RunFormulas evaluates and writes at once.
 * Both writes go through WriteResults, which borrows workshared elements, writes in one
 * transaction, then refreshes the relation map and source triggers. Saving stores the document
 * version and the relation map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IPropertyWizard;
using Parser.Grammars;

namespace PropertyWizard.Core
{
    /// <summary>
    /// One open model: its formulas, the triggers that watch their elements, the map of which
    /// element a result read, and the task manager that evaluates and writes in the background.
    /// </summary>
    public class PWDocument
    {
        private readonly IRvtDbDoc _rvtDoc;
        private readonly IContext _context;
        private readonly IPWElementFactory _elementFactory;
        /// <summary>
        /// Holds relations of formula id, target element and source element: which element a
        /// formula's result for a target read. It decides which targets a changed source re-queues,
        /// and which sources get triggers.
        /// </summary>
        private readonly IElementFormulaMap _elementFormulaMap;
        private IFormulasStore _formulasStore;
        private IUnitFormatter _unitFormatter;
        private TriggerManager _triggerManager;
        /// <summary>
        /// One task manager per document, created once and reused. QueueUpdates registers it with
        /// the context, and closing removes it again.
        /// </summary>
        private PWTaskManager _taskManager;

        /// <summary>
        /// Private so that every instance comes from CreateAndInitializeNew and is initialized
        /// before use.
        /// </summary>
        private PWDocument(IRvtDbDoc rvtDoc, IContext context, IPWElementFactory elementFactory, IElementFormulaMap elementFormulaMap)
        {
            _rvtDoc = rvtDoc;
            _context = context;
            _elementFactory = elementFactory;
            _elementFormulaMap = elementFormulaMap;
        }

        public static PWDocument CreateAndInitializeNew(IRvtDbDoc rvtDoc, IContext context, IPWElementFactory elementFactory, IElementFormulaMap elementFormulaMap)
        {
            var pwDoc = new PWDocument(rvtDoc, context, elementFactory, elementFormulaMap);
            pwDoc.Initialize();
            return pwDoc;
        }

        private void Initialize()
        {
            // The formula store and unit formatter must exist before AddTriggers and
            // CheckChangedElements, because both read formulas and build elements with the
            // formatter.
            _formulasStore = _rvtDoc.SetupFormulasStore(_context.FormulaFactory);
            _unitFormatter = _rvtDoc.SetupUnitFormatter();
            _triggerManager = new TriggerManager(_rvtDoc, _context);
            // QueueUpdates queues nothing for a read-only model, so every queued write may run.
            _taskManager = new PWTaskManager(() => true);
            // Stored relations are loaded before AddTriggers, so elements read in earlier sessions
            // are watched again from the start.
            _elementFormulaMap.AddRelations(_rvtDoc.ReadElementFormulaMap());

            if (IsPWEnabled)
            {
                AddTriggers();
                // The open check queues work on the task manager, so it runs only after the task
                // manager and the map are ready.
                if (_context.App.OpenCheckEnabled)
                {
                    CheckChangedElements();
                }
            }
        }

        internal IRvtDbDoc RvtDoc => _rvtDoc;

        internal bool IsPWEnabled => _rvtDoc.PWEnabler.IsPWEnabled();

        internal IEnumerable<ElementFormulaRelation> ElementFormulaRelations => _elementFormulaMap.GetRelations();

        internal ICollection<IFormula> GetFormulas()
        {
            return _formulasStore.GetFormulas();
        }

        /// <summary>
        /// Called once PropertyWizard has been switched on in the model.
        /// </summary>
        internal void SwitchedOn()
        {
            AddTriggers();
        }

        private void AddTriggers()
        {
            foreach (IFormula formula in GetFormulas())
            {
                AddTriggersForFormula(formula);
            }

            // Each source element is watched once, however many formulas or targets read it.
            // Sources deleted since the map was saved resolve to null and are dropped. For
            // example, three relations reading ProjectInfo and one reading a door give two ids in
            // a single trigger.
            var sourceIds = _elementFormulaMap.GetRelations()
                .Select(rel => rel._sourceElementUniqueId).Distinct()
                .Select(uid => _rvtDoc.GetElement(uid)).Where(ele => ele != null)
                .Select(ele => ele.EleId).ToList();
            if (sourceIds.Count > 0)
            {
                _triggerManager.AddTrigger(sourceIds, RvtUpdaterChangeType.UPDATE_MODIFY_ELE);
            }
        }

        /// <summary>
        /// Parses the formula's text, so its ParseResult and IsValidFormula are set.
        /// </summary>
        private static bool Parses(IFormula formula)
        {
            // An empty message from CheckParseFormulaText means the text parsed. Callers rely on
            // this call to set the formula's parse state before triggers are added or removed.
            return "" == formula.CheckParseFormulaText();
        }

        /// <summary>
        /// A formula that does not parse reads nothing, so it gets no triggers.
        /// </summary>
        private void AddTriggersForFormula(IFormula formula)
        {
            if (Parses(formula))
            {
                _triggerManager.AddTriggersForFormula(formula);
            }
        }

        internal void AddFormula(IFormula formula)
        {
            // The edit is recorded before storing, so the stored formula carries it.
            formula.RecordLastEdit();
            _formulasStore.AddFormula(formula);
            if (IsPWEnabled)
            {
                AddTriggersForFormula(formula);
            }
        }

        internal void UpdateFormula(IFormula formula)
        {
            // The stored copy is looked up by id before the store is updated, so triggers built
            // from the old text can be removed while that text is still available.
            IFormula old = GetFormulas().FirstOrDefault(f => f.Id == formula.Id);
            if (old != null && Parses(old))
            {
                _triggerManager.DeleteTriggersForFormula(old);
            }
            // Relations recorded under the old text are dropped, because the new text may read
            // other elements. The next write of this formula records them again.
            _elementFormulaMap.DeleteRelationsForFormula(formula.Id);
            formula.RecordLastEdit();
            _formulasStore.UpdateFormula(formula);
            if (IsPWEnabled)
            {
                AddTriggersForFormula(formula);
            }
        }

        internal void DeleteFormula(IFormula formula)
        {
            // Only a formula that parsed ever had triggers added, so only then are any deleted.
            if (Parses(formula))
            {
                _triggerManager.DeleteTriggersForFormula(formula);
            }
            _elementFormulaMap.DeleteRelationsForFormula(formula.Id);
            _formulasStore.DeleteFormula(formula);
        }

        /// <summary>
        /// Queues the formulas of the added and modified elements' categories, and the targets that
        /// read those elements. The updater writes nothing itself: the task manager does, later.
        /// </summary>
        internal void ProcessUpdate(IUpdaterData data)
        {
            // Deleted elements are not passed on; only added and modified ids are queued.
            QueueUpdates(data.GetAddedElementIds().Concat(data.GetModifiedElementIds()));
        }

        private void CheckChangedElements()
        {
            // Protected keeps existing formulas current, as RvtUpdater does; signed out, nothing.
            if (_context.App.CheckEntitlement(_rvtDoc) == Functionality.FunctionalityNone) return;
            IRvtDocumentDifference difference = _rvtDoc.GetChangedElements();
            // Null when no version was stored yet.
            if (difference != null)
            {
                // Created and modified elements are treated the same way an updater event treats
                // added and modified ones.
                QueueUpdates(difference.CreatedElementIds.Concat(difference.ModifiedElementIds));
            }
        }

        private void QueueUpdates(IEnumerable<IRvtElementId> changedIds)
        {
            // A read-only model can't take the results, so nothing is worked out for it.
            if (_rvtDoc.IsReadOnly) return;

            // Ids that no longer resolve to an element are dropped. The dependents are the
            // relations whose source is one of the changed elements.
            var changed = changedIds.Select(id => _rvtDoc.GetElement(id)).Where(ele => ele != null).ToList();
            var dependents = changed.SelectMany(ele => _elementFormulaMap.GetElementsToUpdate(ele.UniqueId)).ToList();
            bool queued = false;

            foreach (IFormula formula in GetFormulas().Where(Parses))
            {
                // Keyed by UniqueId, so an element that is both in the formula's category and a
                // recorded target is queued only once. For example, a changed door under a "Doors"
                // formula, plus a wall whose result read that door, gives two elements for their
                // formulas.
                var elements = new Dictionary<string, IRvtElement>();
                foreach (IRvtElement ele in changed.Where(ele => ele.CategoryName == formula.CategoryText))
                {
                    elements[ele.UniqueId] = ele;
                }
                foreach (var rel in dependents.Where(r => r._formulaGuid == formula.Id))
                {
                    IRvtElement target = _rvtDoc.GetElement(rel._targetElementUniqueId);
                    if (target != null)
                    {
                        elements[target.UniqueId] = target;
                    }
                }

                if (elements.Count > 0)
                {
                    // One major task per formula with anything to do. FormulaSetupTask is given
                    // this document and the task manager, so the later work comes back through
                    // SetValuesAsynch.
                    _taskManager.AddMajorTask(new FormulaSetupTask((PWFormula)formula, ToPWElements(elements.Values), _taskManager, this));
                    queued = true;
                }
            }

            // The context is asked to start processing only when at least one task was added, so
            // an unrelated change costs nothing.
            if (queued)
            {
                _context.AddTaskManager(_taskManager);
                _context.StartProcessingTasks();
            }
        }

        private List<IPWElement> ToPWElements(IEnumerable<IRvtElement> elements)
        {
            // Each raw element is wrapped with this document's unit formatter, so the values read
            // through it carry that formatter.
            return elements.Select(ele => _elementFactory.CreateElement(ele, _unitFormatter, _context)).ToList();
        }

        /// <summary>
        /// Writes the pending results of one formula, from its TransactionTask.
        /// </summary>
        internal void SetValuesAsynch(List<IResult> results, IFormula formula, List<IPWElement> elements)
        {
            // Wraps one formula's results and elements in the shapes WriteResults takes. Whether
            // the transaction committed is not passed on.
            var pwResults = new PWResults();
            pwResults[formula] = results;
            WriteResults(pwResults, new Dictionary<IFormula, List<IPWElement>> { [formula] = elements });
        }

        /// <summary>
        /// Borrows what a workshared model needs, then writes every RESULT_UPDATE in one
        /// transaction (none when nothing is pending) and records which elements each evaluated
        /// element read. Returns false when the transaction did not commit.
        /// </summary>
        private bool WriteResults(PWResults pwResults, Dictionary<IFormula, List<IPWElement>> evaluated)
        {
            // The pending list holds the same result objects as pwResults. Marking one
            // UNABLE_TO_BORROW below therefore makes the transaction loop skip it.
            var pending = pwResults.Values.SelectMany(r => r).Where(r => r.Result == PWUpdateResult.RESULT_UPDATE).ToList();

            if (_rvtDoc.IsWorkshared && pending.Count > 0)
            {
                var ids = new HashSet<IRvtElementId>(pending.Select(r => r.Element.RvtElementId));
                // Every pending element is borrowed in one call. An element not borrowed, or not
                // up to date, keeps its old value and reports UNABLE_TO_BORROW instead of being
                // written.
                ISet<IRvtElementId> borrowed = _rvtDoc.BorrowElements(ids);
                foreach (IResult r in pending)
                {
                    if (!_rvtDoc.IsElementBorrowedAndUpToDate(r.Element.RvtElementId, borrowed))
                    {
                        r.Result = PWUpdateResult.UNABLE_TO_BORROW;
                    }
                }
            }

            bool sheetNumberChanged = false;
            // With nothing pending no transaction is opened and the write counts as committed, so
            // the map is still refreshed for the elements that were evaluated. The lambda ignores
            // its two parameters and works on pwResults directly.
            bool committed = pending.Count == 0 || _rvtDoc.WrapInTransaction((checkResult, results) =>
            {
                foreach (var pair in pwResults)
                {
                    // The values are cast back to lists so that each entry can be replaced in
                    // place with the result of the write.
                    var list = (List<IResult>)pair.Value;
                    for (int i = 0; i < list.Count; i++)
                    {
                        IResult r = list[i];
                        if (r.Result != PWUpdateResult.RESULT_UPDATE) continue;

                        // The flag is read before the write because SetSheetNumber clears it on
                        // the result it is given. The warning branch below depends on that saved
                        // value.
                        bool settingSheetNumber = r.SheetNumberWasChanged;
                        IResult written = r.Element.SetParameterByValue(r);
                        if (settingSheetNumber && written.Result == PWUpdateResult.RESULT_UPDATED)
                        {
                            sheetNumberChanged = true;
                        }
                        else if (settingSheetNumber && written.Result == PWUpdateResult.RESULT_GENERAL_ERROR)
                        {
                            _context.PostWarning(_rvtDoc, _rvtDoc.GetElement(r.Element.RvtElementId));
                        }
                        // Replacing the entry makes the caller's PWResults show what was written,
                        // not what was planned.
                        list[i] = written;
                    }
                }
            }, null, pwResults, "Update Properties");

            if (committed)
            {
                // The map and triggers change only when the transaction committed, so a
                // rolled-back write leaves no relations for values that were never stored.
                UpdateMap(evaluated);
                if (sheetNumberChanged)
                {
                    _context.RefreshProjectBrowser();
                }
            }
            return committed;
        }

        /// <summary>
        /// Records what each evaluated element read, whatever its result, and watches the sources
        /// not watched before. An element that read nothing (skipped, or not of the formula's
        /// category) keeps what was recorded.
        /// </summary>
        private void UpdateMap(Dictionary<IFormula, List<IPWElement>> evaluated)
        {
            var newSources = new List<IRvtElementId>();
            foreach (var pair in evaluated)
            {
                // An element with no sources keeps its previous relations, as the summary says.
                // Sources are grouped by UniqueId because one evaluation adds the same element
                // once for each read; for example, three reads of the element itself and one of
                // ProjectInfo give two keys.
                foreach (IPWElement element in pair.Value.Where(e => e.SourceElements.Count > 0))
                {
                    var sources = element.SourceElements.Where(s => s != null).GroupBy(s => s.UniqueId).ToDictionary(g => g.Key, g => g.First());
                    // The map returns the source ids it had not held before. ToList runs that
                    // update fully before the ids are looked up.
                    foreach (string uid in _elementFormulaMap.UpdateMap(pair.Key.Id, element.ElementUniqueId, sources.Keys).ToList())
                    {
                        newSources.Add(sources[uid].EleId);
                    }
                }
            }
            if (newSources.Count > 0)
            {
                // Only newly seen sources get a trigger; sources that were already watched keep
                // the trigger they have.
                _triggerManager.AddTrigger(newSources, RvtUpdaterChangeType.UPDATE_MODIFY_ELE);
            }
        }

        /// <summary>
        /// Evaluates each formula on its category's elements and writes the changes, asking the
        /// user about errors through a task dialog.
        /// </summary>
        internal PWResults RunFormulas(IEnumerable<IFormula> formulas)
        {
            var results = new PWResults();
            // The checks run in this order: entitlement, then switched on, then read-only. The
            // first one that fails returns empty results with its reason, and nothing is
            // evaluated.
            if (_context.App.CheckEntitlement(_rvtDoc) == Functionality.FunctionalityNone)
            {
                results.OverallResult = OverallResult.Failed_EntitlementNone;
                return results;
            }
            if (!IsPWEnabled)
            {
                results.OverallResult = OverallResult.Failed_PWNotSwitchedOn;
                return results;
            }
            if (_rvtDoc.IsReadOnly)
            {
                results.OverallResult = OverallResult.Failed_DocumentReadOnly;
                return results;
            }

            var evaluated = new Dictionary<IFormula, List<IPWElement>>();
            // Fills results and the evaluated elements in one pass, so WriteResults can record
            // what each element read.
            CheckFormulas(formulas, results, evaluated);
            results.OverallResult = WriteResults(results, evaluated) ? OverallResult.Success : OverallResult.Failed_TransactionCancelled;
            return results;
        }

        /// <summary>
        /// Evaluates without writing. A formula that does not parse gets no results, and
        /// PWResults shows its parser error.
        /// </summary>
        internal PWResults CheckFormulas(IEnumerable<IFormula> formulas, PWResults results = null, Dictionary<IFormula, List<IPWElement>> evaluated = null)
        {
            // One ignoreAllErrors flag is passed by ref across all formulas, so choosing "Ignore
            // all errors" for one formula silences the dialogs of the formulas after it.
            results ??= new PWResults();
            bool ignoreAllErrors = false;
            foreach (IFormula formula in formulas)
            {
                if (!Parses(formula))
                {
                    // The empty list still gives the formula an entry in results. It is left out
                    // of evaluated, so its relations are not touched.
                    results[formula] = new List<IResult>();
                    continue;
                }
                var elements = ToPWElements(_rvtDoc.GetElementsByCategory(formula.CategoryText, formula.TargetsTypeProperty));
                // Evaluated is null for a plain check, which records nothing.
                if (evaluated != null) evaluated[formula] = elements;
                results[formula] = formula.ApplyToElements(elements, AskAboutError, ref ignoreAllErrors).ToList();
            }
            return results;
        }

        private PWResultResponse AskAboutError(IFormula formula, IResult result)
        {
            ITaskDialog dialog = _context.TaskDialogFactory.NewTaskDialog("PropertyWizard");
            dialog.MainInstruction = "Formula error: " + formula.Title;
            dialog.MainContent = result.Message;
            dialog.AddCommandLink(RvtTaskDialogCommandLinkId.CommandLink1, "Continue");
            dialog.AddCommandLink(RvtTaskDialogCommandLinkId.CommandLink2, "Skip the remaining elements");
            dialog.AddCommandLink(RvtTaskDialogCommandLinkId.CommandLink3, "Ignore further errors of this formula");
            dialog.AddCommandLink(RvtTaskDialogCommandLinkId.CommandLink4, "Ignore all errors");
            // Any answer other than links 2 to 4, including link 1 or closing the dialog,
            // continues with the next element.
            switch (dialog.Show())
            {
                case RvtTaskDialogResult.CommandLink2:
                    return PWResultResponse.SKIP_REMAINING;
                case RvtTaskDialogResult.CommandLink3:
                    return PWResultResponse.IGNORE_NEXT;
                case RvtTaskDialogResult.CommandLink4:
                    return PWResultResponse.IGNORE_ALL;
                default:
                    return PWResultResponse.CONTINUE;
            }
        }

        internal void ProcessSavingDocument()
        {
            // Nothing is saved for a read-only model, or when PropertyWizard is off.
            if (IsPWEnabled && !_rvtDoc.IsReadOnly)
            {
                _rvtDoc.SaveDocVersion();
                _rvtDoc.SaveElementFormulaMap(_elementFormulaMap.GetRelations().ToList());
            }
        }

        internal void UpdateSynchronizedDocument()
        {
            if (IsPWEnabled)
            {
                if (_context.App.SynchCheckEnabled)
                {
                    // The check runs before SaveDocVersion, so the changed elements are found
                    // before the new version is stored. Unlike saving, synchronizing does not
                    // store the relation map.
                    CheckChangedElements();
                }
                _rvtDoc.SaveDocVersion();
            }
        }

        internal void ProcessClosingDocument()
        {
            // Pending tasks are dropped before the manager is removed from the context, so none of
            // them runs against a closed model.
            _taskManager.Clear();
            _context.RemoveTaskManager(_taskManager);
        }
    }
}
