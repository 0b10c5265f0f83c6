/*
 * Tracks which formulas depend on each category and on project info. It registers change triggers
 * with the context only when a key gains its first formula. _triggerRecords maps a category name,
 * or the key "ProjectInfo", to the formulas using it, and later formulas for that key are just
 * appended. Deleting edits only these records: it removes the formula and drops the key when its
 * last formula goes, without calling the context.
 */
using System.Collections.Generic;
using IPropertyWizard;

namespace PropertyWizard.Core
{
    internal class TriggerManager
    {
        private readonly IRvtDbDoc _rvtDoc;
        private readonly IContext _context;
        /// <summary>
        /// Key to its formulas; as maintained here, a key is present only while its list is
        /// non-empty.
        /// </summary>
        private readonly Dictionary<string, List<IFormula>> _triggerRecords = new Dictionary<string, List<IFormula>>();

        public TriggerManager(IRvtDbDoc rvtDoc, IContext context)
        {
            _rvtDoc = rvtDoc;
            _context = context;
        }

        /// <summary>
        /// A project-info dependency gets its own record in addition to the category record.
        /// </summary>
        internal void AddTriggersForFormula(IFormula formula)
        {
            AddCategoryTriggers(formula);
            if (formula.InvolvesProjectInfo())
            {
                AddProjectInfoTrigger(formula);
            }
        }

        internal void DeleteTriggersForFormula(IFormula formula)
        {
            DeleteCategoryTriggers(formula);
            if (formula.InvolvesProjectInfo())
            {
                DeleteProjectInfoTrigger(formula);
            }
        }

        /// <summary>
        /// Registers a trigger for explicit element ids directly, bypassing the per-key records.
        /// </summary>
        internal void AddTrigger(IEnumerable<IRvtElementId> elements, RvtUpdaterChangeType changeType)
        {
            _context.AddTrigger(_rvtDoc, elements, changeType);
        }

        private void AddCategoryTriggers(IFormula formula)
        {
            string key = formula.CategoryText;

            // The first Walls formula registers add and modify triggers; a second Walls formula is
            // only appended, since those triggers already exist.
            if (_triggerRecords.ContainsKey(key))
            {
                UpdateTriggerRecord(key, formula);
            }
            else
            {
                AddTriggerRecord(key, formula);
                AddTriggersForCategory(key);
            }
        }

        private void DeleteCategoryTriggers(IFormula formula)
        {
            string key = formula.CategoryText;

            if (_triggerRecords.ContainsKey(key))
            {
                List<IFormula> records = _triggerRecords[key];
                if (records.Contains(formula))
                {
                    // Contains and Remove use the formula's Equals; with two entries one is
                    // removed, and with the last one the whole key goes, so a later add registers
                    // triggers again.
                    if (1 < records.Count)
                        records.Remove(formula);
                    else
                        _triggerRecords.Remove(key);
                }
            }
        }

        private void AddProjectInfoTrigger(IFormula formula)
        {
            string key = "ProjectInfo";
            if (_triggerRecords.ContainsKey(key))
            {
                UpdateTriggerRecord(key, formula);
            }
            else
            {
                AddTriggerRecord(key, formula);
                AddTriggerForProjectInfo();
            }
        }

        private void DeleteProjectInfoTrigger(IFormula formula)
        {
            string key = "ProjectInfo";
            if (_triggerRecords.ContainsKey(key))
            {
                List<IFormula> records = _triggerRecords[key];
                if (records.Contains(formula))
                {
                    if (1 < records.Count)
                        records.Remove(formula);
                    else
                        _triggerRecords.Remove(key);
                }
            }
        }

        private void AddTriggerRecord(string category, IFormula formula)
        {
            List<IFormula> formulae = new List<IFormula>() { formula };
            _triggerRecords.Add(category, formulae);
        }

        private void UpdateTriggerRecord(string category, IFormula formula)
        {
            List<IFormula> formulae = _triggerRecords[category];
            formulae.Add(formula);
        }

        /// <summary>
        /// Category triggers fire on both new and modified elements of that category.
        /// </summary>
        private void AddTriggersForCategory(string categoryName)
        {
            AddTrigger(categoryName, RvtUpdaterChangeType.UPDATE_ADD_ELE);
            AddTrigger(categoryName, RvtUpdaterChangeType.UPDATE_MODIFY_ELE);
        }

        private void AddTriggerForProjectInfo()
        {
            // Project info only triggers on modification, not addition.
            _context.AddProjectInfoTrigger(_rvtDoc, RvtUpdaterChangeType.UPDATE_MODIFY_ELE);
        }

        private void AddTrigger(string categoryName, RvtUpdaterChangeType changeType)
        {
            _context.AddTrigger(_rvtDoc, categoryName, changeType);
        }
    }
}
