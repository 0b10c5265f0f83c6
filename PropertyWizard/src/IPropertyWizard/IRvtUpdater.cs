namespace IPropertyWizard
{
    /// <summary>
    /// The host's updater, which hands element changes to IApp.ProcessUpdate.
    /// </summary>
    public interface IRvtUpdater
    {
    }
}
