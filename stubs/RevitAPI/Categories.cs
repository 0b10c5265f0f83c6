// Stand-in for the Revit API: the categories of a model.
using System.Collections;

namespace Autodesk.Revit.DB
{
    public class Category
    {
        /// <summary>
        /// The categories every model of the stand-in has: id, English name, type, tag or not.
        /// </summary>
        internal static readonly (BuiltInCategory Id, string Name, CategoryType Type, bool IsTag)[] Standard =
        {
            (BuiltInCategory.OST_Walls, "Walls", CategoryType.Model, false),
            (BuiltInCategory.OST_Windows, "Windows", CategoryType.Model, false),
            (BuiltInCategory.OST_Doors, "Doors", CategoryType.Model, false),
            (BuiltInCategory.OST_Floors, "Floors", CategoryType.Model, false),
            (BuiltInCategory.OST_Furniture, "Furniture", CategoryType.Model, false),
            (BuiltInCategory.OST_GenericModel, "Generic Models", CategoryType.Model, false),
            (BuiltInCategory.OST_Rooms, "Rooms", CategoryType.Model, false),
            (BuiltInCategory.OST_ElectricalEquipment, "Electrical Equipment", CategoryType.Model, false),
            (BuiltInCategory.OST_Levels, "Levels", CategoryType.Annotation, false),
            (BuiltInCategory.OST_DoorTags, "Door Tags", CategoryType.Annotation, true),
            (BuiltInCategory.OST_Sheets, "Sheets", CategoryType.Annotation, false),
            (BuiltInCategory.OST_Views, "Views", CategoryType.Internal, false),
            (BuiltInCategory.OST_TitleBlocks, "Title Blocks", CategoryType.Internal, false),
            (BuiltInCategory.OST_Assemblies, "Assemblies", CategoryType.Internal, false),
            (BuiltInCategory.OST_ProjectInformation, "Project Information", CategoryType.Internal, false),
        };

        internal Category(BuiltInCategory id, string name, CategoryType type, bool isTag)
        {
            Id = new ElementId(id);
            Name = name;
            CategoryType = type;
            IsTagCategory = isTag;
        }

        public ElementId Id { get; }
        public string Name { get; }
        public CategoryType CategoryType { get; }
        public bool IsTagCategory { get; }

        public static Category GetCategory(Document document, BuiltInCategory categoryId) => document.Settings.Categories.get_Item(categoryId);
    }

    public class Categories : IEnumerable<Category>
    {
        private readonly List<Category> _categories;

        internal Categories()
        {
            // Every model in this stub gets its own copies of the same fifteen categories with
            // English names. A Revit model has far more categories, and their names follow the
            // language Revit runs in.
            _categories = Category.Standard.Select(c => new Category(c.Id, c.Name, c.Type, c.IsTag)).ToList();
        }

        public Category get_Item(BuiltInCategory categoryId) => _categories.FirstOrDefault(c => c.Id.Value == (long)categoryId);

        public Category get_Item(string name) => _categories.FirstOrDefault(c => c.Name == name);

        public bool Contains(string name) => _categories.Any(c => c.Name == name);

        public IEnumerator<Category> GetEnumerator() => _categories.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public class CategorySet : IEnumerable<Category>
    {
        private readonly List<Category> _categories = new();
        public bool Insert(Category category)
        {
            if (category == null || _categories.Contains(category)) return false;
            _categories.Add(category);
            return true;
        }
        public bool Contains(Category category) => _categories.Any(c => c.Id == category?.Id);
        public IEnumerator<Category> GetEnumerator() => _categories.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
