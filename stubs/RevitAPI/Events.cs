// Stand-in for the Revit API: the arguments of the application and document events. Every event
// of the stand-in succeeds.
namespace Autodesk.Revit.DB.Events
{
    public enum RevitAPIEventStatus
    {
        /// <summary>
        /// Revit also has failure and cancellation states, which events here never report.
        /// </summary>
        Succeeded = 0
    }

    public class ApplicationInitializedEventArgs : EventArgs { }

    public class DocumentOpenedEventArgs : EventArgs
    {
        internal DocumentOpenedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
        public RevitAPIEventStatus Status => RevitAPIEventStatus.Succeeded;
    }

    public class DocumentCreatedEventArgs : EventArgs
    {
        internal DocumentCreatedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
        public RevitAPIEventStatus Status => RevitAPIEventStatus.Succeeded;
    }

    public class DocumentSavingEventArgs : EventArgs
    {
        internal DocumentSavingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentSynchronizedWithCentralEventArgs : EventArgs
    {
        internal DocumentSynchronizedWithCentralEventArgs(Document document) { Document = document; }
        public Document Document { get; }
        public RevitAPIEventStatus Status => RevitAPIEventStatus.Succeeded;
    }

    public class DocumentClosingEventArgs : EventArgs
    {
        internal DocumentClosingEventArgs(Document document, int documentId) { Document = document; DocumentId = documentId; }
        public Document Document { get; }
        public int DocumentId { get; }
    }

    public class DocumentClosedEventArgs : EventArgs
    {
        internal DocumentClosedEventArgs(int documentId) { DocumentId = documentId; }
        public int DocumentId { get; }
        public RevitAPIEventStatus Status => RevitAPIEventStatus.Succeeded;
    }
}
