// Stand-in for the framework's attribute descriptions (GEst.EntityDescription): one per attribute-name
// constant of an entity class; the field class comes from the typed property that reads the attribute.
using System;
using System.Linq;
using System.Reflection;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;

namespace GEst.EntityDescription
{
	public abstract partial class AttributeDescription : IAttributeDescription
	{
		protected AttributeDescription(ObjectDescription owner, string name, Type fieldType)
		{
			Owner = owner;
			Name = name;
			Caption = name;
			FieldType = fieldType;
			MappingInfo = new AttributeMappingInfo { Name = name, Table = owner.MappingInfo.DefaultTable };
		}

		public string Name { get; private set; }
		public string Caption { get; set; }
		public IObjectDescription Owner { get; private set; }
		public Type FieldType { get; private set; }
		public IAttributeMappingInfo MappingInfo { get; private set; }
		public virtual bool IsRequired { get { return IsPrimaryKey; } }
		public bool IsPrimaryKey { get { return Owner.PrimaryKey == this; } }
		public virtual bool IsValue { get { return false; } }
		public bool IsChoice { get { return FieldType == typeof(ChoiceField); } }
		public virtual bool IsParent { get { return false; } }
		public virtual bool IsLink { get { return false; } }
		public virtual bool IsChild { get { return false; } }
		public bool IsLexem { get; protected set; }
		public bool IsSpread { get { return false; } }
		public bool IsCalculating { get { return false; } }
		public virtual bool IsMappedToDB { get { return !IsChild; } }
		public virtual string MetadataType { get { return null; } }

		public override string ToString()
		{
			return Owner.Name + "." + Name;
		}

		private static readonly string[] prefixes = { "ch", "a", "p", "c", "l" };
		private static readonly Type[] valueFields = { typeof(GuidField), typeof(IntField), typeof(ShortField), typeof(ByteField),
			typeof(LongField), typeof(BoolField), typeof(DateTimeField), typeof(DecimalField), typeof(DoubleField) };

		/// <summary>The description of the attribute a constant names, e.g. aName = "Name" (null if it names none).</summary>
		internal static AttributeDescription FromConstant(ObjectDescription owner, FieldInfo fi)
		{
			string value, prefix;
			if (fi.IsLiteral && fi.FieldType == typeof(string))
			{
				value = fi.GetRawConstantValue() as string;
				prefix = prefixes.FirstOrDefault(p => fi.Name == p + value);
			}
			else if (fi.IsInitOnly && fi.FieldType == typeof(GEst.Expression.StepString))
			{
				// a step named as its attribute (STEADGUID = new StepString("STEADGUID")) declares it
				value = ((GEst.Expression.StepString)fi.GetValue(null))?.Name;
				prefix = string.Equals(fi.Name, value, StringComparison.OrdinalIgnoreCase) ? "" : null;
			}
			else
				return null;
			if (string.IsNullOrEmpty(value) || prefix == null)
				return null;
			Type propertyType = owner.EntityType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(p => string.Equals(p.Name, value, StringComparison.OrdinalIgnoreCase))
				.OrderBy(p => p.Name == value ? 0 : 1).Select(p => p.PropertyType).FirstOrDefault();
			switch (prefix)
			{
				case "p":
					if (propertyType == typeof(RaldaVia.Entities.ENUMS))
						return new EnumAttributeDescription(owner, value);
					return new ParentAttributeDescription(owner, value,
						propertyType != null && typeof(BaseObject).IsAssignableFrom(propertyType) ? propertyType : typeof(BaseObject));
				case "c":
					return new ChildAttributeDescription(owner, value);
				case "ch":
					return new ChoiceAttributeDescription(owner, value);
				default:
					// a step named as its attribute, or a link ("l"), that reads an object refers to that entity
					if ((prefix == "" || prefix == "l") && propertyType != null && typeof(BaseObject).IsAssignableFrom(propertyType))
						return new ParentAttributeDescription(owner, value, propertyType);
					Type fieldType = propertyType != null && typeof(ObjectField).IsAssignableFrom(propertyType) && !propertyType.IsAbstract
						&& !typeof(ChildList).IsAssignableFrom(propertyType) ? propertyType : typeof(StringField);
					// one read by a plain value property (int? IDCASE) holds that type's field (IntField)
					Type valueType = propertyType == null ? null : Nullable.GetUnderlyingType(propertyType) ?? propertyType;
					if (valueType != null && valueType.IsValueType)
						fieldType = valueFields.FirstOrDefault(t => t.BaseType.GetGenericArguments()[0] == valueType) ?? fieldType;
					if (fieldType == typeof(ChoiceField))
						return new ChoiceAttributeDescription(owner, value);
					return new ValueAttributeDescription(owner, value, fieldType) { IsLexem = prefix == "l" };
			}
		}
	}

