// Stand-in for the Autodesk App Store entitlement web service, which is not reachable here.
// It answers "not entitled" for every user; only a test's own call to SetEntitled changes that.
namespace AppStore
{
    public static class EntitlementService
    {
        private static readonly HashSet<(string AppId, string UserId)> _entitled = new();

        /// <summary>
        /// Whether the store lists this user as having bought this app.
        /// </summary>
        public static bool IsEntitled(string appId, string userId)
        {
            lock (_entitled)
            {
                return _entitled.Contains((appId, userId));
            }
        }

        /// <summary>
        /// For tests: records or removes a purchase.
        /// </summary>
        public static void SetEntitled(string appId, string userId, bool entitled)
        {
            lock (_entitled)
            {
                if (entitled) _entitled.Add((appId, userId));
                else _entitled.Remove((appId, userId));
            }
        }
    }
}
