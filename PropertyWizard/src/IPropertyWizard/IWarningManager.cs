/*
 * Registers warnings and posts one for an element in a document.
 */
namespace IPropertyWizard
{
    public interface IWarningManager
    {
        void RegisterWarnings();
        void PostWarning(IRvtDbDoc rvtDoc, IRvtElement element);
    }
}
