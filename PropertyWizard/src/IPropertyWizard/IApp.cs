/*
 * Core application contract: shared services, the open and synch check switches, startup, and
 * handlers the host calls as a document is opened, saved, synchronized and closed. Saving, closing
 * and closed documents are passed by hash code only, while new, opened and synchronized ones pass
 * the document itself.
 */
namespace IPropertyWizard
{
    public interface IApp
    {
        ILogger Logger { get; }
        IConfig Config { get; }
        ICommandManager CommandManager { get; }
        IFormulaFactory FormulaFactory { get; }
        IRvtUpdater Updater { get; set; }
        bool OpenCheckEnabled { get; set; }
        bool SynchCheckEnabled { get; set; }
        bool OnStartup();
        void ProcessNewOrOpenedDocument(IRvtDbDoc doc);
        void ProcessSavingDocument(int docHashCode);
        void ProcessSynchronizedDocument(IRvtDbDoc doc);
        void ProcessClosingDocument(int closingDocHash);
        void ProcessClosedDocument(int closedDocHash);
        Functionality CheckEntitlement(IRvtDbDoc dbDoc);
        Functionality CheckEntitlement(bool isLoggedIn, string userId);
        void ProcessUpdate(IUpdaterData data);
    }
}
