/*
 * Defines an entity class for the record named by _Entity and exposes its columns through typed
 * field accessors. The columns come in three kinds by prefix. The a-prefixed plain columns return
 * their field objects. The ch-prefixed choice columns keep their integer codes in nested static
 * classes. The single p-prefixed column, NORMDOC, is read and written as a referenced entity
 * through the field's Value. Every accessor indexes the inherited Fields collection with its key
 * and casts the result, and objects come from the static GetInstance overloads or from inherited
 * code through the KernelGetObject overrides.
 */
using System;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;

namespace WELTELIN.Entities
{
  /// <summary>
  /// Реестр образующих элементов
  /// </summary>
  [Serializable]
  public class ADDROBJ : WELTELIN.Entities.WELTELINDataObject
  {
    #region StaticConstruct

      /// <summary>
      /// Each column name is declared twice: the const is the key the matching property below
      /// passes to Fields, and the si-prefixed StepString wraps the same text once at type
      /// initialisation, so both change together if the const does.
      /// </summary>
      public const string aAOGUID = "AOGUID";
      public static readonly GEst.Expression.StepString siaAOGUID = new GEst.Expression.StepString(aAOGUID);

      public const string aFORMALNAME = "FORMALNAME";
      public static readonly GEst.Expression.StepString siaFORMALNAME = new GEst.Expression.StepString(aFORMALNAME);

      /// <summary>
      /// REGIONCODE through SEXTCODE are all read as StringField, so their code values are handled
      /// as text rather than as numbers.
      /// </summary>
      public const string aREGIONCODE = "REGIONCODE";
      public static readonly GEst.Expression.StepString siaREGIONCODE = new GEst.Expression.StepString(aREGIONCODE);

      public const string aAUTOCODE = "AUTOCODE";
      public static readonly GEst.Expression.StepString siaAUTOCODE = new GEst.Expression.StepString(aAUTOCODE);

      public const string aAREACODE = "AREACODE";
      public static readonly GEst.Expression.StepString siaAREACODE = new GEst.Expression.StepString(aAREACODE);

      public const string aCITYCODE = "CITYCODE";
      public static readonly GEst.Expression.StepString siaCITYCODE = new GEst.Expression.StepString(aCITYCODE);

      public const string aCTARCODE = "CTARCODE";
      public static readonly GEst.Expression.StepString siaCTARCODE = new GEst.Expression.StepString(aCTARCODE);

      public const string aPLACECODE = "PLACECODE";
      public static readonly GEst.Expression.StepString siaPLACECODE = new GEst.Expression.StepString(aPLACECODE);

      public const string aPLANCODE = "PLANCODE";
      public static readonly GEst.Expression.StepString siaPLANCODE = new GEst.Expression.StepString(aPLANCODE);

      public const string aSTREETCODE = "STREETCODE";
      public static readonly GEst.Expression.StepString siaSTREETCODE = new GEst.Expression.StepString(aSTREETCODE);

      public const string aEXTRCODE = "EXTRCODE";
      public static readonly GEst.Expression.StepString siaEXTRCODE = new GEst.Expression.StepString(aEXTRCODE);

      public const string aSEXTCODE = "SEXTCODE";
      public static readonly GEst.Expression.StepString siaSEXTCODE = new GEst.Expression.StepString(aSEXTCODE);

      public const string aOFFNAME = "OFFNAME";
      public static readonly GEst.Expression.StepString siaOFFNAME = new GEst.Expression.StepString(aOFFNAME);

      public const string aPOSTALCODE = "POSTALCODE";
      public static readonly GEst.Expression.StepString siaPOSTALCODE = new GEst.Expression.StepString(aPOSTALCODE);

      public const string aIFNSFL = "IFNSFL";
      public static readonly GEst.Expression.StepString siaIFNSFL = new GEst.Expression.StepString(aIFNSFL);

      public const string aIFNSUL = "IFNSUL";
      public static readonly GEst.Expression.StepString siaIFNSUL = new GEst.Expression.StepString(aIFNSUL);

      public const string aTERRIFNSFL = "TERRIFNSFL";
      public static readonly GEst.Expression.StepString siaTERRIFNSFL = new GEst.Expression.StepString(aTERRIFNSFL);

      public const string aTERRIFNSUL = "TERRIFNSUL";
      public static readonly GEst.Expression.StepString siaTERRIFNSUL = new GEst.Expression.StepString(aTERRIFNSUL);

      public const string aOKATO = "OKATO";
      public static readonly GEst.Expression.StepString siaOKATO = new GEst.Expression.StepString(aOKATO);

