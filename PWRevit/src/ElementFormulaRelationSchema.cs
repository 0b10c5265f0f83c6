/*
 * Provides the extensible-storage schema for one element-to-formula relation, holding source and
 * target elements as unique-id strings and the formula as a GUID; it is registered once and then
 * found by Lookup.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;

namespace PWRevit;

internal static class ElementFormulaRelationSchema
{
    static private readonly Guid _SchemaGuidV1 = new Guid("{e36cdfa7-92f2-4dba-838d-0de51de335be}");

    public static Schema GetSchema()
    {
        Schema schema = Schema.Lookup(_SchemaGuidV1);
        if (schema != null) return schema;

        SchemaBuilder builder = new SchemaBuilder(_SchemaGuidV1);
        builder.SetSchemaName("ElementFormulaRelationV1");
        builder.AddSimpleField("SourceElementUniqueId", typeof(string));
        builder.AddSimpleField("FormulaGuid", typeof(Guid));
        builder.AddSimpleField("TargetElementUniqueId", typeof(string));
        return builder.Finish();
    }
}
