using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;
using System;
using System.Runtime.Serialization;

namespace WELTELIN.Entities
{
	/// <summary>Груп объектов CLASS = DEL_HOUSE. <para>Сведения по отдельным зданиям, сооружениям</para></summary>
	[Serializable]
	public class DEL_HOUSE : WELTELINDataObject
	{
		/// <summary>
		/// Binds the object to "WELTELIN.DEL_HOUSE"; this must stay equal to _Entity.
		/// </summary>
		public DEL_HOUSE() : base("WELTELIN.DEL_HOUSE") { }
		/// <summary>
		/// Used by KernelGetObject() to create a blank copy that keeps the current DataName.
		/// </summary>
		protected DEL_HOUSE(string DataName) : base(DataName) { }
		/// <summary>
		/// Builds an object for an existing record from its description, workspace and primary key.
		/// </summary>
		protected DEL_HOUSE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue ) { }
		/// <summary>
		/// Deserialization constructor required by [Serializable].
		/// </summary>
		protected DEL_HOUSE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#region public static readonly StepString

		/// <summary>
		/// Field names here use mixed case ("HouseID", "UpdateDate"), unlike DEL_ADDROBJ; queries
		/// must use these exact spellings.
		/// </summary>
		public static readonly StepString siaHouseID = new StepString(aHouseID);	
		public static readonly StepString siaHouseGUID = new StepString(aHouseGUID);	
		public static readonly StepString siaPostalCode = new StepString(aPostalCode);	
		public static readonly StepString siaIFNSFL = new StepString(aIFNSFL);	
		public static readonly StepString siaTERRIFNSFL = new StepString(aTERRIFNSFL);	
		public static readonly StepString siaIFNSUL = new StepString(aIFNSUL);	
		public static readonly StepString siaTERRIFNSUL = new StepString(aTERRIFNSUL);	
		public static readonly StepString siaOKATO = new StepString(aOKATO);	
		public static readonly StepString siaOKTMO = new StepString(aOKTMO);	
		public static readonly StepString siaUpdateDate = new StepString(aUpdateDate);	
		public static readonly StepString siaHouseNum = new StepString(aHouseNum);	
		public static readonly StepString siaESTSTATUS = new StepString(aESTSTATUS);	
		public static readonly StepString siaBUILDNUM = new StepString(aBUILDNUM);	
		public static readonly StepString siaStrucNum = new StepString(aStrucNum);	
		public static readonly StepString siaStrStatus = new StepString(aStrStatus);	
		public static readonly StepString siaAOGUID = new StepString(aAOGUID);	
		public static readonly StepString siaStartDate = new StepString(aStartDate);	
		public static readonly StepString siaEndDate = new StepString(aEndDate);	
		public static readonly StepString siaStatStatus = new StepString(aStatStatus);	
		public static readonly StepString siaCounter = new StepString(aCounter);	
		public static readonly StepString siaCadNum = new StepString(aCadNum);	
		public static readonly StepString siaIsDelete = new StepString(aIsDelete);	
		public static readonly StepString sichDIVTYPE = new StepString(chDIVTYPE);
		/// <summary>
		/// Link field is spelled "NormDOC" here but "NORMDOC" in DEL_ADDROBJ, so the two constants
		/// cannot be swapped.
		/// </summary>
		public static readonly StepString sipNormDOC = new StepString(pNormDOC);
		#endregion
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.HouseID</summary>
		public GuidField HouseID => (GuidField)this.Fields[aHouseID];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.HouseGUID</summary>
		public GuidField HouseGUID => (GuidField)this.Fields[aHouseGUID];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.PostalCode</summary>
		public StringField PostalCode => (StringField)this.Fields[aPostalCode];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.IFNSFL</summary>
		public StringField IFNSFL => (StringField)this.Fields[aIFNSFL];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.TERRIFNSFL</summary>
		public StringField TERRIFNSFL => (StringField)this.Fields[aTERRIFNSFL];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.IFNSUL</summary>
		public StringField IFNSUL => (StringField)this.Fields[aIFNSUL];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.TERRIFNSUL</summary>
		public StringField TERRIFNSUL => (StringField)this.Fields[aTERRIFNSUL];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.OKATO</summary>
		public StringField OKATO => (StringField)this.Fields[aOKATO];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.OKTMO</summary>
		public StringField OKTMO => (StringField)this.Fields[aOKTMO];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.UpdateDate</summary>
		public DateTimeField UpdateDate => (DateTimeField)this.Fields[aUpdateDate];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.HouseNum</summary>
		public StringField HouseNum => (StringField)this.Fields[aHouseNum];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.ESTSTATUS</summary>
		public IntField ESTSTATUS => (IntField)this.Fields[aESTSTATUS];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.BUILDNUM</summary>
		public StringField BUILDNUM => (StringField)this.Fields[aBUILDNUM];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.StrucNum</summary>
		public StringField StrucNum => (StringField)this.Fields[aStrucNum];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.StrStatus</summary>
		public StringField StrStatus => (StringField)this.Fields[aStrStatus];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.AOGUID</summary>
		public GuidField AOGUID => (GuidField)this.Fields[aAOGUID];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.StartDate</summary>
		public DateTimeField StartDate => (DateTimeField)this.Fields[aStartDate];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.EndDate</summary>
		public DateTimeField EndDate => (DateTimeField)this.Fields[aEndDate];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.StatStatus</summary>
		public IntField StatStatus => (IntField)this.Fields[aStatStatus];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.Counter</summary>
		public IntField Counter => (IntField)this.Fields[aCounter];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.CadNum</summary>
		public StringField CadNum => (StringField)this.Fields[aCadNum];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.IsDelete</summary>
		public BoolField IsDelete => (BoolField)this.Fields[aIsDelete];
 
