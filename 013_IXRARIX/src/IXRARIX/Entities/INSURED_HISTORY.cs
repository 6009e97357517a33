/*
 * Holds a snapshot of an insured person's attributes: name parts, identifiers, birth and death
 * dates, a photo and two choice fields. These come with a HistoryID and references to a sex value,
 * a change type and a changeset. Each accessor finds its field by name in the inherited Fields
 * collection. Choice fields come back as ChoiceField objects, and nested classes name the integer
 * values listed under the same choice names. Static GetInstance methods create or load rows
 * through BaseObject or a given Apartment. StepString copies of every name serve as attribute
 * paths.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	#region ENTITIES
	[Serializable]
	public class INSURED_HISTORY : IESDataObject
	{
		/// <summary>
		/// Name prefixes: a for plain typed fields, ch for choice fields, p for references read and
		/// written through Fields[name].Value.
		/// </summary>
		public const string aInsuredID = "InsuredID";
		public const string aLastName = "LastName";
		public const string aFirstName = "FirstName";
		public const string aPatronymic = "Patronymic";
		public const string aSNILS = "SNILS";
		public const string aTFOMS_ID = "TFOMS_ID";
		public const string aBirthday = "Birthday";
		public const string aDateDeath = "DateDeath";
		public const string aPhoto = "Photo";
		public const string aENP = "ENP";
		public const string aFIO = "FIO";
		public const string aHistoryID = "HistoryID";
		/// <summary>
		/// The name is spelled TrueBirhday here, in its StepString and in the nested class; Fields
		/// lookups match the exact string, so the spelling has to stay the same in all three.
		/// </summary>
		public const string chTrueBirhday = "TrueBirhday";
		public const string chDOST = "DOST";
		public const string pSex = "Sex";
		public const string pChangeType = "ChangeType";
		public const string pChangeset = "Changeset";
		public const string ObjectDescription = "Застрахованный - история изменений";
		/// <summary>
		/// Entity name given to the base constructor and to both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.INSURED_HISTORY";

		public INSURED_HISTORY() : base(_Entity)
		{
		}

		protected INSURED_HISTORY(string DataName) : base(DataName)
		{
		}

		protected INSURED_HISTORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor forwarding to the base; each serializable subclass restored
		/// through this signature needs its own.
		/// </summary>
		protected INSURED_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory hooks returning INSURED_HISTORY, so instances built by the base expose these
		/// typed accessors.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new INSURED_HISTORY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new INSURED_HISTORY(DataName);
		}

		public GuidField InsuredID
		{
			get { return (GuidField)Fields[aInsuredID]; }
		}

		public StringField LastName
		{
			get { return (StringField)Fields[aLastName]; }
		}

		public StringField FirstName
		{
			get { return (StringField)Fields[aFirstName]; }
		}

		public StringField Patronymic
		{
			get { return (StringField)Fields[aPatronymic]; }
		}

		public StringField SNILS
		{
			get { return (StringField)Fields[aSNILS]; }
		}

		public StringField TFOMS_ID
		{
			get { return (StringField)Fields[aTFOMS_ID]; }
		}

		public DateTimeField Birthday
		{
			get { return (DateTimeField)Fields[aBirthday]; }
		}

		public DateTimeField DateDeath
		{
			get { return (DateTimeField)Fields[aDateDeath]; }
		}

		/// <summary>
		/// Photo is exposed as an ImageField; as with every accessor here, the cast throws if
		/// Fields holds another field type under that name.
		/// </summary>
		public ImageField Photo
		{
			get { return (ImageField)Fields[aPhoto]; }
		}

		public StringField ENP
		{
			get { return (StringField)Fields[aENP]; }
		}

		public StringField FIO
		{
			get { return (StringField)Fields[aFIO]; }
		}

		public IntField HistoryID
		{
			get { return (IntField)Fields[aHistoryID]; }
		}

		/// <summary>
		/// The nested _TrueBirhday and _DOST classes name integer values under the same names as
		/// these two choice fields.
		/// </summary>
		public ChoiceField TrueBirhday
		{
			get { return (ChoiceField)Fields[chTrueBirhday]; }
		}

		public ChoiceField DOST
		{
			get { return (ChoiceField)Fields[chDOST]; }
		}

		/// <summary>
		/// Returns the V005_SEX object held in the field's Value; assigning replaces that object.
		/// </summary>
		public V005_SEX Sex
		{
			get { return (V005_SEX)Fields[pSex].Value; }
			set { Fields[pSex].Value = value; }
		}

		public RaldaVia.Entities.ENUMS ChangeType
		{
			get { return (RaldaVia.Entities.ENUMS)Fields[pChangeType].Value; }
			set { Fields[pChangeType].Value = value; }
		}

		public RaldaVia.Entities.CHANGESET Changeset
		{
			get { return (RaldaVia.Entities.CHANGESET)Fields[pChangeset].Value; }
			set { Fields[pChangeset].Value = value; }
		}

		/// <summary>
		/// BaseObject is used when no Apartment is given, otherwise the Apartment; isNew defaults
		/// to true.
		/// </summary>
		public static INSURED_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (INSURED_HISTORY)BaseObject.GetInstance(_Entity, isNew);
			return (INSURED_HISTORY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by primary key through the same two paths; a result of another type makes the cast
		/// throw.
		/// </summary>
		public static INSURED_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (INSURED_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
			return (INSURED_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}

		public static readonly StepString siaInsuredID = new StepString("InsuredID");
		public static readonly StepString siaLastName = new StepString("LastName");
		public static readonly StepString siaFirstName = new StepString("FirstName");
		public static readonly StepString siaPatronymic = new StepString("Patronymic");
		public static readonly StepString siaSNILS = new StepString("SNILS");
		public static readonly StepString siaTFOMS_ID = new StepString("TFOMS_ID");
		public static readonly StepString siaBirthday = new StepString("Birthday");
		public static readonly StepString siaDateDeath = new StepString("DateDeath");
		public static readonly StepString siaPhoto = new StepString("Photo");
		public static readonly StepString siaENP = new StepString("ENP");
		public static readonly StepString siaFIO = new StepString("FIO");
		public static readonly StepString siaHistoryID = new StepString("HistoryID");
		public static readonly StepString sichTrueBirhday = new StepString("TrueBirhday");
		public static readonly StepString sichDOST = new StepString("DOST");
		public static readonly StepString sipSex = new StepString("Sex");
		public static readonly StepString sipChangeType = new StepString("ChangeType");
		public static readonly StepString sipChangeset = new StepString("Changeset");

		/// <summary>
		/// Six constants, each a distinct power of two from 2 to 64, named by their own value; no
		/// constant for 1 is defined.
		/// </summary>
		public static class _DOST
		{
			public const int _2 = 2;
			public const int _4 = 4;
			public const int _8 = 8;
			public const int _16 = 16;
			public const int _32 = 32;
			public const int _64 = 64;
		}

		/// <summary>
		/// Three constants, 1 to 3, each named by its own value.
		/// </summary>
		public static class _TrueBirhday
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}
	}
	#endregion
}
