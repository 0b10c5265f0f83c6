// Stand-in for the Revit API: the arguments of the application and document events.
namespace Autodesk.Revit.DB.Events
{
    public enum RevitAPIEventStatus
    {
        Succeeded = 0
    }

    public class ApplicationInitializedEventArgs : EventArgs { }

    public class DocumentOpenedEventArgs : EventArgs
    {
        internal DocumentOpenedEventArgs(Document document, RevitAPIEventStatus status) { Document = document; Status = status; }
        public Document Document { get; }
        public RevitAPIEventStatus Status { get; }
    }

    public class DocumentCreatedEventArgs : EventArgs
    {
        internal DocumentCreatedEventArgs(Document document, RevitAPIEventStatus status) { Document = document; Status = status; }
        public Document Document { get; }
        public RevitAPIEventStatus Status { get; }
    }

    public class DocumentSavingEventArgs : EventArgs
    {
        internal DocumentSavingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentSynchronizedWithCentralEventArgs : EventArgs
    {
        internal DocumentSynchronizedWithCentralEventArgs(Document document, RevitAPIEventStatus status) { Document = document; Status = status; }
        public Document Document { get; }
        public RevitAPIEventStatus Status { get; }
    }

    public class DocumentClosingEventArgs : EventArgs
    {
        internal DocumentClosingEventArgs(Document document, int documentId) { Document = document; DocumentId = documentId; }
        public Document Document { get; }
        public int DocumentId { get; }
    }

    public class DocumentClosedEventArgs : EventArgs
    {
        internal DocumentClosedEventArgs(int documentId, RevitAPIEventStatus status) { DocumentId = documentId; Status = status; }
        public int DocumentId { get; }
        public RevitAPIEventStatus Status { get; }
    }
}
