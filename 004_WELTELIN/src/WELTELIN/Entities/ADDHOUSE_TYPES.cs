/*
 * Defines an entity class for the record named by _Entity, with typed access to eight columns.
 * Each column name is kept as a const key and as a matching StepString, and each read-only
 * property casts the entry that the inherited Fields indexer returns for that key. Instances come
 * from the two static GetInstance overloads, which go either to BaseObject or to a given
 * Apartment. The KernelGetObject overrides let inherited code create further objects of this exact
 * type.
 */
using System;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;

namespace WELTELIN.Entities
{
  /// <summary>
  /// Тип дома
  /// </summary>
  [Serializable]
  public class ADDHOUSE_TYPES : WELTELIN.Entities.WELTELINDataObject
  {
    #region StaticConstruct

      /// <summary>
      /// The const is the key the ID getter passes to Fields, and siaID wraps the same text in a
      /// StepString built once at type initialisation, so renaming the column means changing only
      /// this const.
      /// </summary>
      public const string aID = "ID";
      public static readonly GEst.Expression.StepString siaID = new GEst.Expression.StepString(aID);

      public const string aNAME = "NAME";
      public static readonly GEst.Expression.StepString siaNAME = new GEst.Expression.StepString(aNAME);

      public const string aSHORTNAME = "SHORTNAME";
      public static readonly GEst.Expression.StepString siaSHORTNAME = new GEst.Expression.StepString(aSHORTNAME);

      public const string aDESC = "DESC";
      public static readonly GEst.Expression.StepString siaDESC = new GEst.Expression.StepString(aDESC);

      public const string aUPDATEDATE = "UPDATEDATE";
      public static readonly GEst.Expression.StepString siaUPDATEDATE = new GEst.Expression.StepString(aUPDATEDATE);

      public const string aSTARTDATE = "STARTDATE";
      public static readonly GEst.Expression.StepString siaSTARTDATE = new GEst.Expression.StepString(aSTARTDATE);

      public const string aENDDATE = "ENDDATE";
      public static readonly GEst.Expression.StepString siaENDDATE = new GEst.Expression.StepString(aENDDATE);

      public const string aISACTIVE = "ISACTIVE";
      public static readonly GEst.Expression.StepString siaISACTIVE = new GEst.Expression.StepString(aISACTIVE);

    #endregion StaticConstruct
		#region Constructors
		
		public const string ObjectDescription = "Тип дома";
		/// <summary>
		/// _Entity is the name passed to the base constructor and to both GetInstance overloads, so
		/// changing it moves every lookup this class makes to a different entity.
		/// </summary>
		public const string _Entity = "WELTELIN.ADDHOUSE_TYPES";
		
		public ADDHOUSE_TYPES() : base(_Entity)
    {
    }

    protected ADDHOUSE_TYPES(string DataName) : base(DataName)
    {
    }

    protected ADDHOUSE_TYPES(IObjectDescription od, Apartment apartment, object pkValue)
             : base(od, apartment, pkValue)
    {
    }
    #endregion Constructors
    #region Serialization

    protected ADDHOUSE_TYPES(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
             base(info, context)
    {
    }

    /// <summary>
    /// Returning the concrete type here lets inherited code that builds objects from a description,
    /// apartment and key get an ADDHOUSE_TYPES back instead of a plain BaseObject.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new ADDHOUSE_TYPES(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new ADDHOUSE_TYPES(this.DataName);
    }
    #endregion Serialization
		#region Fields

    /// <summary>
    /// ID is an IntField here, while ADDR_OBJ keys on a LongField; the cast throws
    /// InvalidCastException if Fields holds another field type under this key.
    /// </summary>
    public GEst.Common.Fields.IntField ID
    {
      get
      {
        return (GEst.Common.Fields.IntField)Fields[aID];
      }
    }

    public GEst.Common.Fields.StringField NAME
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aNAME];
      }
    }

    public GEst.Common.Fields.StringField SHORTNAME
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aSHORTNAME];
      }
    }

    public GEst.Common.Fields.StringField DESC
    {
      get
      {
        return (GEst.Common.Fields.StringField)Fields[aDESC];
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

    public GEst.Common.Fields.BoolField ISACTIVE
    {
      get
      {
        return (GEst.Common.Fields.BoolField)Fields[aISACTIVE];
      }
    }

		#endregion Fields

    #region GetInstance

    /// <summary>
    /// Calling GetInstance() with no arguments binds here with isNew true, because the other
    /// overload needs a key; a bool argument also lands here because it matches bool exactly.
    /// </summary>
    public new static ADDHOUSE_TYPES GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (ADDHOUSE_TYPES)BaseObject.GetInstance(_Entity, isNew);
      }
      else return (ADDHOUSE_TYPES)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Passing null as the key selects this overload, because null converts to object but not to
    /// bool; a returned object of another type makes the cast throw InvalidCastException.
    /// </summary>
    public new static ADDHOUSE_TYPES GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (ADDHOUSE_TYPES)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else return (ADDHOUSE_TYPES)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
  }
}