		/// <summary>Поле объекта WELTELIN.DEL_HOUSE.DIVTYPE</summary>
		public ChoiceField DIVTYPE => (ChoiceField)this.Fields[chDIVTYPE];
		
		/// <summary>
		/// Returns the concrete DEL_HOUSE so typed casts on loaded objects succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new DEL_HOUSE(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a new blank DEL_HOUSE under the same DataName.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new DEL_HOUSE(this.DataName);
		}

		/// <summary>
		/// <para>Нормативный документ</para>
		/// </summary>
		public NORMDOC NormDOC
		{
			// The cast throws if the linked value is not a NORMDOC; a null link gives null.
			get => (NORMDOC)this.Fields[pNormDOC].Value;
			set => this.Fields[pNormDOC].Value = value;
		}
		/// <summary>
		/// Получить экземпляр DEL_HOUSE
		/// </summary>
		/// <param name="isNew"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static DEL_HOUSE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no workspace the shared lookup is used; otherwise the object belongs to the
			// given apartment.
			if (apartment == null)
				return (DEL_HOUSE)GetInstance(_Entity, isNew);
			else
				return (DEL_HOUSE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить существующий экземпляр DEL_HOUSE
		/// </summary>
		/// <param name="primaryKey"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static new DEL_HOUSE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The "new" modifier hides the base GetInstance(object) so callers get a typed
			// DEL_HOUSE.
			if (apartment == null)
				return (DEL_HOUSE)GetInstance(_Entity, primaryKey);
			else
				return (DEL_HOUSE)apartment.GetInstance(_Entity, primaryKey);
		}
	/// <summary>Имя объекта описания</summary>
	public const string ObjectDescription = "Сведения по отдельным зданиям, сооружениям";

	/// <summary>Абсолютное имя объекта описания</summary>
	public new const string _Entity = "WELTELIN.DEL_HOUSE";
	/// <summary>Имя поля HouseID</summary>
	public const string aHouseID = "HouseID";
	/// <summary>Имя поля HouseGUID</summary>
	public const string aHouseGUID = "HouseGUID";
	/// <summary>Имя поля PostalCode</summary>
	public const string aPostalCode = "PostalCode";
	/// <summary>Имя поля IFNSFL</summary>
	public const string aIFNSFL = "IFNSFL";
	/// <summary>Имя поля TERRIFNSFL</summary>
	public const string aTERRIFNSFL = "TERRIFNSFL";
	/// <summary>Имя поля IFNSUL</summary>
	public const string aIFNSUL = "IFNSUL";
	/// <summary>Имя поля TERRIFNSUL</summary>
	public const string aTERRIFNSUL = "TERRIFNSUL";
	/// <summary>Имя поля OKATO</summary>
	public const string aOKATO = "OKATO";
	/// <summary>Имя поля OKTMO</summary>
	public const string aOKTMO = "OKTMO";
	/// <summary>Имя поля UpdateDate</summary>
	public const string aUpdateDate = "UpdateDate";
	/// <summary>Имя поля HouseNum</summary>
	public const string aHouseNum = "HouseNum";
	/// <summary>Имя поля ESTSTATUS</summary>
	public const string aESTSTATUS = "ESTSTATUS";
	/// <summary>Имя поля BUILDNUM</summary>
	public const string aBUILDNUM = "BUILDNUM";
	/// <summary>Имя поля StrucNum</summary>
	public const string aStrucNum = "StrucNum";
	/// <summary>Имя поля StrStatus</summary>
	public const string aStrStatus = "StrStatus";
	/// <summary>Имя поля AOGUID</summary>
	public const string aAOGUID = "AOGUID";
	/// <summary>Имя поля StartDate</summary>
	public const string aStartDate = "StartDate";
	/// <summary>Имя поля EndDate</summary>
	public const string aEndDate = "EndDate";
	/// <summary>Имя поля StatStatus</summary>
	public const string aStatStatus = "StatStatus";
	/// <summary>Имя поля Counter</summary>
	public const string aCounter = "Counter";
	/// <summary>Имя поля CadNum</summary>
	public const string aCadNum = "CadNum";
	/// <summary>Имя поля IsDelete</summary>
	public const string aIsDelete = "IsDelete";
	/// <summary>Имя поля DIVTYPE</summary>
	public const string chDIVTYPE = "DIVTYPE";
		/// <summary>Имя поля NormDOC</summary>
	public const string pNormDOC = "NormDOC";
	/// <summary>
	/// Allowed DIVTYPE codes 0, 1, 2; these must stay in step with DEL_ADDROBJ._DIVTYPE.
	/// </summary>
	public static class _DIVTYPE
	{
		public const int _0 = 0;
		public const int _1 = 1;
		public const int _2 = 2;
	}
	}
}
