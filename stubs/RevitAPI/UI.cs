// Stand-in for the Revit API's user interface (RevitAPIUI) and AdWindows. There is no Revit window:
// the ribbon is kept as data, a task dialog prints itself to standard output and reads the
// chosen button from standard input, and an external event runs its handler when raised.
using System.Collections;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class UIControlledApplication
    {
        private readonly List<RibbonPanel> _panels = new();

        public UIControlledApplication(Application application, AddInId activeAddInId)
        {
            ControlledApplication = new ControlledApplication(application);
            ActiveAddInId = activeAddInId;
        }

        public ControlledApplication ControlledApplication { get; }
        public AddInId ActiveAddInId { get; }

        public List<RibbonPanel> GetRibbonPanels() => _panels.ToList();

        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            if (_panels.Any(p => p.Name == panelName)) throw new Exceptions.ArgumentException("A panel with this name already exists.");
            var panel = new RibbonPanel(panelName);
            _panels.Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new();

        internal RibbonPanel(string name) { Name = name; Title = name; }

        public string Name { get; }
        public string Title { get; set; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            // An item whose name is already used in the panel is added again here, while Revit
            // throws ArgumentException for a duplicate item name.
            var item = itemData is PushButtonData data ? new PushButton(data) : new RibbonItem(itemData.Name);
            _items.Add(item);
            return item;
        }

        public IList<RibbonItem> GetItems() => _items.ToList();
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
    }

    public class PushButtonData : RibbonItemData
    {
        /// <summary>
        /// Only the name is kept and the text, assembly name and class name are dropped. Revit
        /// keeps them and runs the named command class when the button is pressed.
        /// </summary>
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name) { }
    }

    public class RibbonItem
    {
        internal RibbonItem(string name) { Name = name; }
        public string Name { get; }
        public string ToolTip { get; set; }
        /// <summary>
        /// The help is discarded here, while Revit attaches it to the item so that F1 opens it.
        /// </summary>
        public void SetContextualHelp(ContextualHelp contextualHelp) { }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data.Name) { }

        public System.Windows.Media.ImageSource Image { get; set; }
        public System.Windows.Media.ImageSource LargeImage { get; set; }
    }

    public enum ContextualHelpType
    {
        Url
    }

    public class ContextualHelp
    {
        /// <summary>
        /// Both arguments are ignored here, while Revit keeps the help type and path.
        /// </summary>
        public ContextualHelp(ContextualHelpType helpType, string helpPath) { }
    }

    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }
        public Application Application { get; }
        public UIDocument ActiveUIDocument => Application.ActiveDocument == null ? null : new UIDocument(Application.ActiveDocument);
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class ElementSet : IEnumerable<Element>
    {
        private readonly List<Element> _elements = new();
        public IEnumerator<Element> GetEnumerator() => _elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public enum ExternalEventRequest
    {
        Accepted
    }

    /// <summary>
    /// Revit runs a raised event's handler when it is next idle; the stand-in runs it at once,
    /// against the application last given to Host.
    /// </summary>
    public class ExternalEvent : IDisposable
    {
        private IExternalEventHandler _handler;

        private ExternalEvent(IExternalEventHandler handler) { _handler = handler; }

        /// <summary>
        /// The running application, which raised events are run against.
        /// </summary>
        public static Application Host { get; set; }

        public static ExternalEvent CreateJournalable(IExternalEventHandler handler) => new ExternalEvent(handler);

        public ExternalEventRequest Raise()
        {
            if (_handler != null && Host != null) _handler.Execute(new UIApplication(Host));
            // Accepted is returned whether or not the handler ran, while Revit can also answer
            // Pending, Denied or TimedOut.
            return ExternalEventRequest.Accepted;
        }

        public void Dispose() { _handler = null; }
    }

    public enum TaskDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Retry = 4,
        Yes = 6,
        No = 7,
        Close = 8,
        CommandLink1 = 1001,
        CommandLink2 = 1002,
        CommandLink3 = 1003,
        CommandLink4 = 1004
    }

    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Retry = 16,
        Close = 32
    }

    public enum TaskDialogCommandLinkId
    {
        CommandLink1 = 1001,
        CommandLink2 = 1002,
        CommandLink3 = 1003,
        CommandLink4 = 1004
    }

    /// <summary>
    /// Prints its title, texts and choices; the answer is a line of standard input: a command
    /// link's number, or a button's name. At the end of input the dialog is closed.
    /// </summary>
    public class TaskDialog
    {
        private readonly SortedDictionary<TaskDialogCommandLinkId, string> _commandLinks = new();

        public TaskDialog(string title) { Title = title; }

        public string Title { get; }
        public string MainInstruction { get; set; } = "";
        public string MainContent { get; set; } = "";
        public string FooterText { get; set; } = "";
        public TaskDialogResult DefaultButton { get; set; } = TaskDialogResult.None;
        public TaskDialogCommonButtons CommonButtons { get; set; } = TaskDialogCommonButtons.Close;

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent) => _commandLinks[id] = mainContent;

        public TaskDialogResult Show()
        {
            Console.WriteLine("=== " + Title + " ===");
            foreach (string text in new[] { MainInstruction, MainContent, FooterText }.Where(t => !string.IsNullOrEmpty(t)))
            {
                Console.WriteLine(text);
            }
            foreach (var link in _commandLinks)
            {
                Console.WriteLine($"  [{(int)link.Key - 1000}] {link.Value}");
            }
            var buttons = Enum.GetValues<TaskDialogCommonButtons>().Where(b => b != TaskDialogCommonButtons.None && CommonButtons.HasFlag(b)).ToList();
            if (buttons.Count > 0)
            {
                Console.WriteLine("  " + string.Join(" ", buttons.Select(b => "[" + b + "]")));
            }

            string answer = Console.In.ReadLine()?.Trim();
            if (answer == null) return TaskDialogResult.Close;
            if (int.TryParse(answer, out int n) && _commandLinks.ContainsKey((TaskDialogCommandLinkId)(1000 + n)))
                return (TaskDialogResult)(1000 + n);
            if (Enum.TryParse(answer, true, out TaskDialogResult result) && result != TaskDialogResult.None)
                return result;
            return DefaultButton != TaskDialogResult.None ? DefaultButton : TaskDialogResult.Close;
        }
    }

    public class DockablePaneId
    {
        public DockablePaneId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }

    public static class DockablePanes
    {
        public static class BuiltInDockablePanes
        {
            public static DockablePaneId ProjectBrowser { get; } = new DockablePaneId(new Guid("b4b30dd5-2a43-4bf4-9cb2-3d1e6bfc8f28"));
        }
    }

    /// <summary>
    /// There is no window here, so showing or hiding a pane draws nothing.
    /// </summary>
    public class DockablePane
    {
        public DockablePane(DockablePaneId id) { Id = id; }
        public DockablePaneId Id { get; }
        public void Show() { }
        public void Hide() { }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : EventArgs { }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual = 1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Windows
{
    /// <summary>
    /// There is no Revit main window here, so its handle is zero (no owner).
    /// </summary>
    public static class ComponentManager
    {
        public static IntPtr ApplicationWindow => IntPtr.Zero;
    }
}
