/*
 * Persists the element-formula map in the document as one DataStorage element per relation, each
 * carrying a single entity of the relation schema. Reading turns every DataStorage with a valid
 * entity into a relation; storing replaces the whole map inside one transaction by deleting every
 * such element and creating fresh ones.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using IPropertyWizard;
using System.Collections.Generic;

namespace PWRevit;

internal class ElementFormulaRelationStore
{
    private readonly Autodesk.Revit.DB.Document _dbDoc;
    private readonly Dictionary<System.Guid, Element> _dataStorageElements = [];

    /// <summary>
    /// Fetching the schema at construction registers it, if needed, before any read or write uses
    /// it.
    /// </summary>
    private readonly Schema _schema = ElementFormulaRelationSchema.GetSchema();
    internal ElementFormulaRelationStore(Autodesk.Revit.DB.Document dbDoc)
    {
        _dbDoc = dbDoc;
    }

    private Entity GetSchemaEntity(Element ele)
    {
        return ele.GetEntity(_schema);
    }

    internal IEnumerable<IPropertyWizard.ElementFormulaRelation> ReadElementFormulaMap()
    {
        List<IPropertyWizard.ElementFormulaRelation> result = [];
        FilteredElementCollector Collector = new FilteredElementCollector(_dbDoc)
                       .OfClass(typeof(DataStorage));
        _dataStorageElements.Clear();
        foreach (Element ele in Collector)
        {
            Entity ent = GetSchemaEntity(ele);
            // Elements without a relation entity, such as the document version record, give an
            // invalid entity and are skipped; with none found the result is empty.
            if (ent.IsValid())
            {
                result.Add(GetElementFormulaRelationFromEntity(ent));
            }
        }
        return result;
    }

    private IPropertyWizard.ElementFormulaRelation GetElementFormulaRelationFromEntity(Entity ent)
    {
        return new IPropertyWizard.ElementFormulaRelation(
            ent.Get<string>("SourceElementUniqueId"),
            ent.Get<System.Guid>("FormulaGuid"),
            ent.Get<string>("TargetElementUniqueId"));
    }

    internal void StoreElementFormulaMap(IEnumerable<IPropertyWizard.ElementFormulaRelation> relations)
    {
        FilteredElementCollector Collector = new FilteredElementCollector(_dbDoc)
                       .OfClass(typeof(DataStorage));

        // Matching elements are gathered into a list before the transaction so deletion does not
        // change the document while the collector is still being enumerated.
        List <Element> oldElementFormulaList = [];
        foreach (Element ele in Collector)
        {
            if (GetSchemaEntity(ele).IsValid())
            {
                oldElementFormulaList.Add(ele);
            }
        }

        using (Transaction trans = new Transaction(_dbDoc, "Store ElementFormulaMap"))
        {
            trans.Start();

            foreach (Element ele in oldElementFormulaList)
            {
                _dbDoc.Delete(ele.Id);
            }

            // No deduplication happens: each relation, duplicates included, gets its own
            // DataStorage. For example three stored relations and two new ones end as three
            // deletions and two creations; an empty input leaves no relations stored.
            foreach (IPropertyWizard.ElementFormulaRelation relation in relations)
            {
                Entity entity = CreateEntityFromElementFormulaRelation(relation);
                DataStorage dataStorage = DataStorage.Create(_dbDoc);
                dataStorage.SetEntity(entity);
            }

            trans.Commit();
        }
    }

    private Entity CreateEntityFromElementFormulaRelation(IPropertyWizard.ElementFormulaRelation relation)
    {
        Entity entity = new Entity(_schema);
        entity.Set<string>("SourceElementUniqueId", relation._sourceElementUniqueId);
        entity.Set<System.Guid>("FormulaGuid", relation._formulaGuid);
        entity.Set<string>("TargetElementUniqueId", relation._targetElementUniqueId);
        return entity;

    }
}
