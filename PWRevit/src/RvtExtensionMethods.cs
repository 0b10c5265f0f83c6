using Autodesk.Revit.DB;

namespace PWRevit
{
    /// <summary>
    /// Simple extension methods.
    /// </summary>
    public static class RvtExtensionMethods
    {
        /// <summary>
        /// Converts the Category Id to a Built-In Category.
        /// </summary>
        /// <param name="cat"></param>
        /// The Category object we're extending
        /// <returns></returns>
        /// The <code>BuiltInCategory</code> that corresponds
        /// to the <code>Category</code> object.
        public static BuiltInCategory BuiltInCategory(this Category cat)
        {
            // Category ids of built-in categories are the enum values; a user category's id gives
            // a value outside the enum.
            return (BuiltInCategory)cat.Id.IntegerValue;
        }
    }
}
