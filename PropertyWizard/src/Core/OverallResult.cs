/*
 * Outcome codes for a run: success, or the reason it failed.
 */
namespace PropertyWizard.Core
{
    internal enum OverallResult
    {
        Success,
        Failed_PWNotSwitchedOn,
        Failed_DocumentReadOnly,
        Failed_TransactionCancelled,
        Failed_EntitlementNone
    }
}
