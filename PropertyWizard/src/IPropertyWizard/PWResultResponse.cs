namespace IPropertyWizard
{
    /// <summary>
    /// The user's answer to a formula error.
    /// </summary>
    public enum PWResultResponse
    {
        CONTINUE,
        SKIP_REMAINING,
        IGNORE_NEXT,
        IGNORE_ALL
    }
}
