/*
 * Wraps an IRvtElement as an IPWElement, given a unit formatter and the host context.
 */
using Parser.Grammars;

namespace IPropertyWizard
{
    public interface IPWElementFactory
    {
        IPWElement CreateElement(IRvtElement ele, IUnitFormatter unitFormatter, IContext context);
    }
}
