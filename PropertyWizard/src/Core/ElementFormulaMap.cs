/*
 * Keeps an in-memory collection of relations, each linking a source element id and a formula guid
 * to a target element id. It lets the dependent targets be found when a source changes. UpdateMap
 * syncs one formula-target pair with its current sources, GetElementsToUpdate looks up by source,
 * and the other methods remove by formula or append relations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using IPropertyWizard;

namespace PropertyWizard.Core
{
  internal class ElementFormulaMap : IElementFormulaMap
  {
    Collection<ElementFormulaRelation> _relations = new Collection<ElementFormulaRelation>();

    public IEnumerable<ElementFormulaRelation> GetRelations()
    {
      return _relations;
    }

    /// <summary>
    /// Returns only the source ids whose relations were newly added. The queries are lazy: the
    /// delete list is copied before removal. Each unmapped source is checked against the live
    /// collection as it is iterated, so a repeated id is added once. For sources ["a","a"] with
    /// none existing, the first "a" is added and the second is then found and skipped.
    /// </summary>
    public IEnumerable<string> UpdateMap(Guid formulaGuid, string targetElementUniqueId, IEnumerable<string> sourceElementUniqueId)
    {
      // find all setting relations for the target
      IEnumerable<ElementFormulaRelation> targetRelations = _relations.
              Where(rel => rel._formulaGuid == formulaGuid && rel._targetElementUniqueId == targetElementUniqueId);

      // find relations to delete
      IEnumerable<ElementFormulaRelation> relationsToDelete = targetRelations.Where(rel => !sourceElementUniqueId.Contains(rel._sourceElementUniqueId));

      // find source guids that already exist
      var existingSourceGuids = targetRelations.Select(rel => rel._sourceElementUniqueId);

      // find source elements we don't have a relation for
      var unmappedSources = sourceElementUniqueId.Where(guid => !existingSourceGuids.Contains(guid));

      // delete relations we don't need anymore
      foreach (var relation in relationsToDelete.ToList())
      {
        _relations.Remove(relation);
      }

      // add new ones we've discovered
      var retVal = new List<string>();
      foreach (var sourceGuid in unmappedSources)
      {
        var relation = new ElementFormulaRelation(sourceGuid, formulaGuid, targetElementUniqueId);
        _relations.Add(relation);
        retVal.Add(sourceGuid);
      }

      return retVal;
    }

    /// <summary>
    /// The result is a deferred query, so it reflects the collection when enumerated.
    /// </summary>
    public IEnumerable<ElementFormulaRelation> GetElementsToUpdate(string sourceElementUniqueId)
    {
      // find all relations for the source
      IEnumerable<ElementFormulaRelation> relationsForSource = _relations.
              Where(rel => sourceElementUniqueId == rel._sourceElementUniqueId);

      return relationsForSource;
    }

    public void DeleteRelationsForFormula(Guid formulaGuid)
    {
      IEnumerable<ElementFormulaRelation> relationsForFormula = _relations.Where(rel => rel._formulaGuid == formulaGuid);

      // Copied first, since removing while enumerating the live query would break the enumeration.
      foreach (var relation in relationsForFormula.ToList())
      {
        _relations.Remove(relation);
      }
    }

    /// <summary>
    /// Appends as given, with no duplicate check.
    /// </summary>
    public void AddRelations(IEnumerable<ElementFormulaRelation> relations)
    {
      foreach (var relation in relations)
      {
        _relations.Add(relation);
      }
    }
  }
}
