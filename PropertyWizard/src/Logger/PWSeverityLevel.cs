/*
 * Log severity levels, declared from Verbose lowest to Critical highest.
 */
namespace PropertyWizard.Logger
{
    internal enum PWSeverityLevel
    {
        Verbose,
        Information,
        Warning,
        Error,
        Critical
    }
}
