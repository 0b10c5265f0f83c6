/*
 * Builds options for transacting with the central model whose lock callback returns false, so
 * Revit does not wait when the central model is locked.
 */
using Autodesk.Revit.DB;

namespace PWRevit;

internal class SynchLockCallback : ICentralLockedCallback
{
    public bool ShouldWaitForLockAvailability()
    {
        return false;
    }
}

internal class RvtWorksharingUtils
{
    internal static TransactWithCentralOptions GetTransactWithCentralOptions()
    {
        var option = new TransactWithCentralOptions();
        var callback = new SynchLockCallback();
        option.SetLockCallback(callback);
        return option;
    }
}
