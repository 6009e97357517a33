/*
 * Defines the persisted entity "IES.ONCOLOGY_SLUCH", a record holding one ONCOLOGY_MONITOR
 * reference and one SCHET_SLUCH reference. Both are stored in the inherited Fields collection and
 * exposed as cast entity properties. Apart from the usual constructors, factory overrides and
 * GetInstance lookups, it extends the required-attribute list so that the IsToExpertise attribute
 * of the linked SCHET_SLUCH is requested along with the record itself.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using ZENDATRA.Entities;
using RaldaVia.Entities;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Отобранные онкологические случаи
	/// </summary>
	[Serializable]
	public class ONCOLOGY_SLUCH : IESDataObject
	{
		public const string aOncologySluchID = "OncologySluchID";
		public const string pOncologyMonitor = "OncologyMonitor";
		public const string pSchetSluch = "SchetSluch";
		public const string ObjectDescription = "Отобранные онкологические случаи";
		public const string _Entity = "IES.ONCOLOGY_SLUCH";
		public static readonly StepString siaOncologySluchID = new StepString("OncologySluchID");
		public static readonly StepString sipOncologyMonitor = new StepString("OncologyMonitor");
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");

		public ONCOLOGY_SLUCH() : base(_Entity) { }

		protected ONCOLOGY_SLUCH(string DataName) : base(DataName) { }

		protected ONCOLOGY_SLUCH(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) { }

		protected ONCOLOGY_SLUCH(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// The factory overrides must create this same class, or framework-built copies would fail
		/// the casts in GetInstance.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ONCOLOGY_SLUCH(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ONCOLOGY_SLUCH(DataName);
		}

		public GuidField OncologySluchID => (GuidField)Fields[aOncologySluchID];

		/// <summary>
		/// Both references use the cast-on-read pattern, so a stored object of a different entity
		/// type throws InvalidCastException when read.
		/// </summary>
		public ONCOLOGY_MONITOR OncologyMonitor { get => (ONCOLOGY_MONITOR)Fields[pOncologyMonitor].Value; set => Fields[pOncologyMonitor].Value = value; }

		public SCHET_SLUCH SchetSluch { get => (SCHET_SLUCH)Fields[pSchetSluch].Value; set => Fields[pSchetSluch].Value = value; }

		public static ONCOLOGY_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (ONCOLOGY_SLUCH)GetInstance(_Entity, isNew);
			return (ONCOLOGY_SLUCH)apartment.GetInstance(_Entity, isNew);
		}

		public static ONCOLOGY_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (ONCOLOGY_SLUCH)GetInstance(_Entity, primaryKey);
			return (ONCOLOGY_SLUCH)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Starts from the base collection and appends one two-step path, SchetSluch then
		/// IsToExpertise, so the attribute is reached through the referenced SCHET_SLUCH rather
		/// than on this entity. The base paths are kept, not replaced.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection attributes = base.GetRequiredAttributes(context);
			attributes.Add(new Path(new ILexem[] { sipSchetSluch, SCHET_SLUCH.siaIsToExpertise }));
			return attributes;
		}
	}
}
