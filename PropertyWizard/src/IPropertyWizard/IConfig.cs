/*
 * User setting flags; LoggingChoiceSet is read-only here, the rest settable.
 */
namespace IPropertyWizard
{
    public interface IConfig
    {
        bool LoggingChoiceSet { get; }
        bool ExtraChecksEnabled { get; set; }
        bool OpenCheckEnabled { get; set; }
        bool SynchCheckEnabled { get; set; }
    }
}
