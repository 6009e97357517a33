// Stands in for the framework's list queries of the client (GEst.UI.Common): SelectListCommand answers the objects
// of an entity matching its criteria; SelectListByCriteriaCommand lets the user choose them in the entity's list
// (modal), at once when one object only matches and ShowOnFoundOne is off.
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;

namespace GEst.UI.Common
{
	public partial class SelectListCommand
	{
		public SelectListCommand(string entity)
		{
			Type = entity;
		}

		public string Type { get; set; }

		public ILexem Criteria { get; set; }

		/// <summary>Attributes to load with the objects; objects here are whole, so it only records them.</summary>
		public PathsCollection PropsCriteria { get; private set; }

		public void SetPropsCriteria(PathsCollection paths)
		{
			PropsCriteria = paths;
		}

		public List<BaseObject> Execute()
		{
			return new Query(Type) { Condition = Criteria }.Run().ToList();
		}
	}

	public partial class SelectListByCriteriaCommand
	{
		public string Caption { get; set; }
		public string Type { get; set; }
		public string ListType { get; set; }
		public string ColorProperty { get; set; }
		public bool GenerateCheckBox { get; set; }
		public bool ShowOnFoundOne { get; set; }
		/// <summary>The user's own narrowing of the list, offered beside Criteria.</summary>
		public ILexem UserCriteria { get; set; }
		public ILexem Criteria { get; set; }

		/// <summary>The chosen objects; null when the choice is cancelled.</summary>
		public List<BaseObject> Execute()
		{
			BaseObject chosen = ExecuteSingle();
			return chosen == null ? null : new List<BaseObject> { chosen };
		}

		/// <summary>The chosen object; null when none is chosen.</summary>
		public BaseObject ExecuteSingle()
		{
			List<BaseObject> found = new Query(Type) { Condition = Criteria }.Run().ToList();
			if (found.Count == 1 && !ShowOnFoundOne)
				return found[0];
			var parameters = new StandardListFormParameters { Entity = ListType ?? Type, Title = Caption, Condition = Criteria };
			return GEst.Processes.UI.OpenListProcess.OpenListModal(parameters) as BaseObject;
		}
	}
}
