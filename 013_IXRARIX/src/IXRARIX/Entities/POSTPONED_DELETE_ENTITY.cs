using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Setting of postponed deletion for one entity (Name): instead of being deleted its objects are
	/// flagged, when an owner reached by one of the parent trigger paths is deleted. Paths are written as
	/// attribute names joined by dots and separated by commas or semicolons; the dependent paths, one line
	/// per entity, as "ENTITY: paths".
	/// </summary>
	[Serializable]
	public class POSTPONED_DELETE_ENTITY : IESDataObject
	{
		public const string aPostponedDeleteEntityID = "PostponedDeleteEntityID";
		public const string aName = "Name";
		public const string aParentTriggerPaths = "ParentTriggerPaths";
		public const string aDependentPaths = "DependentPaths";
		public const string aOrder = "Order";
		public const string aIsActive = "IsActive";
		public const string ObjectDescription = "Настройка отложенного удаления";
		public const string _Entity = "IES.POSTPONED_DELETE_ENTITY";

		public POSTPONED_DELETE_ENTITY() : base(_Entity) { }
		protected POSTPONED_DELETE_ENTITY(string DataName) : base(DataName) { }
		protected POSTPONED_DELETE_ENTITY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected POSTPONED_DELETE_ENTITY(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new POSTPONED_DELETE_ENTITY(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new POSTPONED_DELETE_ENTITY(DataName); }

		public GuidField PostponedDeleteEntityID { get { return (GuidField)Fields[aPostponedDeleteEntityID]; } }
		/// <summary>Entity whose objects are deleted later, e.g. "IES.SCHET".</summary>
		public StringField Name { get { return (StringField)Fields[aName]; } }
		public StringField ParentTriggerPaths { get { return (StringField)Fields[aParentTriggerPaths]; } }
		public StringField DependentPaths { get { return (StringField)Fields[aDependentPaths]; } }
		/// <summary>Order of the deletion among the settings.</summary>
		public IntField Order { get { return (IntField)Fields[aOrder]; } }
		public BoolField IsActive { get { return (BoolField)Fields[aIsActive]; } }

		public static readonly StepString siaPostponedDeleteEntityID = new StepString(aPostponedDeleteEntityID);
		public static readonly StepString siaName = new StepString(aName);
		public static readonly StepString siaParentTriggerPaths = new StepString(aParentTriggerPaths);
		public static readonly StepString siaDependentPaths = new StepString(aDependentPaths);
		public static readonly StepString siaOrder = new StepString(aOrder);
		public static readonly StepString siaIsActive = new StepString(aIsActive);

		/// <summary>The paths from the entity to the owners whose deletion triggers it.</summary>
		public PathsList ParentTriggerPathsList
		{
			get { return string.IsNullOrWhiteSpace(ParentTriggerPaths.Value) ? new PathsList() : LexemProcessor.ParseToPathsList(ParentTriggerPaths.Value); }
		}

		/// <summary>The dependent paths by the entity they belong to (null when none is set).</summary>
		public Dictionary<string, PathsList> DependentPathsByEntity
		{
			get
			{
				if (string.IsNullOrWhiteSpace(DependentPaths.Value))
					return null;
				var result = new Dictionary<string, PathsList>();
				foreach (string line in DependentPaths.Value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int colon = line.IndexOf(':');
					if (colon > 0 && line.Substring(colon + 1).Trim().Length > 0)
						result[line.Substring(0, colon).Trim()] = LexemProcessor.ParseToPathsList(line.Substring(colon + 1));
				}
				return result;
			}
		}

		/// <summary>The descriptions once each, without those derived from another of them.</summary>
		public static List<IObjectDescription> NormalizeDescriptions(IEnumerable<IObjectDescription> descriptions)
		{
			var distinct = descriptions.Where(d => d != null).Distinct().ToList();
			return distinct.Where(d => !distinct.Any(other => other != d && d.IsSubclassOf(other))).ToList();
		}

		public static POSTPONED_DELETE_ENTITY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (POSTPONED_DELETE_ENTITY)(apartment == null ? BaseObject.GetInstance(_Entity, isNew) : apartment.GetInstance(_Entity, isNew));
		}
	}
}
