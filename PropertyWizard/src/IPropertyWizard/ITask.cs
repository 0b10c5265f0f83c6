/*
 * One unit of work, run by a single parameterless Execute call.
 */
namespace IPropertyWizard
{
    public interface ITask
    {
        void Execute();
    }
}
