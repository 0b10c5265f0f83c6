/*
 * Contract for turning a Value into its string form.
 */
namespace Parser.Grammars
{
    public interface IUnitFormatter
    {
        string Format(Value val);
    }
}
