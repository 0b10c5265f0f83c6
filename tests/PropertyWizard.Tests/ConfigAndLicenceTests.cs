/*
 * Tests the user configuration file, its upgrade path, entitlement and the logger's gating. Config
 * reads and writes line-based Unicode text files in the folders that ConfigFolder supplies. The V5
 * form has five lines: header, user ID, logging token, open-check token and sync-check token. V1,
 * V3 and V4 files are converted into V5 and removed once the write succeeds. The entitlement test
 * changes shared AppStore state and restores it in finally, and the logger test checks that events
 * are raised only after logging is both enabled and chosen.
 */
using System.Text;
using IPropertyWizard;
using PropertyWizard.Core;
using PropertyWizard.Logger;
using RallaRel;
using Xunit;

namespace PropertyWizard.Tests
{
    public class ConfigAndLicenceTests
    {
        /// <summary>
        /// The file is read as Encoding.Unicode (UTF-16), the same encoding Write uses. The line
        /// order is header, user ID, logging, open check, sync check.
        /// </summary>
        static string[] ReadV5(ConfigFolder folder) =>
            File.ReadAllLines(Path.Combine(folder.DataFolder, "_SOLNEREX_PWData5.txt"), Encoding.Unicode);

        static void Write(string path, params string[] lines) => File.WriteAllLines(path, lines, Encoding.Unicode);

        [Fact]
        public void NewUserGetsAGuidSavedInV5Form()
        {
            using var folder = new ConfigFolder();
            var config = new Config();
            // With no file present, Config creates a GUID user ID and writes V5 at once. Logging
            // is stored as NotSet, the open check as on and the sync check as off.
            Assert.True(Guid.TryParse(config.UserId, out _));
            Assert.Equal(new[] { "V5.0 PW Config", config.UserId, "NotSet", "OpenCheckOn", "SynchCheckOff" }, ReadV5(folder));
        }

        [Fact]
        public void OlderFilesUpgradeToV5AndAreDeleted()
        {
            using (var folder = new ConfigFolder())
            {
                // The V1 file sits in TempFolder, not DataFolder like V3 to V5, so the upgrade has
                // to look in both places.
                string v1 = Path.Combine(folder.TempFolder, "_SOLNEREX_PWData2.txt");
                Write(v1, "V1.0 PW Config", "user-1");
                Assert.Equal("user-1", new Config().UserId);
                Assert.False(File.Exists(v1));
                Assert.Equal("user-1", ReadV5(folder)[1]);
            }
            using (var folder = new ConfigFolder())
            {
                string v3 = Path.Combine(folder.DataFolder, "_SOLNEREX_PWData3.txt");
                // V3's third line "On" becomes LoggingOn and marks the logging choice as made. V3
                // has no check tokens, so V5 takes the defaults OpenCheckOn and SynchCheckOff.
                Write(v3, "V3.0 PW Config", "user-3", "On");
                var config = new Config();
                Assert.True(config.LoggingChoiceSet && config.LoggingEnabled);
                Assert.False(File.Exists(v3));
                Assert.Equal(new[] { "V5.0 PW Config", "user-3", "LoggingOn", "OpenCheckOn", "SynchCheckOff" }, ReadV5(folder));
            }
            using (var folder = new ConfigFolder())
            {
                string v4 = Path.Combine(folder.DataFolder, "_SOLNEREX_PWData4.txt");
                // V4's ExtraChecksOn turns on both checks, written as OpenCheckOn and
                // SynchCheckOn.
                Write(v4, "V4.0 PW Config", "user-4", "LoggingOff", "ExtraChecksOn");
                var config = new Config();
                Assert.True(config.OpenCheckEnabled && config.SynchCheckEnabled);
                Assert.False(File.Exists(v4));
                Assert.Equal(new[] { "V5.0 PW Config", "user-4", "LoggingOff", "OpenCheckOn", "SynchCheckOn" }, ReadV5(folder));
            }
            using (var folder = new ConfigFolder())
            {
                // A V5 file that can't be written keeps the older file, and so the user ID.
                string v4 = Path.Combine(folder.DataFolder, "_SOLNEREX_PWData4.txt");
                Write(v4, "V4.0 PW Config", "user-4", "LoggingOff", "ExtraChecksOff");
                // A directory with the V5 file's name makes that write fail. The user ID must
                // still come from V4, and V4 must stay on disk.
                Directory.CreateDirectory(Path.Combine(folder.DataFolder, "_SOLNEREX_PWData5.txt"));
                Assert.Equal("user-4", new Config().UserId);
                Assert.True(File.Exists(v4));
            }
        }