	public partial class ValueAttributeDescription : AttributeDescription, IValueAttributeDescription
	{
		public ValueAttributeDescription(ObjectDescription owner, string name, Type fieldType) : base(owner, name, fieldType)
		{
			for (Type t = fieldType; t != null; t = t.BaseType)
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ObjectField<>))
					Type = t.GetGenericArguments()[0];
			CharacterMaximumLength = NumericPrecision = NumericScale = -1;
		}

		public Type Type { get; private set; }
		public int CharacterMaximumLength { get; set; }
		public int NumericPrecision { get; set; }
		public int NumericScale { get; set; }
		public object DefaultValue { get; set; }
		public bool IsIdentity { get { return false; } }
		public override bool IsValue { get { return true; } }

		public override string MetadataType
		{
			get
			{
				if (Type == typeof(string)) return "varchar";
				if (Type == typeof(Guid)) return "guid";
				if (Type == typeof(int)) return "int";
				if (Type == typeof(long)) return "bigint";
				if (Type == typeof(short)) return "smallint";
				if (Type == typeof(byte)) return "byte";
				if (Type == typeof(bool)) return "bool";
				if (Type == typeof(DateTime)) return "datetime";
				if (Type == typeof(decimal)) return "decimal";
				if (Type == typeof(double)) return "float";
				return "binary";
			}
		}
	}

	public partial class ParentAttributeDescription : GEst.Description.Realization.LinkAttributeDescription, IParentAttributeDescription, IChildLink
	{
		private readonly Type relatedType;

		public ParentAttributeDescription(ObjectDescription owner, string name, Type relatedType) : base(owner, name, typeof(ParentField))
		{
			this.relatedType = relatedType;
		}

		public Type RelatedType { get { return relatedType; } }

		private IObjectDescription related;

		public override IObjectDescription RelatedObjectDescription
		{
			get { return related ?? (related = ((ObjectDescription)Owner).Set.GetObjectDescription(relatedType)); }
		}

		public override bool IsParent { get { return true; } }
		public override string MetadataType { get { return RelatedObjectDescription?.PrimaryKey?.MetadataType; } }

		/// <summary>The parent's child list that mirrors this attribute.</summary>
		public string ChildAttributeName(BaseObject parent)
		{
			if (parent == null)
				return null;
			return parent.Description.Attributes.OfType<IChildAttributeDescription>()
				.FirstOrDefault(c => c.RelatedAttributeDescription is IAttributeDescription r && r.Name == Name && r.Owner.Name == Owner.Name)?.Name;   // by name: a description registered again is another instance
		}
	}

	public partial class ChildAttributeDescription : AttributeDescription, IChildAttributeDescription
	{
		private bool resolved;
		private IParentAttributeDescription related;

		public ChildAttributeDescription(ObjectDescription owner, string name) : base(owner, name, typeof(ChildList)) { }

		public IObjectDescription RelatedObjectDescription
		{
			get { return RelatedAttributeDescription?.Owner; }
		}

		/// <summary>The parent attribute, among the registered entities, that points at the owner and whose
		/// entity name begins the child list's name (e.g. FilePatterns: FILE_PATTERN.VerificationPattern), else the
		/// one typed as the owner whose entity's last word alone ends it.</summary>
		public IParentAttributeDescription RelatedAttributeDescription
		{
			get
			{
				if (!resolved)
				{
					Func<string, string> norm = s => s.Replace("_", "").ToLowerInvariant();
					string childName = norm(Name);
					var candidates = ((ObjectDescription)Owner).Set.All.OfType<ObjectDescription>()
						.SelectMany(d => d.Attributes.OfType<ParentAttributeDescription>().Where(p => p.Owner == d))
						.Where(p => p.RelatedType.IsAssignableFrom(((ObjectDescription)Owner).EntityType)).ToList();
					related = candidates.Where(p => childName.StartsWith(norm(((ObjectDescription)p.Owner).EntityType.Name)))
						.OrderByDescending(p => ((ObjectDescription)p.Owner).EntityType.Name.Length)
						.ThenBy(p => p.RelatedType == typeof(BaseObject) ? 1 : 0) // a typed parent before an untyped one
						.FirstOrDefault();
					// else the one parent typed as the owner whose entity's last word ends the list's name (MDEKMPFacts: MEDICAL_REQUEST_ITEM_FACT)
					if (related == null)
					{
						var byLastWord = candidates.Where(p => p.RelatedType == ((ObjectDescription)Owner).EntityType
							&& childName.TrimEnd('s').EndsWith(norm(((ObjectDescription)p.Owner).EntityType.Name.Split('_').Last()))).ToList();
						if (byLastWord.Count == 1)
							related = byLastWord[0];
					}
					// a framework entity is known once first used: not found yet is asked again later
					resolved = related != null;
				}
				return related;
			}
		}

		public override bool IsChild { get { return true; } }
	}
}
