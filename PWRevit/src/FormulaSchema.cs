/*
 * Returns the extensible storage schema that holds one formula record per entity. It reuses a
 * schema already registered under the fixed GUID, or otherwise builds one with eight simple
 * fields.
 */
using Autodesk.Revit.DB.ExtensibleStorage;

namespace PWRevit;

internal static class FormulaSchema
{
	#region Data
	
	// Versioning the schema allow us to maintain backwards compatibility
	private static readonly Guid _SchemaGuidV1 = new Guid("{2ABC3329-0AC4-4020-8DE7-59F4F8E05E7E}");
	
	#endregion

	public static Schema GetSchema()
	{
		var schema = Schema.Lookup(_SchemaGuidV1);
		// Looking the GUID up first means a schema already registered in the session is reused
		// rather than built a second time.
		if (schema != null) { return schema; }

		var sb = new SchemaBuilder(_SchemaGuidV1);

		sb.SetSchemaName("FormulaInfoV1");

		// These field names must match the strings used by Entity.Get and Entity.Set in
		// FormulasStore.
		sb.AddSimpleField("ID", typeof(Guid));
		sb.AddSimpleField("Name", typeof(string));
		sb.AddSimpleField("SortOrder", typeof(int));
		sb.AddSimpleField("LastEditedUser", typeof(string));
		sb.AddSimpleField("LastEditedDate", typeof(string));
		sb.AddSimpleField("Category", typeof(string));
		sb.AddSimpleField("TargetProperty", typeof(string));
		sb.AddSimpleField("FormulaText", typeof(string));

		return sb.Finish();
	}
}
