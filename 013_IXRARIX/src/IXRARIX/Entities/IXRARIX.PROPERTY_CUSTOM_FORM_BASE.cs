/*
 * Defines the persisted entity "IES.PROPERTY_CUSTOM_FORM_BASE", which holds text attributes, two
 * dates and references to a FILE, an ENTITIES record and a USERS record; CUSTOM_FORM_BASE points
 * to it through its PropertyCustomFormBase reference. Values live in the inherited Fields
 * collection under the name constants and are exposed as typed fields or cast references. On
 * initialization the object records the current user and the current time. Its required-attribute
 * list adds PropertyName to whatever the base already requires.
 */
using System;
using System.ComponentModel;
using System.Data;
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
	/// Базовые настройки кастомной формы
	/// </summary>
	[Serializable]
	public class PROPERTY_CUSTOM_FORM_BASE : IESDataObject
	{
		/// <summary>
		/// Attribute names double as keys into Fields; pFile, pEntities and pUsers name references
		/// to other entities rather than scalar values.
		/// </summary>
		public const string aPropertyCustomFormBaseID = "PropertyCustomFormBaseID";
		public const string aDesigner = "Designer";
		public const string aLexem = "Lexem";
		public const string aEndDate = "EndDate";
		public const string aEditingDate = "EditingDate";
		public const string aPropertyName = "PropertyName";
		public const string pFile = "File";
		public const string pEntities = "Entities";
		public const string pUsers = "Users";
		public const string ObjectDescription = "Базовые настройки кастомной формы";
		public const string _Entity = "IES.PROPERTY_CUSTOM_FORM_BASE";
		public static readonly StepString siaPropertyCustomFormBaseID = new StepString("PropertyCustomFormBaseID");
		public static readonly StepString siaDesigner = new StepString("Designer");
		public static readonly StepString siaLexem = new StepString("Lexem");
		public static readonly StepString siaEndDate = new StepString("EndDate");
		public static readonly StepString siaEditingDate = new StepString("EditingDate");
		public static readonly StepString siaPropertyName = new StepString("PropertyName");
		public static readonly StepString sipFile = new StepString("File");
		public static readonly StepString sipEntities = new StepString("Entities");
		public static readonly StepString sipUsers = new StepString("Users");

		/// <summary>
		/// The public constructor uses the fixed entity name; the protected overloads serve the
		/// framework factory and deserialization.
		/// </summary>
		public PROPERTY_CUSTOM_FORM_BASE() : base(_Entity) { }

		protected PROPERTY_CUSTOM_FORM_BASE(string DataName) : base(DataName) { }

		protected PROPERTY_CUSTOM_FORM_BASE(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) { }

		protected PROPERTY_CUSTOM_FORM_BASE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Both overrides must return this concrete class so the casts in GetInstance hold for
		/// framework-created objects.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PROPERTY_CUSTOM_FORM_BASE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new PROPERTY_CUSTOM_FORM_BASE(DataName);
		}

		public GuidField PropertyCustomFormBaseID => (GuidField)Fields[aPropertyCustomFormBaseID];

		public StringField Designer => (StringField)Fields[aDesigner];

		/// <summary>
		/// Lexem is stored here as plain text; nothing in this class parses it, unlike
		/// VALIDATE_ATTACHMENT_LEXEM.CompiledCondition.
		/// </summary>
		public StringField Lexem => (StringField)Fields[aLexem];

		public DateTimeField EndDate => (DateTimeField)Fields[aEndDate];

		public DateTimeField EditingDate => (DateTimeField)Fields[aEditingDate];

		public StringField PropertyName => (StringField)Fields[aPropertyName];

		/// <summary>
		/// References cast the stored value to the target entity, so a mismatched object throws
		/// when read.
		/// </summary>
		public FILE File { get => (FILE)Fields[pFile].Value; set => Fields[pFile].Value = value; }

		public ENTITIES Entities { get => (ENTITIES)Fields[pEntities].Value; set => Fields[pEntities].Value = value; }

		public USERS Users { get => (USERS)Fields[pUsers].Value; set => Fields[pUsers].Value = value; }

		/// <summary>
		/// Without an apartment the inherited static lookup is used; otherwise the given apartment
		/// supplies the instance for _Entity.
		/// </summary>
		public static PROPERTY_CUSTOM_FORM_BASE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (PROPERTY_CUSTOM_FORM_BASE)GetInstance(_Entity, isNew);
			return (PROPERTY_CUSTOM_FORM_BASE)apartment.GetInstance(_Entity, isNew);
		}

		public static PROPERTY_CUSTOM_FORM_BASE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (PROPERTY_CUSTOM_FORM_BASE)GetInstance(_Entity, primaryKey);
			return (PROPERTY_CUSTOM_FORM_BASE)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// After base setup, Users is set to LocalConfiguration.CurrentUser and EditingDate to
		/// LocalConfiguration.GetDateTime(), so each initialized record starts stamped with a user
		/// and a time. Nothing in this class updates EditingDate again.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			Users = LocalConfiguration.CurrentUser;
			EditingDate.Value = LocalConfiguration.GetDateTime();
		}

		/// <summary>
		/// Appends PropertyName to the base paths as a single-step path, in contrast to the
		/// two-step path in ONCOLOGY_SLUCH, so the name is required in addition to whatever the
		/// base already lists.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection paths = base.GetRequiredAttributes(context);
			paths.Add(siaPropertyName);
			return paths;
		}
	}
}
