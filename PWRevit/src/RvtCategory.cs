/*
 * Wraps a Revit Category as an ICategory, holding the instance set by the constructor.
 */
using IPropertyWizard;

namespace PWRevit;

internal class RvtCategory : ICategory
{
	private Autodesk.Revit.DB.Category _category;
	
	internal RvtCategory(Autodesk.Revit.DB.Category category)
	{
		_category = category;
	}
}
