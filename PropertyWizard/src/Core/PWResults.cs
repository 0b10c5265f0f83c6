/*
 * Maps each formula to the results of applying it, and turns them into a readable report.
 * GetResultString tallies each valid formula's results by status and groups errors by their
 * message text. For a formula that failed to parse, it prints the parser error instead of counts.
 * OverallResult carries the run's outcome alongside the per-formula results.
 */
using System.Collections.Generic;
using System.Linq;
using IPropertyWizard;

namespace PropertyWizard.Core
{
    internal class PWResults : Dictionary<IFormula, IEnumerable<IResult>>, IResults
    {
        public OverallResult OverallResult { get; set;}

        public string GetResultString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (var element in this)
            {
                IFormula f = element.Key;
                sb.AppendLine("Formula: '"+f.Title+"'");
                // Invalid formulas skip counting entirely, since their results cannot be
                // meaningful.
                if (f.IsValidFormula)
                {
                    int cUpToDate = 0;
                    int cUpdated = 0;
                    int cWarning = 0;
                    int cError = 0;
                    int cSkippedBecauseNothingToCheck = 0;
                    int cUnableToBorrow = 0;
                    Dictionary<string,int> errors = new Dictionary<string, int>();
                    foreach (IResult r in element.Value)
                    {
                        // Statuses without a case, such as SKIPPED or ERROR_READONLY, add to the
                        // total below but get no line of their own.
                        switch (r.Result)
                        {
                            case PWUpdateResult.RESULT_UP_TO_DATE:
                                cUpToDate++;
                                break;
                            case PWUpdateResult.RESULT_UPDATED:
                                cUpdated++;
                                break;
                            case PWUpdateResult.RESULT_GENERAL_ERROR:
                                cWarning++;
                                break;
                            case PWUpdateResult.RESULT_ERROR:
                                cError++;
                                AddErrorToDict(r, errors);
                                break;
                            case PWUpdateResult.RESULT_NOTHING_TO_CHECK:
                                cSkippedBecauseNothingToCheck++;
                                break;
                            case PWUpdateResult.UNABLE_TO_BORROW:
                                cUnableToBorrow++;
                                break;
                        }
                    }

                    // Counts every result for the formula, including statuses that have no case in
                    // the switch.
                    sb.AppendLine(string.Format("PropertyWizard checked {0} element(s):", element.Value.Count()));
                    // Chooses singular or plural, e.g. 1 gives "1 was up-to-date" and 3 gives "3
                    // were up-to-date".
                    string isOrAre = (1 == cUpToDate) ? "was" : "were";
                    string isOrAre2 = (1 == cUpdated) ? "was" : "were";
                    string isOrAre3 = (1 == cSkippedBecauseNothingToCheck) ? "was" : "were";
                    if (0 < cUpToDate) { sb.AppendLine(string.Format($"{cUpToDate} " + isOrAre + " up-to-date")); }
                    if (0 < cUpdated)  { sb.AppendLine(string.Format($"{cUpdated} " + isOrAre2 + " updated")); }
                    if (0 < cWarning)  { sb.AppendLine(string.Format($"{cWarning} gave warning(s)")); }
                    if (0 < cError)
                    {
                        // One line per distinct message, e.g. two results with message "X" give "2
                        // gave the error: 'X'".
                        foreach (var msg in errors)
                            sb.AppendLine(string.Format("{0} gave the error: '{1}'", msg.Value, msg.Key));
                    }
                    if (0 < cSkippedBecauseNothingToCheck)  { sb.AppendLine(string.Format($"{cSkippedBecauseNothingToCheck} " + isOrAre3 + " skipped")); }
                    if (0 < cUnableToBorrow) { sb.AppendLine($"{cUnableToBorrow} could not be borrowed"); }
                }
                else
                {
                    sb.AppendLine("Cannot be calculated by this version of PropertyWizard.");
                    sb.AppendLine("Parser Error: " + f.ParseResult);
                }
                // A blank line separates one formula's block from the next.
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Tallies results by exact Message text, starting a new message at 1.
        /// </summary>
        private void AddErrorToDict (IResult result, Dictionary<string,int> errors)
        {
            var msg = result.Message;
            if (errors.ContainsKey(msg))
            {
                errors[msg] = errors[msg] + 1;
            }
            else
            {
                errors.Add(msg, 1);
            }
        }
    }
}
