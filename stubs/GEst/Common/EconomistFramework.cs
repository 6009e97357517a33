// Stands in for the framework's object API of an older version that EconomistClientModule calls (GEst.Common):
// CriteriaDescription (a path of attributes to load) with SetCriteria/LoadProperties (FetchAttributes and Fetch),
// SaveProperties (Save), ComponentTypeName (the entity's name), a field's NewValue and SetOriginalValue (its value),
// EntityManager (an object made new or copied by its attributes; an entity with the entities derived from it),
// and object commands added by process name and caption.
using System.Collections.Generic;
using System.Linq;
using GEst.Common.Fields;
using GEst.Expression;

namespace GEst.Common
{
	/// <summary>A path of attributes that LoadProperties reads.</summary>
	[System.Serializable]
	public partial class CriteriaDescription : Path
	{
		public CriteriaDescription(params ILexem[] steps) : base(steps.Where(s => s != null).ToArray()) { }
	}

	public abstract partial class BaseObject
	{
		public void SetCriteria(params CriteriaDescription[] paths)
		{
			foreach (CriteriaDescription path in paths)
				FetchAttributes.Add(path);
		}

		public void LoadProperties(bool refresh = true)
		{
			Fetch(refresh);
		}

		public void SaveProperties()
		{
			Save();
		}

		public string ComponentTypeName()
		{
			return DataName;
		}
	}

	public static partial class EntityManager
	{
		public static BaseObject CreateBusinessEntity(string entity, bool isNew)
		{
			return BaseObject.GetInstance(entity, isNew);
		}

		/// <summary>A copy of the object with its attributes' values.</summary>
		public static T CloneEntityViaAttributes<T>(T bo, object apartment = null) where T : BaseObject
		{
			return (T)bo?.Clone();
		}

		public static readonly EntityManagerEntities ActiveBusinessEntityManager = new EntityManagerEntities();
	}

	public partial class EntityManagerEntities
	{
		public EntityManagerEntity this[string entity]
		{
			get { return new EntityManagerEntity(entity); }
		}
	}

	public partial class EntityManagerEntity
	{
		readonly string entity;

		public EntityManagerEntity(string entity)
		{
			this.entity = entity;
		}

		/// <summary>The entity's name and the names of the entities derived from it.</summary>
		public string[] GetBaseEntitiesCollection()
		{
			return GEst.Description.ObjectDescriptionHelper.CurrentSet.WithDerived(BaseObject.GetObjectDescription(entity)).Select(d => d.Name).ToArray();
		}
	}

	public partial class CommandCollection
	{
		/// <summary>An object command that runs the process, under the caption.</summary>
		public void AddCommand(string processName, string caption)
		{
			Add(new ProcessCommand(caption, processName));
		}

		/// <summary>The same on the menu and the toolbar, with its icon resource.</summary>
		public void AddCommandFile(string processName, string caption, string iconAssembly, string iconResource)
		{
			AddToAll(new ProcessCommand(caption, processName), iconAssembly, iconResource);
		}

		public void RemoveCommand(string name)
		{
			RemoveByName(name);
		}
	}
}

namespace GEst.Common.Fields
{
	public abstract partial class ObjectField<T>
	{
		public T NewValue
		{
			get { return Value; }
			set { Value = value; }
		}

		public void SetOriginalValue(T value)
		{
			Value = value;
		}
	}
}
