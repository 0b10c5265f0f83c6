/*
 * Handlers shaped for PWLogger's four events that forward each one to Application Insights through
 * one TelemetryClient. Messages become traces, exceptions become exceptions, feedback becomes an
 * event named Feedback, and custom events keep their own name and metrics. The user id, app
 * version and RevitVersion set in the constructor sit on the client context, so every item this
 * client sends carries them. Only feedback is flushed at once; the other items go out when the
 * client sends its buffer.
 */
using System.Collections.Generic;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;

namespace PropertyWizard.Logger
{
    /// <summary>
    /// Sends what PWLogger raises to Application Insights. The connection string comes from the
    /// APPLICATIONINSIGHTS_CONNECTION_STRING environment variable; with none set nothing is sent.
    /// </summary>
    internal class AzureLogger
    {
        private readonly TelemetryClient _client;

        internal AzureLogger(PWLogger logger, string userId, string appVersion, string revitVersion)
        {
            _client = new TelemetryClient(TelemetryConfiguration.CreateDefault());
            _client.Context.User.Id = userId;
            _client.Context.Component.Version = appVersion;
            // A null version is stored as an empty string.
            AddContextProperty("RevitVersion", revitVersion ?? "");
        }

        internal void AddContextProperty(string name, string value)
        {
            _client.Context.GlobalProperties[name] = value;
        }

        internal void LogMessage(object sender, MessageEventArgs e)
        {
            // The severity is converted by its numeric value, so PWSeverityLevel members reach
            // Application Insights as the SeverityLevel with the same number.
            _client.TrackTrace(e.Message, (SeverityLevel)e.Level, e.Properties);
        }

        internal void LogException(object sender, ExceptionEventArgs e)
        {
            // The properties are copied into a new dictionary, so the feedback fields are added
            // without changing the event args; null properties start an empty map.
            var properties = new Dictionary<string, string>(e.Properties ?? new Dictionary<string, string>());
            AddFeedback(properties, e.Feedback);
            _client.TrackException(e.Exception, properties);
        }

        internal void LogFeedback(object sender, FeedbackEventArgs e)
        {
            var properties = new Dictionary<string, string>(e.Properties ?? new Dictionary<string, string>());
            AddFeedback(properties, e.Feedback);
            _client.TrackEvent("Feedback", properties);
            // Flush pushes buffered telemetry now, so user feedback is sent without waiting for
            // the next batch.
            _client.Flush();
        }

        internal void LogCustomEvent(object sender, CustomEventEventArgs e)
        {
            _client.TrackEvent(e.EventName, e.Properties, e.Metrics);
        }

        private static void AddFeedback(Dictionary<string, string> properties, Abstract.IFeedback feedback)
        {
            // Without feedback the properties stay as they are; null fields are sent as empty
            // strings, so all three keys are present whenever feedback exists.
            if (feedback == null) return;
            properties["FeedbackName"] = feedback.Name ?? "";
            properties["FeedbackEmail"] = feedback.Email ?? "";
            properties["FeedbackComments"] = feedback.Comments ?? "";
        }
    }
}
