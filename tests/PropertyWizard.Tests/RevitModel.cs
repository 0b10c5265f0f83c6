/*
 * Builds a small project document for tests and wraps every edit in a committed transaction. The
 * constructor opens a new project document with a unique title, then in one transaction makes a
 * wall type carrying a Cost value and adds an author parameter to project information. AddWall and
 * SetLength go through Change, which makes a fresh Editor each time, so each call is its own
 * transaction. The static definitions are shared by every model made in the process.
 */
using Autodesk.Revit.DB;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace PropertyWizard.Tests
{
    /// <summary>
    /// A model on the Revit stand-in: walls with a length, a mark and comments, a wall type, sheets.
    /// </summary>
    public class RevitModel
    {
        /// <summary>
        /// These definitions are static, so every wall made by AddWall, in any model, gets its
        /// parameters from the same definition objects. SetLength later finds the length through
        /// the built-in id given here.
        /// </summary>
        public static readonly InternalDefinition Length = new("Length", SpecTypeId.Length, BuiltInParameter.CURVE_ELEM_LENGTH);
        public static readonly InternalDefinition Mark = new("Mark", SpecTypeId.String.Text, BuiltInParameter.ALL_MODEL_MARK);
        public static readonly InternalDefinition Comments = new("Comments", SpecTypeId.String.Text, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
        /// <summary>
        /// Cost has no built-in id. Only the wall type gets it, set to 12.5.
        /// </summary>
        public static readonly InternalDefinition Cost = new("Cost", SpecTypeId.Number);

        public Application App { get; }
        public Document Doc { get; }
        public ElementType WallType { get; }

        public RevitModel(Application app = null)
        {
            App = app ?? new Application();
            // The Guid makes each title distinct when several models share one Application.
            Doc = App.NewProjectDocument("Model " + Guid.NewGuid());
            // The type and the author parameter are made in one transaction, and the type returned
            // from the lambda becomes WallType.
            WallType = Change(() =>
            {
                var type = new ElementType(Doc, BuiltInCategory.OST_Walls, "Basic Wall 200");
                type.AddParameter(Cost).Set(12.5);
                Doc.ProjectInformation.AddParameter(new InternalDefinition("Author", SpecTypeId.String.Text, BuiltInParameter.PROJECT_AUTHOR)).Set("Ada");
                return type;
            });
        }

        public T Change<T>(Func<T> change) => new Editor(Doc).Change(change);

        public void Change(Action change) => new Editor(Doc).Change(change);

        /// <summary>
        /// Makes changes to a model in a transaction, as a user does.
        /// </summary>
        public class Editor
        {
            private readonly Document _doc;
            public Editor(Document doc) { _doc = doc; }

            /// <summary>
            /// If change throws, Commit is skipped and the using block disposes the transaction
            /// uncommitted.
            /// </summary>
            public T Change<T>(Func<T> change)
            {
                using var t = new Transaction(_doc, "test");
                t.Start();
                T result = change();
                t.Commit();
                return result;
            }

            /// <summary>
            /// Wraps the action as a function returning 0, so both overloads share one transaction
            /// path.
            /// </summary>
            public void Change(Action change) => Change(() => { change(); return 0; });
        }

        /// <summary>
        /// Mark defaults to an empty string. Comments is attached but given no value.
        /// </summary>
        public Element AddWall(double lengthInFeet, string mark = "") => Change(() =>
        {
            var wall = new Element(Doc, BuiltInCategory.OST_Walls, "Wall");
            wall.AddParameter(Length).Set(lengthInFeet);
            wall.AddParameter(Mark).Set(mark);
            wall.AddParameter(Comments);
            // Pointing the wall at WallType lets type paths such as Type.Name reach the type made
            // in the constructor.
            wall.ChangeTypeId(WallType.Id);
            return wall;
        });

        public void SetLength(Element wall, double lengthInFeet) => Change(() => wall.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH).Set(lengthInFeet));
    }
}
