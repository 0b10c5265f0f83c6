/*
 * Provides the extensible-storage schema for the saved document version record, registering it on
 * first use and reusing it afterwards.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;

namespace PWRevit;

internal static class DocVersionSchema
{
    static private readonly Guid _DocVersionSchemaV1 = new Guid("{b5f8a102-0d0d-42cf-9f67-a0870dee3cd1}");

    public static Schema GetSchema()
    {
        // Lookup finds a schema already registered under this GUID, so the builder runs only when
        // none exists; the field names must match those the version store reads and writes.
        Schema schema = Schema.Lookup(_DocVersionSchemaV1);
        if (schema != null) return schema;

        SchemaBuilder builder = new SchemaBuilder(_DocVersionSchemaV1);
        builder.SetSchemaName("DocVersionV1");
        builder.AddSimpleField("VersionGuid", typeof(Guid));
        builder.AddSimpleField("NumberOfSaves", typeof(int));
        return builder.Finish();
    }
}
