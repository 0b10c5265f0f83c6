namespace IPropertyWizard
{
    /// <summary>
    /// Outcome for one element: RESULT_UPDATE means a write is pending, RESULT_UPDATED that it was
    /// written.
    /// </summary>
    public enum PWUpdateResult
    {
        RESULT_UP_TO_DATE,
        RESULT_UPDATE,
        RESULT_UPDATED,
        RESULT_GENERAL_ERROR,
        RESULT_ERROR,
        RESULT_NOTHING_TO_CHECK,
        UNABLE_TO_BORROW,
        SKIPPED,
        ERROR_READONLY
    }
}
