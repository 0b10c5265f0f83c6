/*
 * Implements IAddInId with only a parameterless constructor and no members of its own.
 */
using Autodesk.Revit.DB;

using IPropertyWizard;

namespace PWRevit;

public class RvtAddInId : IAddInId
{
	public RvtAddInId()
	{
	}
}
