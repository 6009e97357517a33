using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// A query for the selected request items or subitems (ids of the description's entity) that
		/// returns the request item's paths given: under the subitem's MedicalRequestItem for subitems.
		/// </summary>
		public static Query BuildCollectRequestItemsQuery(IObjectDescription description, IEnumerable<Guid> ids, PathsList paths)
		{
			var query = new Query(description.Name)
			{
				Condition = new Criterion(new Path(new StepString(description.PrimaryKey.Name)), new ConstOperand(ids.ToArray()), CriterionOperator.In)
			};
			var attributes = description.Name == MEDICAL_REQUEST_SUBITEM._Entity ? query.ReturnAttributes.GetCollection(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem) : query.ReturnAttributes;
			foreach (Path path in paths)
				attributes.Add(path);
			return query;
		}

		/// <summary>
		/// The request item of a request item or subitem; another object gives null, or throws when
		/// throwOnOther.
		/// </summary>
		public static MEDICAL_REQUEST_ITEM GetRequestItem(this BaseObject obj, bool throwOnOther)
		{
			if (obj is MEDICAL_REQUEST_ITEM item)
				return item;
			if (obj is MEDICAL_REQUEST_SUBITEM subitem)
				return subitem.MedicalRequestItem;
			if (throwOnOther)
				throw new ArgumentException("Ожидалась запись заявки на экспертизу: " + obj?.Description.Name);
			return null;
		}
	}
}