      public const string aOKTMO = "OKTMO";
      public static readonly GEst.Expression.StepString siaOKTMO = new GEst.Expression.StepString(aOKTMO);

      public const string aUPDATEDATE = "UPDATEDATE";
      public static readonly GEst.Expression.StepString siaUPDATEDATE = new GEst.Expression.StepString(aUPDATEDATE);

      public const string aSHORTNAME = "SHORTNAME";
      public static readonly GEst.Expression.StepString siaSHORTNAME = new GEst.Expression.StepString(aSHORTNAME);

      /// <summary>
      /// AOLEVEL is read as an IntField, like CENTSTATUS, OPERSTATUS and CURRSTATUS; these four are
      /// the only plain integer columns in this class.
      /// </summary>
      public const string aAOLEVEL = "AOLEVEL";
      public static readonly GEst.Expression.StepString siaAOLEVEL = new GEst.Expression.StepString(aAOLEVEL);

      /// <summary>
      /// With AOGUID, PARENTGUID, AOID, PREVID and NEXTID are the five GuidField columns; this
      /// class holds them as plain values and resolves none of them to another object.
      /// </summary>
      public const string aPARENTGUID = "PARENTGUID";
      public static readonly GEst.Expression.StepString siaPARENTGUID = new GEst.Expression.StepString(aPARENTGUID);

      public const string aAOID = "AOID";
      public static readonly GEst.Expression.StepString siaAOID = new GEst.Expression.StepString(aAOID);

      public const string aPREVID = "PREVID";
      public static readonly GEst.Expression.StepString siaPREVID = new GEst.Expression.StepString(aPREVID);

      public const string aNEXTID = "NEXTID";
      public static readonly GEst.Expression.StepString siaNEXTID = new GEst.Expression.StepString(aNEXTID);

      public const string aCODE = "CODE";
      public static readonly GEst.Expression.StepString siaCODE = new GEst.Expression.StepString(aCODE);

      public const string aPLAINCODE = "PLAINCODE";
      public static readonly GEst.Expression.StepString siaPLAINCODE = new GEst.Expression.StepString(aPLAINCODE);

      public const string aCENTSTATUS = "CENTSTATUS";
      public static readonly GEst.Expression.StepString siaCENTSTATUS = new GEst.Expression.StepString(aCENTSTATUS);

      public const string aOPERSTATUS = "OPERSTATUS";
      public static readonly GEst.Expression.StepString siaOPERSTATUS = new GEst.Expression.StepString(aOPERSTATUS);

      public const string aCURRSTATUS = "CURRSTATUS";
      public static readonly GEst.Expression.StepString siaCURRSTATUS = new GEst.Expression.StepString(aCURRSTATUS);

      public const string aSTARTDATE = "STARTDATE";
      public static readonly GEst.Expression.StepString siaSTARTDATE = new GEst.Expression.StepString(aSTARTDATE);

      public const string aENDDATE = "ENDDATE";
      public static readonly GEst.Expression.StepString siaENDDATE = new GEst.Expression.StepString(aENDDATE);

      public const string aCADNUM = "CADNUM";
      public static readonly GEst.Expression.StepString siaCADNUM = new GEst.Expression.StepString(aCADNUM);

      /// <summary>
      /// IsDelete keeps its mixed-case spelling, and that exact const text, not an uppercase form,
      /// is what the getter passes to Fields.
      /// </summary>
      public const string aIsDelete = "IsDelete";
      public static readonly GEst.Expression.StepString siaIsDelete = new GEst.Expression.StepString(aIsDelete);

      /// <summary>
      /// The ch-prefixed columns differ from the a-prefixed ones: their getters return ChoiceField,
      /// and each one is followed by a nested class listing its integer codes.
      /// </summary>
      public const string chACTSTATUS = "ACTSTATUS";
      public static readonly GEst.Expression.StepString sichACTSTATUS = new GEst.Expression.StepString(chACTSTATUS);

        /// <summary>
        /// Holds the two codes 0 and 1 as the constants _0 and _1, so ACTSTATUS values can be
        /// compared against these instead of literals; a new code belongs here as another constant.
        /// </summary>
        public static class _ACTSTATUS
        {
          public const int _0 = 0;
          public const int _1 = 1;
        }

      public const string chLIVESTATUS = "LIVESTATUS";
      public static readonly GEst.Expression.StepString sichLIVESTATUS = new GEst.Expression.StepString(chLIVESTATUS);

        public static class _LIVESTATUS
        {
          public const int _0 = 0;
          public const int _1 = 1;
        }

