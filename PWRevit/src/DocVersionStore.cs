/*
 * Records the document's current version in an extensible-storage entity on a DataStorage element,
 * and later reads it back to ask Revit which elements changed since that version.
 * StoreDocumentVersion must run before GetCurrentDocumentDifference can yield anything; until a
 * record exists the difference is null. Both the reader and the writer locate the record by
 * scanning DataStorage elements for the first one holding a valid entity of the version schema.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using IPropertyWizard;
using System.Collections.Generic;

namespace PWRevit;

internal class DocVersionStore
{
    private readonly Autodesk.Revit.DB.Document _dbDoc;

    internal DocVersionStore(Autodesk.Revit.DB.Document dbDoc)
    {
        _dbDoc = dbDoc;
    }

    private PWDocumentVersion GetDocumentVersion()
    {
        FilteredElementCollector Collector = new FilteredElementCollector(_dbDoc)
                       .OfClass(typeof(DataStorage));
        foreach (Element ele in Collector)
        {
            Entity ent = GetSchemaEntity(ele);
            // GetEntity gives an entity whose IsValid is false when the element has no data of
            // this schema, so DataStorage used by other schemas is skipped; the first match wins.
            if (ent.IsValid())
            {
                return new PWDocumentVersion(
                    ent.Get<System.Guid>("VersionGuid"),
                    ent.Get<int>("NumberOfSaves"));
            }
        }

        return null;
    }

    private DataStorage GetDataStorageElement()
    {
        FilteredElementCollector Collector = new FilteredElementCollector(_dbDoc)
                       .OfClass(typeof(DataStorage));
        foreach (Element ele in Collector)
        {
            Entity ent = GetSchemaEntity(ele);
            if (ent.IsValid())
            {
                return ele as DataStorage;
            }
        }

        return null;
    }

    public void StoreDocumentVersion()
    {
        using (Transaction trans = new Transaction(_dbDoc, "Store Document Version"))
        {
            trans.Start();

            // Reusing the existing record element means SetEntity overwrites its entity, so
            // repeated calls keep one version record instead of adding elements.
            DataStorage dataStorage = GetDataStorageElement();
            if (dataStorage == null)
            {
                dataStorage = DataStorage.Create(_dbDoc);
            }

            Entity entity = CreateEntityFromDocVersion();

            dataStorage.SetEntity(entity);

            trans.Commit();
        }
    }

    public IRvtDocumentDifference GetCurrentDocumentDifference()
    {
        PWDocumentVersion documentVersion = GetDocumentVersion();
        if (documentVersion == null)
            return null;

        DocumentDifference modifiedElementIds = _dbDoc.GetChangedElements(documentVersion.VersionGUID);

        return new RvtDocumentDifference(modifiedElementIds);
    }

    private Entity CreateEntityFromDocVersion()
    {
        DocumentVersion docVersion = Autodesk.Revit.DB.Document.GetDocumentVersion(_dbDoc);
        Entity entity = new Entity(DocVersionSchema.GetSchema());
        entity.Set<System.Guid>("VersionGuid", docVersion.VersionGUID);
        entity.Set<int>("NumberOfSaves", docVersion.NumberOfSaves);
        return entity;

    }

    private Entity GetSchemaEntity(Element ele)
    {
        return ele.GetEntity(DocVersionSchema.GetSchema());
    }
}
