// Stand-in for the framework's metadata store (GEst.EntityDescription): the framework read entity
// descriptions from its metadata database; here each description is read from the entity class
// itself, i.e. its _Entity and ObjectDescription constants, its attribute-name constants (a.. value,
// ch.. choice, p.. parent link, c.. child list, l.. lexem) and the typed properties that read them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;

namespace GEst.EntityDescription
{
	public partial class ObjectDescription : IObjectDescription
	{
		private readonly DescriptionSet set;
		private IObjectDescription baseDescription;
		private IValueAttributeDescription primaryKey;
		private readonly AttributeDescriptionCollection attributes = new AttributeDescriptionCollection();

		internal ObjectDescription(DescriptionSet set, string name, Type type)
		{
			this.set = set;
			Name = name;
			ObjectType = type;
			EntityType = EntityClass(name, type);
			Caption = (EntityType.GetField("ObjectDescription", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)?.GetRawConstantValue() as string) ?? name;
			string[] parts = name.Split('.');
			var table = new TableInfo(parts.Length > 1 ? parts[0] : "dbo", "T_" + parts[parts.Length - 1], false);
			MappingInfo = new ObjectMappingInfo { DefaultTable = table };
		}

		public string Name { get; private set; }
		public string Caption { get; private set; }
		public Type ObjectType { get; private set; }
		/// <summary>The class that declares the entity's attributes (the one whose _Entity is Name).</summary>
		public Type EntityType { get; private set; }
		public IObjectDescription BaseDescription { get { return baseDescription; } }
		public IValueAttributeDescription PrimaryKey { get { return primaryKey; } }
		public AttributeDescriptionCollection Attributes { get { return attributes; } }
		public IObjectMappingInfo MappingInfo { get; private set; }
		public bool IsMappedToDB { get { return true; } }
		public int Index { get { return set.IndexOf(Name); } }

		public IObjectDescription RootDescription
		{
			get
			{
				IObjectDescription root = this;
				while (root.BaseDescription != null)
					root = root.BaseDescription;
				return root;
			}
		}
		internal DescriptionSet Set { get { return set; } }

		public bool IsSubclassOf(IObjectDescription od)
		{
			for (IObjectDescription d = BaseDescription; d != null; d = d.BaseDescription)
				if (d == od)
					return true;
			return false;
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>Reads the attributes: the base entity's first, then those declared down to this class.</summary>
		internal void Build()
		{
			Type baseEntity = EntityType.BaseType;
			var own = new List<Type> { EntityType };
			for (; baseEntity != null && DeclaredEntityName(baseEntity) == null; baseEntity = baseEntity.BaseType)
				own.Add(baseEntity);
			if (baseEntity != null)
			{
				baseDescription = set.GetObjectDescription(DeclaredEntityName(baseEntity));
				if (baseDescription != null)
				{
					foreach (IAttributeDescription ad in baseDescription.Attributes)
						attributes.Add(ad);
					primaryKey = baseDescription.PrimaryKey;
				}
			}
			own.Reverse();
			foreach (Type t in own)
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
				{
					AttributeDescription ad = AttributeDescription.FromConstant(this, fi);
					if (ad != null)
						attributes.Add(ad);
				}
			if (primaryKey == null)
				primaryKey = FindPrimaryKey();
		}

		/// <summary>The key is the Guid/integer "...ID" attribute named after the class, else the first such; an entity
		/// keyed by another attribute (a dictionary keyed by its code) names it in its _PrimaryKey constant; a federal
		/// dictionary with neither is keyed by its integer "ID..." code (F008_OMS_TYPE's IDDOC).</summary>
		private IValueAttributeDescription FindPrimaryKey()
		{
			Func<string, string> norm = s => s.Replace("_", "").ToLowerInvariant();
			var keys = attributes.OfType<ValueAttributeDescription>().Where(a => a.Owner == this && !a.IsChoice
				&& a.Name.EndsWith("id", StringComparison.OrdinalIgnoreCase)
				&& (a.Type == typeof(Guid) || a.Type == typeof(int) || a.Type == typeof(long))).ToList();
			string className = norm(EntityType.Name);
			if (className.EndsWith("entity"))
				className = className.Substring(0, className.Length - "entity".Length);
			return keys.FirstOrDefault(a => norm(a.Name) == className + "id")
				?? keys.FirstOrDefault(a => !a.Name.EndsWith("guid", StringComparison.OrdinalIgnoreCase)) ?? keys.FirstOrDefault()
				?? attributes.OfType<ValueAttributeDescription>().FirstOrDefault(a => a.Name == (EntityType.GetField("_PrimaryKey")?.GetRawConstantValue() as string))
				?? attributes.OfType<ValueAttributeDescription>().FirstOrDefault(a => a.Owner == this && a.Name.StartsWith("ID") && a.Type == typeof(int));
		}

		/// <summary>Entity name declared by the class itself (its own _Entity constant).</summary>
		internal static string DeclaredEntityName(Type type)
		{
			return type.GetField("_Entity", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)?.GetRawConstantValue() as string;
		}

		private static readonly Dictionary<Assembly, Dictionary<string, Type>> entityClasses = new Dictionary<Assembly, Dictionary<string, Type>>();

		/// <summary>The class of an assembly whose _Entity constant is the name.</summary>
		internal static Type FindEntityClass(Assembly assembly, string entity)
		{
			Dictionary<string, Type> byName;
			lock (entityClasses)
			{
				if (!entityClasses.TryGetValue(assembly, out byName))
				{
					byName = new Dictionary<string, Type>();
					Type[] types;
					try { types = assembly.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					foreach (Type t in types.Where(IsEntityClass))
					{
						string name = DeclaredEntityName(t);
						if (name != null && !byName.ContainsKey(name))
							byName[name] = t;
					}
					entityClasses[assembly] = byName;
				}
			}
			Type found;
			byName.TryGetValue(entity, out found);
			return found;
		}

		// A type whose fields name an assembly Mono lacks (WPF view models) cannot be loaded: it is no entity.
		static bool IsEntityClass(Type t)
		{
			try { return typeof(BaseObject).IsAssignableFrom(t); }
			catch (TypeLoadException) { return false; }
		}

		/// <summary>The class declaring the entity: the registered one, or one in its assembly with that _Entity.</summary>
		internal static Type EntityClass(string entity, Type registered)
		{
			if (DeclaredEntityName(registered) == entity)
				return registered;
			return FindEntityClass(registered.Assembly, entity) ?? registered;
		}
	}

	public partial class TableInfo : ITable
	{
		public TableInfo(string dbo, string shortName, bool isView)
		{
			Dbo = dbo;
			ShortName = shortName;
			IsView = isView;
		}

		public string Name { get { return Dbo + "." + ShortName; } }
		public string ShortName { get; private set; }
		public string Dbo { get; private set; }
		public bool IsView { get; private set; }
	}

	public partial class ObjectMappingInfo : IObjectMappingInfo
	{
		public ITable DefaultTable { get; set; }
	}

	public partial class AttributeMappingInfo : IAttributeMappingInfo
	{
		public string Name { get; set; }
		public string WrappedName { get { return "[" + Name + "]"; } }
		public ITable Table { get; set; }
		public ITable RefTable { get; set; }
		public bool IsFunction { get; set; }
		public RaldaVia.Expressions.Enums.CharacterSet? CharacterSet { get; set; }
	}
}