      /// <summary>
      /// DIVTYPE has three codes, 0 to 2, unlike the two-code ACTSTATUS and LIVESTATUS.
      /// </summary>
      public const string chDIVTYPE = "DIVTYPE";
      public static readonly GEst.Expression.StepString sichDIVTYPE = new GEst.Expression.StepString(chDIVTYPE);

        public static class _DIVTYPE
        {
          public const int _0 = 0;
          public const int _1 = 1;
          public const int _2 = 2;
        }

      /// <summary>
      /// The p prefix marks the one column whose property returns the referenced NORMDOC object
      /// itself and has a setter, instead of handing back the field wrapper.
      /// </summary>
      public const string pNORMDOC = "NORMDOC";
      public static readonly GEst.Expression.StepString sipNORMDOC = new GEst.Expression.StepString(pNORMDOC);

    #endregion StaticConstruct
		#region Constructors
		
		public const string ObjectDescription = "Реестр образующих элементов";
		/// <summary>
		/// ObjectDescription has the same text as in ADDR_OBJ, but only _Entity is passed to the
		/// base constructor and to GetInstance, and it differs, so the two classes stay distinct.
		/// </summary>
		public const string _Entity = "WELTELIN.ADDROBJ";
		
		public ADDROBJ() : base(_Entity)
    {
    }

    /// <summary>
    /// KernelGetObject() passes this.DataName here, so a new object takes the current instance's
    /// name rather than the fixed _Entity.
    /// </summary>
    protected ADDROBJ(string DataName) : base(DataName)
    {
    }

    protected ADDROBJ(IObjectDescription od, Apartment apartment, object pkValue)
             : base(od, apartment, pkValue)
    {
    }
    #endregion Constructors
    #region Serialization

    /// <summary>
    /// This deserialization constructor has the signature .NET serialization expects; it adds
    /// nothing and leaves all restoring to the base.
    /// </summary>
    protected ADDROBJ(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
             base(info, context)
    {
    }

    /// <summary>
    /// Overrides the factory hook so that inherited code creating an object from a description,
    /// apartment and primary key gets an ADDROBJ rather than a base instance.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new ADDROBJ(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new ADDROBJ(this.DataName);
    }
    #endregion Serialization
		#region Fields

    /// <summary>
    /// Like the other plain columns, the getter returns the field object rather than its value, so
    /// the value is read or assigned through the field; the cast throws InvalidCastException if
    /// Fields holds a different field type under this key.
    /// </summary>
    public GEst.Common.Fields.GuidField AOGUID
    {
      get
      {
        return (GEst.Common.Fields.GuidField)Fields[aAOGUID];
      }
    }