        [Fact]
        public void UnknownTokensFallBack()
        {
            using var folder = new ConfigFolder();
            // None of the three tokens is recognised, so logging stays unchosen and the checks
            // take their defaults: open on, sync off.
            Write(Path.Combine(folder.DataFolder, "_SOLNEREX_PWData5.txt"), "V5.0 PW Config", "user-5", "Maybe", "Perhaps", "Perhaps");
            var config = new Config();
            Assert.Equal("user-5", config.UserId);
            Assert.False(config.LoggingChoiceSet);
            Assert.True(config.OpenCheckEnabled);
            Assert.False(config.SynchCheckEnabled);
        }

        [Fact]
        public void EntitlementFollowsSignInAndTheAppStore()
        {
            using var folder = new ConfigFolder();
            // The app context sets App.ThisApp, which the rest of the test reads.
            var context = TestContext.WithApp();
            var app = App.ThisApp;

            // Signed out gives None for any user. Signed in but not entitled gives Protected, with
            // FullAppVersion equal to the plain AppVersion.
            Assert.Equal(Functionality.FunctionalityNone, app.CheckEntitlement(false, "someone"));
            Assert.Equal(Functionality.FunctionalityProtected, app.CheckEntitlement(true, "someone"));
            Assert.Equal(App.AppVersion, app.FullAppVersion);

            // The entitlement is shared store state, so finally clears it; otherwise later tests
            // would see this user as entitled.
            AppStore.EntitlementService.SetEntitled(EntitlementManager.AppId, "someone", true);
            try
            {
                Assert.Equal(Functionality.FunctionalityFull, app.CheckEntitlement(true, "someone"));
                // Full functionality shows in the version string as a "-Pro" suffix.
                Assert.EndsWith("-Pro", app.FullAppVersion);
            }
            finally
            {
                AppStore.EntitlementService.SetEntitled(EntitlementManager.AppId, "someone", false);
            }
        }

        [Fact]
        public void LoggerRaisesEventsOnlyWhileLoggingIsAllowed()
        {
            using var folder = new ConfigFolder();
            // A new Config in an empty folder has no logging choice, so the three reports that
            // follow must raise no event.
            var logger = new PWLogger { Config = new Config() };
            var seen = new List<string>();
            logger.Message += (s, e) => seen.Add("message " + e.Message);
            logger.CustomEvent += (s, e) => seen.Add("metric " + e.EventName + " " + e.Metrics["ms"]);
            logger.Exception += (s, e) => seen.Add("exception " + e.Exception.Message);

            logger.ReportTrace("hidden");
            logger.ReportSingleMetric("Timing", "ms", 1);
            logger.ReportExceptionSilent(new Exception("hidden"));
            Assert.Empty(seen);

            // Both flags must be set before events flow: logging enabled and the choice marked as
            // made.
            logger.Config.LoggingEnabled = true;
            logger.Config.LoggingChoiceSet = true;
            logger.ReportTrace("hello");
            logger.ReportSingleMetric("Timing", "ms", 2);
            // The same exception cached twice must raise one Exception event, and the metric event
            // carries its value under the "ms" key, printed as 2.
            logger.CacheException(new Exception("bad"));
            logger.CacheException(new Exception("bad"));
            Assert.Equal(new[] { "message hello", "metric Timing 2", "exception bad" }, seen);
        }
    }
}
