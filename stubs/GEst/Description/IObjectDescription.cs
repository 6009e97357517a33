// Stand-in for the framework's metadata interfaces (GEst.Description): the description of an entity
// type and of its attributes (value, choice, parent link, child list) with their table mapping.
using System;
using System.Collections.Generic;

namespace GEst.Description
{
	public partial interface IAttribute
	{
		string Name { get; }
	}

	public partial interface ITable
	{
		/// <summary>"schema.table"</summary>
		string Name { get; }
		string ShortName { get; }
		string Dbo { get; }
		bool IsView { get; }
	}

	public partial interface IObjectMappingInfo
	{
		ITable DefaultTable { get; }
	}

	public partial interface IAttributeMappingInfo
	{
		/// <summary>Column name.</summary>
		string Name { get; }
		string WrappedName { get; }
		ITable Table { get; }
		ITable RefTable { get; }
		bool IsFunction { get; }
		RaldaVia.Expressions.Enums.CharacterSet? CharacterSet { get; }
	}

	public partial interface IObjectDescription
	{
		/// <summary>Entity name, e.g. "IES.COMPANY".</summary>
		string Name { get; }
		string Caption { get; }
		/// <summary>The class whose objects are made for the entity.</summary>
		Type ObjectType { get; }
		IObjectDescription BaseDescription { get; }
		IValueAttributeDescription PrimaryKey { get; }
		AttributeDescriptionCollection Attributes { get; }
		IObjectMappingInfo MappingInfo { get; }
		bool IsMappedToDB { get; }
		bool IsSubclassOf(IObjectDescription od);
		/// <summary>The description of the attribute a path ends at (null when the path leaves the entities).</summary>
		IAttributeDescription GetAttributeDescription(GEst.Expression.ILexem path);
	}

	public partial interface IAttributeDescription : IAttribute
	{
		string Caption { get; }
		IObjectDescription Owner { get; }
		/// <summary>Field class kept on objects for the attribute.</summary>
		Type FieldType { get; }
		IAttributeMappingInfo MappingInfo { get; }
		bool IsRequired { get; }
		bool IsPrimaryKey { get; }
		bool IsValue { get; }
		bool IsChoice { get; }
		bool IsParent { get; }
		bool IsLink { get; }
		bool IsLexem { get; }
		bool IsSpread { get; }
		bool IsCalculating { get; }
		bool IsMappedToDB { get; }
		/// <summary>Column type: varchar, int, uniqueidentifier, ...</summary>
		string MetadataType { get; }
	}

	public partial interface IValueAttributeDescription : IAttributeDescription
	{
		Type Type { get; }
		int CharacterMaximumLength { get; }
		int NumericPrecision { get; }
		int NumericScale { get; }
		object DefaultValue { get; }
		bool IsIdentity { get; }
	}

	public partial interface IParentAttributeDescription : IAttributeDescription
	{
		IObjectDescription RelatedObjectDescription { get; }
	}

	public partial interface IChildAttributeDescription : IAttributeDescription
	{
		IObjectDescription RelatedObjectDescription { get; }
		/// <summary>The children's parent attribute that points back at the owner.</summary>
		IParentAttributeDescription RelatedAttributeDescription { get; }
	}

	/// <summary>An entity's attributes by name, in declaration order (base entity's first).</summary>
	public partial class AttributeDescriptionCollection : IEnumerable<IAttributeDescription>
	{
		private readonly List<IAttributeDescription> list = new List<IAttributeDescription>();
		private readonly Dictionary<string, IAttributeDescription> byName = new Dictionary<string, IAttributeDescription>();

		public IAttributeDescription this[string name]
		{
			get { IAttributeDescription ad; byName.TryGetValue(name, out ad); return ad; }
		}

		public int Count { get { return list.Count; } }
		public IEnumerable<IAttributeDescription> Values { get { return list; } }
		public bool Contains(string name) { return byName.ContainsKey(name); }

		internal void Add(IAttributeDescription ad)
		{
			if (byName.ContainsKey(ad.Name))
				return;
			list.Add(ad);
			byName[ad.Name] = ad;
		}

		public IEnumerator<IAttributeDescription> GetEnumerator() { return list.GetEnumerator(); }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
