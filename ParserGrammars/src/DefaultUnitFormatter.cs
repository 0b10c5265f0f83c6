/*
 * Formats a value by returning its unformatted string, with nothing added.
 */
namespace Parser.Grammars
{
    public class DefaultUnitFormatter : IUnitFormatter
    {
        public string Format(Value val)
        {
            return val.ToUnformattedString();
        }
    }
}
