/*
 * Collected outcomes of a run, rendered as a single summary string.
 */
namespace IPropertyWizard
{
    public interface IResults
    {
        string GetResultString();
    }
}
