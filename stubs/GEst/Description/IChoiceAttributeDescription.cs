// Stands in for the framework's choice and enum attribute descriptions (GEst.Description): a choice's values and
// their texts (the constants of the entity class's nested _<attribute> class: _1 = 1 has the text "1"), and an enum
// attribute (a link to RaldaVia.ENUMS) with its enum type (ENUM_TYPES.Name: the attribute's name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GEst.Common.Fields;
using GEst.Description;

namespace GEst.Description
{
	public partial interface IAttribute
	{
		string Description { get; }
	}

	public partial interface IAttributeDescription
	{
		bool IsEnum { get; }
	}

	public partial interface IChoiceAttributeDescription : IAttributeDescription
	{
		string GetString(int value);
	}

	public partial interface IChoiceAttribute
	{
		IEnumerator<KeyValuePair<int, string>> Pairs { get; }
	}

	public partial interface IEnumAttributeDescription : IAttributeDescription
	{
		string EnumType { get; }
	}
}

namespace GEst.EntityDescription
{
	public abstract partial class AttributeDescription
	{
		public bool IsEnum { get { return this is IEnumAttributeDescription; } }
	}

	public partial class ChoiceAttributeDescription : ValueAttributeDescription, IChoiceAttributeDescription, IChoiceAttribute
	{
		public ChoiceAttributeDescription(ObjectDescription owner, string name) : base(owner, name, typeof(ChoiceField)) { }

		public IEnumerator<KeyValuePair<int, string>> Pairs
		{
			get
			{
				Type values = null;
				for (Type type = ((ObjectDescription)Owner).EntityType; type != null && values == null; type = type.BaseType)
					values = type.GetNestedType("_" + Name, BindingFlags.Public | BindingFlags.NonPublic);
				var pairs = values == null ? new List<KeyValuePair<int, string>>()
					: values.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int))
						.Select(f => new KeyValuePair<int, string>((int)f.GetRawConstantValue(), f.Name.TrimStart('_'))).ToList();
				return pairs.GetEnumerator();
			}
		}

		public string GetString(int value)
		{
			for (var pairs = Pairs; pairs.MoveNext();)
				if (pairs.Current.Key == value)
					return pairs.Current.Value;
			return value.ToString();
		}
	}

	public partial class EnumAttributeDescription : ParentAttributeDescription, IEnumAttributeDescription
	{
		public EnumAttributeDescription(ObjectDescription owner, string name) : base(owner, name, typeof(RaldaVia.Entities.ENUMS)) { }

		public string EnumType { get { return Name; } }
	}
}
