using IPropertyWizard;

namespace RallaRel
{
    /// <summary>
    /// The licence check: a user who is not signed in gets nothing; a signed-in user whom the
    /// Autodesk App Store lists as entitled gets everything, any other signed-in user gets
    /// existing formulas kept current.
    /// </summary>
    internal class EntitlementManager
    {
        /// <summary>
        /// This app's id in the App Store.
        /// </summary>
        internal const string AppId = "PropertyWizard";

        private readonly IContext _context;

        internal EntitlementManager(IContext context)
        {
            _context = context;
        }

        internal Functionality CheckEntitlement(bool isLoggedIn, string userId)
        {
            if (!isLoggedIn || string.IsNullOrEmpty(userId))
            {
                _context.Logger.ReportTrace("EntitlementManager.CheckEntitlement: user not signed in");
                return Functionality.FunctionalityNone;
            }

            bool entitled = AppStore.EntitlementService.IsEntitled(AppId, userId);
            _context.Logger.ReportTrace("EntitlementManager.CheckEntitlement: entitled = " + entitled);
            return entitled ? Functionality.FunctionalityFull : Functionality.FunctionalityProtected;
        }
    }
}
