/*
 * Stores formulas in a Revit document as DataStorage elements, each carrying one entity of
 * FormulaSchema. An in-memory map from formula Id to element is rebuilt from the document on
 * construction and on RefreshRecords. Add, update and delete each run in their own transaction and
 * keep the map in step, and reads turn entities back into IFormula objects through the factory.
 */
using Autodesk.Revit.DB.ExtensibleStorage;

using IPropertyWizard;

namespace PWRevit;

internal class FormulasStore : IFormulasStore
{
	private readonly Autodesk.Revit.DB.Document _dbDoc;
	private readonly IFormulaFactory _formulaFactory;

	/// <summary>
	/// Holds only DataStorage elements whose entity for _schema is valid, keyed by the ID field
	/// stored in that entity.
	/// </summary>
	private readonly Dictionary<Guid, Autodesk.Revit.DB.Element> _dataStorageElements = new();

	private readonly Schema _schema = FormulaSchema.GetSchema();

	internal FormulasStore(Autodesk.Revit.DB.Document dbDoc, IFormulaFactory formulaFactory)
	{
		_dbDoc = dbDoc;
		_formulaFactory = formulaFactory;

		InitDataStorageElements();
	}

	public void RefreshRecords()
	{
		InitDataStorageElements();
	}

	public void AddFormula(IFormula f)
	{
		// The duplicate check uses only the cache, so elements added to the document since the
		// last refresh are not seen.
		if (_dataStorageElements.ContainsKey(f.Id))
		{
			throw new ArgumentException("Duplicate Id");
		}

		var ele = AddFormulaToRevit(f);
		
		_dataStorageElements.Add(f.Id, ele);
	}

	public void UpdateFormula(IFormula f)
	{
		// Throws InvalidOperationException for an unknown Id before any transaction is opened.
		var ele = GetElementByGuid(f.Id);
		
		using (var t = new Autodesk.Revit.DB.Transaction(_dbDoc, "Update PropertyWizard Formula"))
		{
			t.Start();

			var entity = CreateEntityFromFormula(f);
			// SetEntity replaces the element's existing entity for this schema, so the element and
			// its id stay the same.
			ele.SetEntity(entity);

			t.Commit();
		}
	}

	public void DeleteFormula(IFormula f)
	{
		var ele = GetElementByGuid(f.Id);
		
		using (var t = new Autodesk.Revit.DB.Transaction(_dbDoc, "Delete PropertyWizard Formula"))
		{
			t.Start();
		
			_dbDoc.Delete(ele.Id);
		
			t.Commit();
		}
		
		// The map entry is removed only after the commit, so if Delete throws, the entry remains.
		_dataStorageElements.Remove(f.Id);
	}

	public ICollection<IFormula> GetFormulas()
	{
		var list = new List<IFormula>();
		
		// Results follow dictionary enumeration order, not SortOrder.
		foreach (var kvp in _dataStorageElements)
		{
			var element = kvp.Value;
			var schemaEntity = GetSchemaEntity(element);
			var formula = GetFormulaFromEntity(schemaEntity);
			
			list.Add(formula);
		}

		return list;
	}
	
	private Autodesk.Revit.DB.Element GetElementByGuid(Guid id)
	{
		if (_dataStorageElements.TryGetValue(id, out var ele))
		{
			return ele;
		}
			
		throw new InvalidOperationException("Unrecognised Id");
	}

	private void InitDataStorageElements()
	{
		var collector =
			new Autodesk.Revit.DB.FilteredElementCollector(_dbDoc).OfClass(typeof(DataStorage));

		// Clearing first drops elements that are no longer in the document.
		_dataStorageElements.Clear();

		foreach (var e in collector)
		{
			var entity = GetSchemaEntity(e);
			// A DataStorage element without this schema returns an invalid entity and is skipped.
			if (entity.IsValid())
			{
				var guid = GetGuid(entity);

				// Add throws ArgumentException if two elements store the same ID.
				_dataStorageElements.Add(guid, e);
			}
		}
	}

	private DataStorage AddFormulaToRevit(IFormula formula)
	{
		using(var t = new Autodesk.Revit.DB.Transaction(_dbDoc, "Save PropertyWizard Formula"))
		{
			t.Start();

			var ele = DataStorage.Create(_dbDoc);

			var entity = CreateEntityFromFormula(formula);
			ele.SetEntity(entity);

			t.Commit();
			
			return ele;
		}
	}
	
	private IFormula GetFormulaFromEntity(Entity entity)
	{
		var formula = _formulaFactory.CreateFormula();
		
		formula.Id = entity.Get<Guid>("ID");
		formula.Name = entity.Get<string>("Name");
		formula.SortOrder = entity.Get<int>("SortOrder");
		formula.LastEditedUser = entity.Get<string>("LastEditedUser");
		formula.LastEditedDate = entity.Get<string>("LastEditedDate");
		formula.CategoryText = entity.Get<string>("Category");
		formula.TargetProperty = entity.Get<string>("TargetProperty");
		formula.FormulaText = entity.Get<string>("FormulaText");
		
		return formula;
	}

	private Entity CreateEntityFromFormula(IFormula formula)
	{
		if (formula == null)
		{
			throw new ArgumentNullException("formula is null");
		}

		var entity = new Entity(FormulaSchema.GetSchema());

		entity.Set<Guid>("ID", formula.Id);
		// Null strings are saved as empty strings, so a formula with a null Name reloads with Name
		// "".
		entity.Set<string>("Name", formula.Name ?? "");
		entity.Set<int>("SortOrder", formula.SortOrder);
		entity.Set<string>("LastEditedUser", formula.LastEditedUser ?? "");
		entity.Set<string>("LastEditedDate", formula.LastEditedDate ?? "");
		entity.Set<string>("Category", formula.CategoryText ?? "");
		entity.Set<string>("TargetProperty", formula.TargetProperty ?? "");
		entity.Set<string>("FormulaText", formula.FormulaText ?? "");

		return entity;
	}

	private Entity GetSchemaEntity(Autodesk.Revit.DB.Element ele)
	{
		return ele.GetEntity(_schema);
	}
	
	private Guid GetGuid(Entity entity)
	{
		return entity.Get<Guid>("ID");
	}
}
