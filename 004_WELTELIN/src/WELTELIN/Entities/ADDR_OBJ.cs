/*
 * Defines an entity class for the record named WELTELIN.ADDR_OBJ, with fourteen typed columns. It
 * follows the same pattern as the sibling entity classes: each column has a const key and a
 * StepString, and each getter casts the inherited Fields entry for that key. Its constructors pass
 * straight through to the base, and static GetInstance overloads fetch new or keyed objects.
 * Unlike ADDROBJ, it has no choice or reference columns, and every property is a read-only field
 * wrapper.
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
  public class ADDR_OBJ : WELTELIN.Entities.WELTELINDataObject
  {
    #region StaticConstruct

      /// <summary>
      /// The const is the Fields key the getter uses, and the StepString is built from it, so
      /// renaming a column means changing only this const.
      /// </summary>
      public const string aID = "ID";
      public static readonly GEst.Expression.StepString siaID = new GEst.Expression.StepString(aID);

      public const string aOBJECTID = "OBJECTID";
      public static readonly GEst.Expression.StepString siaOBJECTID = new GEst.Expression.StepString(aOBJECTID);

      public const string aOBJECTGUID = "OBJECTGUID";
      public static readonly GEst.Expression.StepString siaOBJECTGUID = new GEst.Expression.StepString(aOBJECTGUID);

      public const string aNAME = "NAME";
      public static readonly GEst.Expression.StepString siaNAME = new GEst.Expression.StepString(aNAME);

      public const string aTYPENAME = "TYPENAME";
      public static readonly GEst.Expression.StepString siaTYPENAME = new GEst.Expression.StepString(aTYPENAME);

      public const string aLEVEL = "LEVEL";
      public static readonly GEst.Expression.StepString siaLEVEL = new GEst.Expression.StepString(aLEVEL);

      public const string aOPERTYPEID = "OPERTYPEID";
      public static readonly GEst.Expression.StepString siaOPERTYPEID = new GEst.Expression.StepString(aOPERTYPEID);

      public const string aUPDATEDATE = "UPDATEDATE";
      public static readonly GEst.Expression.StepString siaUPDATEDATE = new GEst.Expression.StepString(aUPDATEDATE);

      public const string aSTARTDATE = "STARTDATE";
      public static readonly GEst.Expression.StepString siaSTARTDATE = new GEst.Expression.StepString(aSTARTDATE);

      public const string aENDDATE = "ENDDATE";
      public static readonly GEst.Expression.StepString siaENDDATE = new GEst.Expression.StepString(aENDDATE);

      public const string aISACTUAL = "ISACTUAL";
      public static readonly GEst.Expression.StepString siaISACTUAL = new GEst.Expression.StepString(aISACTUAL);

      public const string aISACTIVE = "ISACTIVE";
      public static readonly GEst.Expression.StepString siaISACTIVE = new GEst.Expression.StepString(aISACTIVE);

      public const string aREGIONCODE = "REGIONCODE";
      public static readonly GEst.Expression.StepString siaREGIONCODE = new GEst.Expression.StepString(aREGIONCODE);

      public const string aPOSTALCODE = "POSTALCODE";
      public static readonly GEst.Expression.StepString siaPOSTALCODE = new GEst.Expression.StepString(aPOSTALCODE);

    #endregion StaticConstruct
		#region Constructors
		
		/// <summary>
		/// The description text is shared with ADDROBJ, so code that must tell the two apart has to
		/// go by _Entity, which is what the constructors and GetInstance use.
		/// </summary>
		public const string ObjectDescription = "Реестр образующих элементов";
		public const string _Entity = "WELTELIN.ADDR_OBJ";
		
		public ADDR_OBJ() : base(_Entity)
    {
    }

    /// <summary>
    /// Lets KernelGetObject() create a new instance under this object's DataName instead of the
    /// fixed _Entity.
    /// </summary>
    protected ADDR_OBJ(string DataName) : base(DataName)
    {
    }

    protected ADDR_OBJ(IObjectDescription od, Apartment apartment, object pkValue)
             : base(od, apartment, pkValue)
    {
    }
    #endregion Constructors
    #region Serialization

    protected ADDR_OBJ(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
             base(info, context)
    {
    }

    /// <summary>
    /// Factory hook override, so inherited code creating an object from a description, apartment
    /// and key receives an ADDR_OBJ.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new ADDR_OBJ(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new ADDR_OBJ(this.DataName);
    }
    #endregion Serialization
		#region Fields

    /// <summary>
    /// ID and OBJECTID are LongField, so their values are 64-bit, while ADDHOUSE_TYPES uses an
    /// IntField for its ID; the two field types are not interchangeable in these casts.
    /// </summary>
    public GEst.Common.Fields.LongField ID
    {
      get
      {
        return (GEst.Common.Fields.LongField)Fields[aID];
      }
    }

    public GEst.Common.Fields.LongField OBJECTID
    {
      get
      {
        return (GEst.Common.Fields.LongField)Fields[aOBJECTID];
      }
    }

    /// <summary>
    /// OBJECTGUID is the only GuidField here and is held separately from the numeric OBJECTID.
    /// </summary>
    public GEst.Common.Fields.GuidField OBJECTGUID
    {
      get
      {
        return (GEst.Common.Fields.GuidField)Fields[aOBJECTGUID];
      }
    }

    public GEst.Common.Fields.StringField NAME
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aNAME];
      }
    }

    public GEst.Common.Fields.StringField TYPENAME
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aTYPENAME];
      }
    }

    /// <summary>
    /// LEVEL and OPERTYPEID are plain IntFields with no listed codes, unlike the choice columns of
    /// ADDROBJ.
    /// </summary>
    public GEst.Common.Fields.IntField LEVEL
    {
      get
      {
        return (GEst.Common.Fields.IntField)Fields[aLEVEL];
      }
    }

    public GEst.Common.Fields.IntField OPERTYPEID
    {
      get
      {
        return (GEst.Common.Fields.IntField)Fields[aOPERTYPEID];
      }
    }

    public GEst.Common.Fields.DateTimeField UPDATEDATE
    {
      get
      {
        return (GEst.Common.Fields.DateTimeField)Fields[aUPDATEDATE];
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

    /// <summary>
    /// ISACTUAL and ISACTIVE are two independent BoolFields, and nothing in this class keeps them
    /// in agreement.
    /// </summary>
    public GEst.Common.Fields.BoolField ISACTUAL
    {
      get
      {
        return (GEst.Common.Fields.BoolField)Fields[aISACTUAL];
      }
    }

    public GEst.Common.Fields.BoolField ISACTIVE
    {
      get
      {
        return (GEst.Common.Fields.BoolField)Fields[aISACTIVE];
      }
    }

    public GEst.Common.Fields.StringField REGIONCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aREGIONCODE];
      }
    }

    public GEst.Common.Fields.StringField POSTALCODE
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aPOSTALCODE];
      }
    }

		#endregion Fields

    #region GetInstance

    /// <summary>
    /// GetInstance() with no arguments binds here with isNew true; a non-null apartment sends the
    /// request to that Apartment instead of BaseObject.
    /// </summary>
    public new static ADDR_OBJ GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (ADDR_OBJ)BaseObject.GetInstance(_Entity, isNew);
      }
      else return (ADDR_OBJ)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Keyed lookup; the cast throws InvalidCastException if the object returned under _Entity is
    /// not an ADDR_OBJ.
    /// </summary>
    public new static ADDR_OBJ GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (ADDR_OBJ)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else return (ADDR_OBJ)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
  }
}
