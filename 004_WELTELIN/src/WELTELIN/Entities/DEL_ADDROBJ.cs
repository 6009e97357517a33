using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;
using System;
using System.Runtime.Serialization;

namespace WELTELIN.Entities
{
	/// <summary>Груп объектов CLASS = DEL_ADDROBJ. <para>Реестр образующих элементов</para></summary>
	[Serializable]
	public class DEL_ADDROBJ : WELTELINDataObject
	{
		/// <summary>
		/// Parameterless constructor binds the object to the absolute name "WELTELIN.DEL_ADDROBJ"; it
		/// must stay equal to _Entity, or field lookups go to a different description.
		/// </summary>
		public DEL_ADDROBJ() : base("WELTELIN.DEL_ADDROBJ") { }
		/// <summary>
		/// Used by KernelGetObject() to make a blank copy under the same DataName, so a subclass
		/// registered under another name keeps that name.
		/// </summary>
		protected DEL_ADDROBJ(string DataName) : base(DataName) { }
		/// <summary>
		/// Builds an object bound to a description, a workspace and a primary key value; reached
		/// through KernelGetObject when an existing record is loaded.
		/// </summary>
		protected DEL_ADDROBJ(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue ) { }
		/// <summary>
		/// Needed for [Serializable]: the runtime restores the object through this constructor, and
		/// removing it breaks deserialization of saved instances.
		/// </summary>
		protected DEL_ADDROBJ(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#region public static readonly StepString

		/// <summary>
		/// Each StepString wraps a field name constant for use in query expressions; renaming a
		/// constant below changes the name used in the query, so it must still match the stored
		/// field.
		/// </summary>
		public static readonly StepString siaAOGUID = new StepString(aAOGUID);	
		public static readonly StepString siaFORMALNAME = new StepString(aFORMALNAME);	
		public static readonly StepString siaREGIONCODE = new StepString(aREGIONCODE);	
		public static readonly StepString siaAUTOCODE = new StepString(aAUTOCODE);	
		public static readonly StepString siaAREACODE = new StepString(aAREACODE);	
		public static readonly StepString siaCITYCODE = new StepString(aCITYCODE);	
		public static readonly StepString siaCTARCODE = new StepString(aCTARCODE);	
		public static readonly StepString siaPLACECODE = new StepString(aPLACECODE);	
		public static readonly StepString siaPLANCODE = new StepString(aPLANCODE);	
		public static readonly StepString siaSTREETCODE = new StepString(aSTREETCODE);	
		public static readonly StepString siaEXTRCODE = new StepString(aEXTRCODE);	
		public static readonly StepString siaSEXTCODE = new StepString(aSEXTCODE);	
		public static readonly StepString siaOFFNAME = new StepString(aOFFNAME);	
		public static readonly StepString siaPOSTALCODE = new StepString(aPOSTALCODE);	
		public static readonly StepString siaIFNSFL = new StepString(aIFNSFL);	
		public static readonly StepString siaIFNSUL = new StepString(aIFNSUL);	
		public static readonly StepString siaTERRIFNSFL = new StepString(aTERRIFNSFL);	
		public static readonly StepString siaTERRIFNSUL = new StepString(aTERRIFNSUL);	
		public static readonly StepString siaOKATO = new StepString(aOKATO);	
		public static readonly StepString siaOKTMO = new StepString(aOKTMO);	
		public static readonly StepString siaUPDATEDATE = new StepString(aUPDATEDATE);	
		public static readonly StepString siaSHORTNAME = new StepString(aSHORTNAME);	
		public static readonly StepString siaAOLEVEL = new StepString(aAOLEVEL);	
		public static readonly StepString siaPARENTGUID = new StepString(aPARENTGUID);	
		public static readonly StepString siaAOID = new StepString(aAOID);	
		public static readonly StepString siaPREVID = new StepString(aPREVID);	
		public static readonly StepString siaNEXTID = new StepString(aNEXTID);	
		public static readonly StepString siaCODE = new StepString(aCODE);	
		public static readonly StepString siaPLAINCODE = new StepString(aPLAINCODE);	
		public static readonly StepString siaCENTSTATUS = new StepString(aCENTSTATUS);	
		public static readonly StepString siaOPERSTATUS = new StepString(aOPERSTATUS);	
		public static readonly StepString siaCURRSTATUS = new StepString(aCURRSTATUS);	
		public static readonly StepString siaSTARTDATE = new StepString(aSTARTDATE);	
		public static readonly StepString siaENDDATE = new StepString(aENDDATE);	
		public static readonly StepString siaCADNUM = new StepString(aCADNUM);	
		public static readonly StepString siaIsDelete = new StepString(aIsDelete);	
		/// <summary>
		/// Choice fields use the ch prefix; their allowed integer codes are listed in the nested
		/// _ACTSTATUS, _LIVESTATUS and _DIVTYPE classes.
		/// </summary>
		public static readonly StepString sichACTSTATUS = new StepString(chACTSTATUS);
		public static readonly StepString sichLIVESTATUS = new StepString(chLIVESTATUS);
		public static readonly StepString sichDIVTYPE = new StepString(chDIVTYPE);
		/// <summary>
		/// The p prefix marks the link to a NORMDOC object, read and written through the NORMDOC
		/// property rather than through a typed field.
		/// </summary>
		public static readonly StepString sipNORMDOC = new StepString(pNORMDOC);
		#endregion
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.AOGUID</summary>
		public GuidField AOGUID => (GuidField)this.Fields[aAOGUID];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.FORMALNAME</summary>
		public StringField FORMALNAME => (StringField)this.Fields[aFORMALNAME];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.REGIONCODE</summary>
		public StringField REGIONCODE => (StringField)this.Fields[aREGIONCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.AUTOCODE</summary>
		public StringField AUTOCODE => (StringField)this.Fields[aAUTOCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.AREACODE</summary>
		public StringField AREACODE => (StringField)this.Fields[aAREACODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.CITYCODE</summary>
		public StringField CITYCODE => (StringField)this.Fields[aCITYCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.CTARCODE</summary>
		public StringField CTARCODE => (StringField)this.Fields[aCTARCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.PLACECODE</summary>
		public StringField PLACECODE => (StringField)this.Fields[aPLACECODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.PLANCODE</summary>
		public StringField PLANCODE => (StringField)this.Fields[aPLANCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.STREETCODE</summary>
		public StringField STREETCODE => (StringField)this.Fields[aSTREETCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.EXTRCODE</summary>
		public StringField EXTRCODE => (StringField)this.Fields[aEXTRCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.SEXTCODE</summary>
		public StringField SEXTCODE => (StringField)this.Fields[aSEXTCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.OFFNAME</summary>
		public StringField OFFNAME => (StringField)this.Fields[aOFFNAME];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.POSTALCODE</summary>
		public StringField POSTALCODE => (StringField)this.Fields[aPOSTALCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.IFNSFL</summary>
		public StringField IFNSFL => (StringField)this.Fields[aIFNSFL];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.IFNSUL</summary>
		public StringField IFNSUL => (StringField)this.Fields[aIFNSUL];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.TERRIFNSFL</summary>
		public StringField TERRIFNSFL => (StringField)this.Fields[aTERRIFNSFL];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.TERRIFNSUL</summary>
		public StringField TERRIFNSUL => (StringField)this.Fields[aTERRIFNSUL];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.OKATO</summary>
		public StringField OKATO => (StringField)this.Fields[aOKATO];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.OKTMO</summary>
		public StringField OKTMO => (StringField)this.Fields[aOKTMO];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.UPDATEDATE</summary>
		public DateTimeField UPDATEDATE => (DateTimeField)this.Fields[aUPDATEDATE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.SHORTNAME</summary>
		public StringField SHORTNAME => (StringField)this.Fields[aSHORTNAME];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.AOLEVEL</summary>
		public IntField AOLEVEL => (IntField)this.Fields[aAOLEVEL];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.PARENTGUID</summary>
		public GuidField PARENTGUID => (GuidField)this.Fields[aPARENTGUID];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.AOID</summary>
		public GuidField AOID => (GuidField)this.Fields[aAOID];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.PREVID</summary>
		public GuidField PREVID => (GuidField)this.Fields[aPREVID];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.NEXTID</summary>
		public GuidField NEXTID => (GuidField)this.Fields[aNEXTID];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.CODE</summary>
		public StringField CODE => (StringField)this.Fields[aCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.PLAINCODE</summary>
		public StringField PLAINCODE => (StringField)this.Fields[aPLAINCODE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.CENTSTATUS</summary>
		public IntField CENTSTATUS => (IntField)this.Fields[aCENTSTATUS];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.OPERSTATUS</summary>
		public IntField OPERSTATUS => (IntField)this.Fields[aOPERSTATUS];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.CURRSTATUS</summary>
		public IntField CURRSTATUS => (IntField)this.Fields[aCURRSTATUS];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.STARTDATE</summary>
		public DateTimeField STARTDATE => (DateTimeField)this.Fields[aSTARTDATE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.ENDDATE</summary>
		public DateTimeField ENDDATE => (DateTimeField)this.Fields[aENDDATE];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.CADNUM</summary>
		public StringField CADNUM => (StringField)this.Fields[aCADNUM];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.IsDelete</summary>
		public BoolField IsDelete => (BoolField)this.Fields[aIsDelete];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.ACTSTATUS</summary>
		public ChoiceField ACTSTATUS => (ChoiceField)this.Fields[chACTSTATUS];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.LIVESTATUS</summary>
		public ChoiceField LIVESTATUS => (ChoiceField)this.Fields[chLIVESTATUS];
 
		/// <summary>Поле объекта WELTELIN.DEL_ADDROBJ.DIVTYPE</summary>
		public ChoiceField DIVTYPE => (ChoiceField)this.Fields[chDIVTYPE];
		
		/// <summary>
		/// Factory hook for the base class: returns the concrete type so an object loaded by key is
		/// a DEL_ADDROBJ and the casts in GetInstance succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new DEL_ADDROBJ(od, apartment, pkValue);
		}

		/// <summary>
		/// Factory hook for a new object; passing this.DataName keeps the description name of the
		/// current instance.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new DEL_ADDROBJ(this.DataName);
		}

		/// <summary>
		/// <para>Нормативный документ</para>
		/// </summary>
		public NORMDOC NORMDOC
		{
			// The cast throws InvalidCastException if the linked value is not a NORMDOC; a null
			// link gives null.
			get => (NORMDOC)this.Fields[pNORMDOC].Value;
			set => this.Fields[pNORMDOC].Value = value;
		}
		/// <summary>
		/// Получить экземпляр DEL_ADDROBJ
		/// </summary>
		/// <param name="isNew"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static DEL_ADDROBJ GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without a workspace the shared base lookup is used; with one, the object is created
			// inside that apartment.
			if (apartment == null)
				return (DEL_ADDROBJ)GetInstance(_Entity, isNew);
			else
				return (DEL_ADDROBJ)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить существующий экземпляр DEL_ADDROBJ
		/// </summary>
		/// <param name="primaryKey"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static new DEL_ADDROBJ GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Hides the inherited GetInstance(object) with "new" so callers get a typed
			// DEL_ADDROBJ; the cast fails if the key resolves to another type.
			if (apartment == null)
				return (DEL_ADDROBJ)GetInstance(_Entity, primaryKey);
			else
				return (DEL_ADDROBJ)apartment.GetInstance(_Entity, primaryKey);
		}
	/// <summary>Имя объекта описания</summary>
	public const string ObjectDescription = "Реестр образующих элементов";

	/// <summary>Абсолютное имя объекта описания</summary>
	public new const string _Entity = "WELTELIN.DEL_ADDROBJ";
	/// <summary>Имя поля AOGUID</summary>
	public const string aAOGUID = "AOGUID";
	/// <summary>Имя поля FORMALNAME</summary>
	public const string aFORMALNAME = "FORMALNAME";
	/// <summary>Имя поля REGIONCODE</summary>
	public const string aREGIONCODE = "REGIONCODE";
	/// <summary>Имя поля AUTOCODE</summary>
	public const string aAUTOCODE = "AUTOCODE";
	/// <summary>Имя поля AREACODE</summary>
	public const string aAREACODE = "AREACODE";
	/// <summary>Имя поля CITYCODE</summary>
	public const string aCITYCODE = "CITYCODE";
	/// <summary>Имя поля CTARCODE</summary>
	public const string aCTARCODE = "CTARCODE";
	/// <summary>Имя поля PLACECODE</summary>
	public const string aPLACECODE = "PLACECODE";
	/// <summary>Имя поля PLANCODE</summary>
	public const string aPLANCODE = "PLANCODE";
	/// <summary>Имя поля STREETCODE</summary>
	public const string aSTREETCODE = "STREETCODE";
	/// <summary>Имя поля EXTRCODE</summary>
	public const string aEXTRCODE = "EXTRCODE";
	/// <summary>Имя поля SEXTCODE</summary>
	public const string aSEXTCODE = "SEXTCODE";
	/// <summary>Имя поля OFFNAME</summary>
	public const string aOFFNAME = "OFFNAME";
	/// <summary>Имя поля POSTALCODE</summary>
	public const string aPOSTALCODE = "POSTALCODE";
	/// <summary>Имя поля IFNSFL</summary>
	public const string aIFNSFL = "IFNSFL";
	/// <summary>Имя поля IFNSUL</summary>
	public const string aIFNSUL = "IFNSUL";
	/// <summary>Имя поля TERRIFNSFL</summary>
	public const string aTERRIFNSFL = "TERRIFNSFL";
	/// <summary>Имя поля TERRIFNSUL</summary>
	public const string aTERRIFNSUL = "TERRIFNSUL";
	/// <summary>Имя поля OKATO</summary>
	public const string aOKATO = "OKATO";
	/// <summary>Имя поля OKTMO</summary>
	public const string aOKTMO = "OKTMO";
	/// <summary>Имя поля UPDATEDATE</summary>
	public const string aUPDATEDATE = "UPDATEDATE";
	/// <summary>Имя поля SHORTNAME</summary>
	public const string aSHORTNAME = "SHORTNAME";
	/// <summary>Имя поля AOLEVEL</summary>
	public const string aAOLEVEL = "AOLEVEL";
	/// <summary>Имя поля PARENTGUID</summary>
	public const string aPARENTGUID = "PARENTGUID";
	/// <summary>Имя поля AOID</summary>
	public const string aAOID = "AOID";
	/// <summary>Имя поля PREVID</summary>
	public const string aPREVID = "PREVID";
	/// <summary>Имя поля NEXTID</summary>
	public const string aNEXTID = "NEXTID";
	/// <summary>Имя поля CODE</summary>
	public const string aCODE = "CODE";
	/// <summary>Имя поля PLAINCODE</summary>
	public const string aPLAINCODE = "PLAINCODE";
	/// <summary>Имя поля CENTSTATUS</summary>
	public const string aCENTSTATUS = "CENTSTATUS";
	/// <summary>Имя поля OPERSTATUS</summary>
	public const string aOPERSTATUS = "OPERSTATUS";
	/// <summary>Имя поля CURRSTATUS</summary>
	public const string aCURRSTATUS = "CURRSTATUS";
	/// <summary>Имя поля STARTDATE</summary>
	public const string aSTARTDATE = "STARTDATE";
	/// <summary>Имя поля ENDDATE</summary>
	public const string aENDDATE = "ENDDATE";
	/// <summary>Имя поля CADNUM</summary>
	public const string aCADNUM = "CADNUM";
	/// <summary>Имя поля IsDelete</summary>
	public const string aIsDelete = "IsDelete";
	/// <summary>Имя поля ACTSTATUS</summary>
	public const string chACTSTATUS = "ACTSTATUS";
	/// <summary>Имя поля LIVESTATUS</summary>
	public const string chLIVESTATUS = "LIVESTATUS";
	/// <summary>Имя поля DIVTYPE</summary>
	public const string chDIVTYPE = "DIVTYPE";
		/// <summary>Имя поля NORMDOC</summary>
	public const string pNORMDOC = "NORMDOC";
	/// <summary>
	/// Allowed codes of ACTSTATUS; the class holds only 0 and 1.
	/// </summary>
	public static class _ACTSTATUS
	{
		public const int _0 = 0;
		public const int _1 = 1;
	}
	/// <summary>
	/// Allowed codes of DIVTYPE: 0, 1 and 2. DEL_HOUSE declares the same three codes separately, so
	/// a change must be made in both places.
	/// </summary>
	public static class _DIVTYPE
	{
		public const int _0 = 0;
		public const int _1 = 1;
		public const int _2 = 2;
	}
	/// <summary>
	/// Allowed codes of LIVESTATUS; the class holds only 0 and 1.
	/// </summary>
	public static class _LIVESTATUS
	{
		public const int _0 = 0;
		public const int _1 = 1;
	}
	}
}
