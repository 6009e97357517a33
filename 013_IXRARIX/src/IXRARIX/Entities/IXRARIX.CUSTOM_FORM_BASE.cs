/*
 * Defines the persisted entity registered as "IES.CUSTOM_FORM_BASE", which links to one
 * PROPERTY_CUSTOM_FORM_BASE, one ENTITIES record and one USERS record. Each value sits in the
 * inherited Fields collection under its name constant, and the typed properties cast on read and
 * assign on write. Instances come from the static GetInstance overloads or are created by the
 * framework through KernelGetObject. Initialize then records the current user.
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
	/// Базовая сущность кастомной формы
	/// </summary>
	[Serializable]
	public class CUSTOM_FORM_BASE : IESDataObject
	{
		/// <summary>
		/// Name constants are the keys the properties below use into Fields; the StepString copies
		/// carry the same names for use as steps in Path expressions.
		/// </summary>
		public const string aCustomFormBaseID = "CustomFormBaseID";
		public const string pPropertyCustomFormBase = "PropertyCustomFormBase";
		public const string pType = "Type";
		public const string pUsers = "Users";
		public const string ObjectDescription = "Базовая сущность кастомной формы";
		public const string _Entity = "IES.CUSTOM_FORM_BASE";
		public static readonly StepString siaCustomFormBaseID = new StepString("CustomFormBaseID");
		public static readonly StepString sipPropertyCustomFormBase = new StepString("PropertyCustomFormBase");
		public static readonly StepString sipType = new StepString("Type");
		public static readonly StepString sipUsers = new StepString("Users");

		/// <summary>
		/// The public constructor binds to the fixed entity name, while the protected ones let the
		/// framework build an object from a description and key, from another data name, or from
		/// serialized data.
		/// </summary>
		public CUSTOM_FORM_BASE() : base(_Entity) { }

		protected CUSTOM_FORM_BASE(string DataName) : base(DataName) { }

		protected CUSTOM_FORM_BASE(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) { }

		protected CUSTOM_FORM_BASE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// The framework calls these to obtain new objects, so each must construct this same class,
		/// or the casts in GetInstance would throw.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CUSTOM_FORM_BASE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new CUSTOM_FORM_BASE(DataName);
		}

		public GuidField CustomFormBaseID => (GuidField)Fields[aCustomFormBaseID];

		/// <summary>
		/// The getter casts whatever the field holds, so a stored object of another type throws
		/// InvalidCastException on read.
		/// </summary>
		public PROPERTY_CUSTOM_FORM_BASE PropertyCustomFormBase { get => (PROPERTY_CUSTOM_FORM_BASE)Fields[pPropertyCustomFormBase].Value; set => Fields[pPropertyCustomFormBase].Value = value; }

		public ENTITIES Type { get => (ENTITIES)Fields[pType].Value; set => Fields[pType].Value = value; }

		public USERS Users { get => (USERS)Fields[pUsers].Value; set => Fields[pUsers].Value = value; }

		/// <summary>
		/// With no apartment the inherited static lookup is used; otherwise the instance comes from
		/// the given apartment, always under _Entity.
		/// </summary>
		public static CUSTOM_FORM_BASE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (CUSTOM_FORM_BASE)GetInstance(_Entity, isNew);
			return (CUSTOM_FORM_BASE)apartment.GetInstance(_Entity, isNew);
		}

		public static CUSTOM_FORM_BASE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (CUSTOM_FORM_BASE)GetInstance(_Entity, primaryKey);
			return (CUSTOM_FORM_BASE)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Users is assigned only after base setup has run, so it ends up as
		/// LocalConfiguration.CurrentUser.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			Users = LocalConfiguration.CurrentUser;
		}
	}
}
