namespace IPropertyWizard
{
    /// <summary>
    /// Runs one queued task per call; finished is true once nothing is left.
    /// </summary>
    public interface ITaskManager
    {
        void Execute(out bool finished);
    }
}
