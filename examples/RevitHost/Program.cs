// Revit's part of running PropertyWizard, on the Revit stand-in: a user's model, the add-in loaded
// from its manifest, the model opened, its commands run from External Tools, an edit, Revit's idle time in
// which the add-in writes, then save, synchronize, close and shut down.
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;

namespace RevitHost;

public static class Program
{
    static readonly InternalDefinition Length = new("Length", SpecTypeId.Length, BuiltInParameter.CURVE_ELEM_LENGTH);
    static readonly InternalDefinition Comments = new("Comments", SpecTypeId.String.Text, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);

    [STAThread]
    public static int Main()
    {
        var revit = new Application();
        ExternalEvent.Host = revit;
        Application.SignIn("revit-user");
        Console.WriteLine($"{revit.VersionName} (stand-in) started; user signed in.");

        string path = CreateModel(revit);
        Console.WriteLine($"Model {path}: 3 walls, a sheet, PropertyWizard switched on, one formula stored.");

        // Revit reads the manifest and creates the application class it names.
        var addIns = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "PWRevit.addin")).Root.Elements("AddIn").ToList();
        XElement addIn = addIns.Single(a => (string)a.Attribute("Type") == "Application");
        string assembly = Path.Combine(AppContext.BaseDirectory, addIn.Element("Assembly").Value);
        string className = addIn.Element("FullClassName").Value;
        var uiApp = new UIControlledApplication(revit, new AddInId(Guid.Parse(addIn.Element("ClientId").Value)));
        IExternalApplication extApp;
        Result started;
        try
        {
            Console.WriteLine($"Loading {className} from {Path.GetFileName(assembly)} ...");
            extApp = (IExternalApplication)Assembly.LoadFrom(assembly).CreateInstance(className);
            started = extApp.OnStartup(uiApp);
        }
        catch (Exception e)
        {
            Console.WriteLine("The add-in could not start: " + e.GetBaseException().Message);
            Console.WriteLine("Its windows, its DispatcherTimer (WPF) and its ribbon icons (System.Drawing) load only on Windows.");
            return 1;
        }
        if (started != Result.Succeeded)
        {
            Console.WriteLine("OnStartup returned " + started + ": Revit leaves the add-in out.");
            return 1;
        }
        revit.FinishStartup();
        foreach (RibbonPanel panel in uiApp.GetRibbonPanels())
        {
            Console.WriteLine($"Ribbon panel {panel.Title}: " + string.Join(", ", panel.GetItems().Select(i => i.Name)));
        }

        Document doc = revit.OpenDocumentFile(path);
        // Revit lists the manifest's commands under External Tools; each is run once.
        foreach (XElement command in addIns.Where(a => (string)a.Attribute("Type") == "Command"))
        {
            RunCommand(revit, Path.Combine(AppContext.BaseDirectory, command.Element("Assembly").Value), command.Element("FullClassName").Value);
        }

        Element wall = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Walls).WhereElementIsNotElementType().First();
        Edit(doc, () => wall.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH).Set(25.0));
        Console.WriteLine($"Wall {wall.Id} lengthened to 25 ft.");
        Idle();

        foreach (Element w in new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Walls).WhereElementIsNotElementType())
        {
            Console.WriteLine($"Wall {w.Id}: Comments = {w.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString()}");
        }

        doc.Save();
        doc.SynchronizeWithCentral();
        doc.Close();
        Console.WriteLine("Model saved, synchronized and closed; OnShutdown: " + extApp.OnShutdown(uiApp));
        return 0;
    }

    /// <summary>
    /// What the user built before: walls with a length and comments, a sheet, the shared parameter
    /// that switches PropertyWizard on, and a formula kept in the model as PropertyWizard keeps it.
    /// </summary>
    static string CreateModel(Application revit)
    {
        Document doc = revit.NewProjectDocument("Example");
        doc.IsWorkshared = true;
        Edit(doc, () =>
        {
            foreach (double feet in new[] { 10.0, 15.5, 20.0 })
            {
                var wall = new Element(doc, BuiltInCategory.OST_Walls, "Basic Wall");
                wall.AddParameter(Length).Set(feet);
                wall.AddParameter(Comments);
            }
            new ViewSheet(doc, "A101", "Plans");

            revit.SharedParametersFilename = Path.Combine(AppContext.BaseDirectory, "PropertyWizardParams.txt");
            Definition enabled = revit.OpenSharedParameterFile().Groups["PropertyWizard"].Definitions["PropertyWizard Enabled"];
            CategorySet categories = revit.Create.NewCategorySet();
            categories.Insert(Category.GetCategory(doc, BuiltInCategory.OST_ProjectInformation));
            doc.ParameterBindings.Insert(enabled, revit.Create.NewInstanceBinding(categories), GroupTypeId.General);
            doc.ProjectInformation.GetParameters("PropertyWizard Enabled")[0].Set(1);

            var builder = new SchemaBuilder(new Guid("2ABC3329-0AC4-4020-8DE7-59F4F8E05E7E"));
            builder.SetSchemaName("FormulaInfoV1");
            foreach (string field in new[] { "Name", "LastEditedUser", "LastEditedDate", "Category", "TargetProperty", "FormulaText" })
            {
                builder.AddSimpleField(field, typeof(string));
            }
            builder.AddSimpleField("ID", typeof(Guid));
            builder.AddSimpleField("SortOrder", typeof(int));
            var formula = new Entity(builder.Finish());
            formula.Set("ID", Guid.NewGuid());
            formula.Set("Category", "Walls");
            formula.Set("TargetProperty", "Comments");
            formula.Set("FormulaText", "strcat(\"Length: \", Length)");
            DataStorage.Create(doc).SetEntity(formula);
        });
        doc.Save();
        doc.Close();
        return doc.PathName;
    }

    static void Edit(Document doc, Action change)
    {
        using var t = new Transaction(doc, "Edit");
        t.Start();
        change();
        t.Commit();
    }

    /// <summary>
    /// A click on an External Tools entry: the command class is created and run on the active model.
    /// </summary>
    static void RunCommand(Application revit, string assembly, string className)
    {
        var command = (IExternalCommand)Assembly.LoadFrom(assembly).CreateInstance(className);
        string message = "";
        Result result = command.Execute(new ExternalCommandData(new UIApplication(revit)), ref message, new ElementSet());
        Console.WriteLine($"{className}: {result}");
    }

    /// <summary>
    /// Revit's idle time: its message loop runs, so the add-in's timer raises the external event
    /// that writes the queued results.
    /// </summary>
    static void Idle()
    {
#if WPF
        var frame = new System.Windows.Threading.DispatcherFrame();
        var stop = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
        stop.Tick += (s, e) => { stop.Stop(); frame.Continue = false; };
        stop.Start();
        System.Windows.Threading.Dispatcher.PushFrame(frame);
#endif
    }
}
