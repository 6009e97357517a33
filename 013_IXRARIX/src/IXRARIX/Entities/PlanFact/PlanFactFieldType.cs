using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Description;
using IXRARIX.Entities.PlanFact;

namespace IXRARIX.Entities.PlanFact
{
	/// <summary>
	/// Role of a plan/fact attribute of ITEM_PLAN/ITEM_FACT (its Custom["PlanFactFieldType"], names joined by
	/// commas); section attributes carry their section in Custom["PlanSectionID"] and their field in
	/// Custom["FieldName"].
	/// </summary>
	[Flags]
	public enum PlanFactFieldType
	{
		Value = 1,
		GroupValue = 2,
		MaxValue = 4,
		Rest = 8,
		TariffCriterion = 16,
		SectionValue = 32,
		SectionTariffCriterion = 64
	}
}

namespace IXRARIX.Entities
{
	/// <summary>The plan/fact attributes of a description, by role and section.</summary>
	public static class PlanFactAttributes
	{
		public const string cPlanFactFieldType = "PlanFactFieldType";
		public const string cPlanSectionID = "PlanSectionID";
		public const string cFieldName = "FieldName";

		static bool IsOfType(IAttributeDescription ad, PlanFactFieldType type)
		{
			PlanFactFieldType adType;
			string value = ad.Custom[cPlanFactFieldType];
			return value != null && Enum.TryParse(value, out adType) && (adType & type) != 0;
		}

		/// <summary>Attributes of the role(s) that belong to no section.</summary>
		public static IEnumerable<IAttributeDescription> GetPlanFactAttributes(this IObjectDescription od, PlanFactFieldType type)
		{
			return od.Attributes.Where(ad => ad.Custom[cPlanSectionID] == null && IsOfType(ad, type));
		}

		/// <summary>The attribute of the role(s) named so.</summary>
		public static IEnumerable<IAttributeDescription> GetPlanFactAttributes(this IObjectDescription od, string name, bool ignoreCase, PlanFactFieldType type)
		{
			return od.GetPlanFactAttributes(type).Where(ad => string.Equals(ad.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
		}

		/// <summary>Attributes of the role(s) that belong to the section.</summary>
		public static IEnumerable<IAttributeDescription> GetSectionAttributes(this IObjectDescription od, Guid planSectionID, PlanFactFieldType type)
		{
			string section = planSectionID.ToString();
			return od.Attributes.Where(ad => string.Equals(ad.Custom[cPlanSectionID], section, StringComparison.OrdinalIgnoreCase) && IsOfType(ad, type));
		}

		/// <summary>The section's attribute of the role(s) for the field.</summary>
		public static IEnumerable<IAttributeDescription> GetSectionAttributes(this IObjectDescription od, Guid planSectionID, string fieldName, bool ignoreCase, PlanFactFieldType type)
		{
			return od.GetSectionAttributes(planSectionID, type).Where(ad => string.Equals(ad.Custom[cFieldName], fieldName, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
		}
	}
}
