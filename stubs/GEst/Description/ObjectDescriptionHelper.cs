// Stand-in for the framework's GEst.Description.ObjectDescriptionHelper: the set of entity
// descriptions, one per entity type registered by name (Starter.RegisterObjectType).
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.EntityDescription;

namespace GEst.Description
{
	public static partial class ObjectDescriptionHelper
	{
		private static DescriptionSet currentSet = new DescriptionSet();

		public static DescriptionSet CurrentSet
		{
			get { return currentSet; }
		}
	}

	public partial class DescriptionSet
	{
		private readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		private readonly List<string> order = new List<string>();
		private readonly Dictionary<IObjectDescription, List<IObjectDescription>> withDerived = new Dictionary<IObjectDescription, List<IObjectDescription>>();
		private readonly Dictionary<string, ObjectDescription> descriptions = new Dictionary<string, ObjectDescription>();
		/// <summary>Second names of an entity: the class registered again under another schema prefix.</summary>
		private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();

		/// <summary>Registers the class whose objects are made for the entity name.</summary>
		public void RegisterObjectType(string entity, Type type)
		{
			lock (types)
			{
				string first = types.ContainsKey(entity) ? null
					: types.Where(p => p.Value == type && Tail(p.Key) == Tail(entity)).Select(p => p.Key).FirstOrDefault();
				if (first != null)
				{
					// the same entity under another schema's name: both names give one description
					aliases[entity] = first;
					return;
				}
				if (!types.ContainsKey(entity))
					order.Add(entity);
				types[entity] = type;
				descriptions.Remove(entity);
				withDerived.Clear();
			}
		}

		public bool IsRegistered(string entity)
		{
			lock (types)
				return types.ContainsKey(entity) || aliases.ContainsKey(entity);
		}

		private static string Tail(string entity)
		{
			return entity.Substring(entity.IndexOf('.') + 1);
		}

		/// <summary>The name the entity was first registered under.</summary>
		private string Resolve(string entity)
		{
			string first;
			return entity != null && aliases.TryGetValue(entity, out first) ? first : entity;
		}

		/// <summary>Index of an entity type: its order of registration, from 1 (0: unknown).</summary>
		public int IndexOf(string entity)
		{
			lock (types)
				return order.IndexOf(Resolve(entity)) + 1;
		}

		/// <summary>The description with the index.</summary>
		public IObjectDescription GetObjectDescription(int index)
		{
			string name;
			lock (types)
				name = index > 0 && index <= order.Count ? order[index - 1] : null;
			return GetObjectDescription(name);
		}

		public IEnumerable<string> Names
		{
			get { lock (types) return types.Keys.ToList(); }
		}

		/// <summary>The description of a registered entity (null when nothing is registered under the name).</summary>
		public IObjectDescription GetObjectDescription(string entity)
		{
			if (entity == null)
				return null;
			lock (types)
			{
				entity = Resolve(entity);
				ObjectDescription od;
				if (descriptions.TryGetValue(entity, out od))
					return od;
				Type type;
				if (!types.TryGetValue(entity, out type))
				{
					// an entity class that is not registered (framework entities, packages that
					// register nothing) is found by its _Entity constant among the loaded assemblies
					type = AppDomain.CurrentDomain.GetAssemblies()
						.Where(a => a == typeof(DescriptionSet).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(DescriptionSet).Assembly.GetName().Name))
						.Select(a => ObjectDescription.FindEntityClass(a, entity)).FirstOrDefault(t => t != null);
					if (type == null)
						return null;
					types[entity] = type;
					order.Add(entity);
				}
				od = new ObjectDescription(this, entity, type);
				descriptions[entity] = od;
				withDerived.Clear();
				od.Build();
				return od;
			}
		}

		/// <summary>The description of the entity whose class is the type (or its nearest registered base).</summary>
		public IObjectDescription GetObjectDescription(Type type)
		{
			for (; type != null; type = type.BaseType)
			{
				string name;
				lock (types)
					name = types.Where(p => p.Value == type || ObjectDescription.EntityClass(p.Key, p.Value) == type).Select(p => p.Key).FirstOrDefault();
				name = name ?? ObjectDescription.DeclaredEntityName(type);
				if (name != null)
					return GetObjectDescription(name);
			}
			return null;
		}

		public IEnumerable<IObjectDescription> All
		{
			get { return Names.Select(GetObjectDescription).ToList(); }
		}

		/// <summary>Descriptions whose base is the key.</summary>
		public DerivedDescriptionsIndex DerivedDescriptions
		{
			get { return new DerivedDescriptionsIndex(this); }
		}

		/// <summary>The description and every description derived from it.</summary>
		public IEnumerable<IObjectDescription> WithDerived(IObjectDescription od)
		{
			if (od == null)
				return new IObjectDescription[0];
			List<IObjectDescription> list;
			lock (types)
				if (withDerived.TryGetValue(od, out list))
					return list;
			list = new[] { od }.Concat(All.Where(d => d != od && d.IsSubclassOf(od))).ToList();
			lock (types)
				withDerived[od] = list;
			return list;
		}

		public partial class DerivedDescriptionsIndex
		{
			private readonly DescriptionSet set;

			internal DerivedDescriptionsIndex(DescriptionSet set)
			{
				this.set = set;
			}

			public List<IObjectDescription> this[IObjectDescription od]
			{
				get { return set.All.Where(d => d.BaseDescription == od).ToList(); }
			}
		}
	}
}