    public GEst.Common.Fields.StringField FORMALNAME
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aFORMALNAME];
      }
    }

    public GEst.Common.Fields.StringField REGIONCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aREGIONCODE];
      }
    }

    public GEst.Common.Fields.StringField AUTOCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aAUTOCODE];
      }
    }

    public GEst.Common.Fields.StringField AREACODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aAREACODE];
      }
    }

    public GEst.Common.Fields.StringField CITYCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aCITYCODE];
      }
    }

    public GEst.Common.Fields.StringField CTARCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aCTARCODE];
      }
    }

    public GEst.Common.Fields.StringField PLACECODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aPLACECODE];
      }
    }

    public GEst.Common.Fields.StringField PLANCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aPLANCODE];
      }
    }

    public GEst.Common.Fields.StringField STREETCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aSTREETCODE];
      }
    }

    public GEst.Common.Fields.StringField EXTRCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aEXTRCODE];
      }
    }

    public GEst.Common.Fields.StringField SEXTCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aSEXTCODE];
      }
    }

    public GEst.Common.Fields.StringField OFFNAME
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aOFFNAME];
      }
    }

    public GEst.Common.Fields.StringField POSTALCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aPOSTALCODE];
      }
    }

    public GEst.Common.Fields.StringField IFNSFL
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aIFNSFL];
      }
    }

    public GEst.Common.Fields.StringField IFNSUL
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aIFNSUL];
      }
    }

    public GEst.Common.Fields.StringField TERRIFNSFL
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aTERRIFNSFL];
      }
    }

    public GEst.Common.Fields.StringField TERRIFNSUL
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aTERRIFNSUL];
      }
    }

    public GEst.Common.Fields.StringField OKATO
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aOKATO];
      }
    }

    public GEst.Common.Fields.StringField OKTMO
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aOKTMO];
      }
    }

    public GEst.Common.Fields.DateTimeField UPDATEDATE
    {
      get
      {
        return (GEst.Common.Fields.DateTimeField)Fields[aUPDATEDATE];
      }
    }

    public GEst.Common.Fields.StringField SHORTNAME
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aSHORTNAME];
      }
    }

    public GEst.Common.Fields.IntField AOLEVEL
    {
      get
      {
        return (GEst.Common.Fields.IntField)Fields[aAOLEVEL];
      }
    }

    public GEst.Common.Fields.GuidField PARENTGUID
    {
      get
      {
        return (GEst.Common.Fields.GuidField)Fields[aPARENTGUID];
      }
    }

    public GEst.Common.Fields.GuidField AOID
    {
      get
      {
        return (GEst.Common.Fields.GuidField)Fields[aAOID];
      }
    }

    public GEst.Common.Fields.GuidField PREVID
    {
      get
      {
        return (GEst.Common.Fields.GuidField)Fields[aPREVID];
      }
    }

    public GEst.Common.Fields.GuidField NEXTID
    {
      get
      {
        return (GEst.Common.Fields.GuidField)Fields[aNEXTID];
      }
    }

    public GEst.Common.Fields.StringField CODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aCODE];
      }
    }

    public GEst.Common.Fields.StringField PLAINCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aPLAINCODE];
      }
    }

    public GEst.Common.Fields.IntField CENTSTATUS
    {
      get
      {
        return (GEst.Common.Fields.IntField)Fields[aCENTSTATUS];
      }
    }

    public GEst.Common.Fields.IntField OPERSTATUS
    {
      get
      {
        return (GEst.Common.Fields.IntField)Fields[aOPERSTATUS];
      }
    }

    public GEst.Common.Fields.IntField CURRSTATUS
    {
      get
      {
        return (GEst.Common.Fields.IntField)Fields[aCURRSTATUS];
      }
    }

    public GEst.Common.Fields.DateTimeField STARTDATE
    {
      get
      {
        return (GEst.Common.Fields.DateTimeField)Fields[aSTARTDATE];
      }
    }

    public GEst.Common.Fields.DateTimeField ENDDATE
    {
      get
      {
        return (GEst.Common.Fields.DateTimeField)Fields[aENDDATE];
      }
    }

    public GEst.Common.Fields.StringField CADNUM
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aCADNUM];
      }
    }

    public GEst.Common.Fields.BoolField IsDelete
    {
      get
      {
        return (GEst.Common.Fields.BoolField)Fields[aIsDelete];
      }
    }

    /// <summary>
    /// Returns the ChoiceField itself; compare its value with the constants in the nested
    /// _ACTSTATUS class.
    /// </summary>
    public GEst.Common.Fields.ChoiceField ACTSTATUS
    {
      get
      {
        return (GEst.Common.Fields.ChoiceField)Fields[chACTSTATUS];
      }
    }

    public GEst.Common.Fields.ChoiceField LIVESTATUS
    {
      get
      {
        return (GEst.Common.Fields.ChoiceField)Fields[chLIVESTATUS];
      }
    }

    public GEst.Common.Fields.ChoiceField DIVTYPE
    {
      get
      {
        return (GEst.Common.Fields.ChoiceField)Fields[chDIVTYPE];
      }
    }

    /// <summary>
    /// NORMDOC is the only property that unwraps the field: it returns Fields[pNORMDOC].Value cast
    /// to the entity type, and it has a setter.
    /// </summary>
    public WELTELIN.Entities.NORMDOC NORMDOC
    {
      get
      {
        // A null Value casts to null without error, while a value of any other type throws
        // InvalidCastException.
        return (WELTELIN.Entities.NORMDOC)Fields[pNORMDOC].Value;
      }
      set
      {
        // This setter makes no check of its own; the property's NORMDOC type is what limits what
        // callers can pass.
        Fields[pNORMDOC].Value = value;
      }
    }

		#endregion Fields

    #region GetInstance

    /// <summary>
    /// With apartment left null, the request goes through the static BaseObject.GetInstance;
    /// otherwise it goes through the given Apartment's GetInstance, with the same entity name and
    /// flag either way.
    /// </summary>
    public new static ADDROBJ GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (ADDROBJ)BaseObject.GetInstance(_Entity, isNew);
      }
      else return (ADDROBJ)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Keyed overload: null as the key selects this one because null cannot convert to bool,
    /// whereas a bool key would bind to the isNew overload instead.
    /// </summary>
    public new static ADDROBJ GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (ADDROBJ)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else return (ADDROBJ)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
  }
}
