/*
 * Wraps the given IRvtElement, unit formatter and context in a new PWElement on each call.
 */
using IPropertyWizard;
using Parser.Grammars;

namespace PropertyWizard.Core
{
    class PWElementFactory : IPWElementFactory
    {
        public IPWElement CreateElement(IRvtElement ele, IUnitFormatter unitFormatter, IContext context)
        {
            return new PWElement(ele, unitFormatter, context);
        }
    }
}
