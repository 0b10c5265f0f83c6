namespace IPropertyWizard
{
    /// <summary>
    /// The switch in a model that turns PropertyWizard on.
    /// </summary>
    public interface IPWEnabler
    {
        bool IsPWSetUp();
        bool IsPWEnabled();
        void SwitchPWOn();
        bool CreatePWEnabledParameter();
    }
}
