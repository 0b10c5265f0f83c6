namespace IPropertyWizard
{
    /// <summary>
    /// What the user's licence allows: nothing, keeping existing formulas current, or everything.
    /// </summary>
    public enum Functionality
    {
        FunctionalityNone,
        FunctionalityProtected,
        FunctionalityFull,
        AppRemovedTooManyFailures
    }
}
