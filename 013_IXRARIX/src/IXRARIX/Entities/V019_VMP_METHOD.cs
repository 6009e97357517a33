/*
 * Wraps one record of the IES.V019_VMP_METHOD entity as a typed object over the field collection
 * inherited from IESDataObject. Each property looks up its field in Fields by one of the string
 * constants declared below and casts the result, so each constant must match a field name the
 * entity defines. Instances come from the static GetInstance overloads, which go through an
 * Apartment when one is given and through BaseObject otherwise. The KernelGetObject overrides
 * return this exact type for the base class, and Initialize marks new objects as not Actual.
 */
namespace IXRARIX.Entities
{
   using System;
   using GEst.Expression;
   using GEst.Common;
   using GEst.Common.Collections;
   using GEst.Common.Fields;
   using GEst.Description;
   using System.Runtime.Serialization;

   using RaldaVia.Common;
  
   using ZENDATRA.Entities;
  
   [Serializable()]
   public class V019_VMP_METHOD : IESDataObject, IFederalDictionary 
   {
      /// <summary>
      /// Keys into Fields. The a-prefixed keys back field-object properties, the p-prefixed keys
      /// (HVID, V022Modpac) back object-valued properties read through Value, and the c-prefixed
      /// key backs the ChildList.
      /// </summary>
      public const string aIDHM = "IDHM";
      public const string aHMNAME = "HMNAME";
      public const string aDIAG = "DIAG";
      public const string aDATEBEG = "DATEBEG";
      public const string aDATEEND = "DATEEND";
      public const string aHGR = "HGR";
      public const string aHMODP = "HMODP";
      public const string aV019VmpMethodID = "V019VmpMethodID";
      public const string aActual = "Actual";
      public const string aHash = "Hash";
      public const string pHVID = "HVID";
      public const string pV022Modpac = "V022Modpac";
      public const string cV019VmpMethodPrevs = "V019VmpMethodPrevs";
      /// <summary>
      /// Human-readable description of the entity, in Russian.
      /// </summary>
      public const string ObjectDescription = "Классификатор методов высокотехнологичной медицинской помощи";
      /// <summary>
      /// Entity name passed to the public constructor and to every GetInstance call, so all lookups
      /// of this type depend on this one string.
      /// </summary>
      public const string _Entity = "IES.V019_VMP_METHOD";

      public V019_VMP_METHOD()
         : base(_Entity)
      { }

      /// <summary>
      /// Keeps a DataName that may differ from _Entity; KernelGetObject() uses it to copy this
      /// instance's DataName.
      /// </summary>
      protected V019_VMP_METHOD( string DataName ):
        base( DataName )
      {}

      /// <summary>
      /// Builds an object for a given description, apartment and primary key; the matching
      /// KernelGetObject overload calls it.
      /// </summary>
      protected V019_VMP_METHOD(IObjectDescription od,
                                    Apartment apartment,
                                    object pkValue)
         : base(od, apartment, pkValue)
      { }

      /// <summary>
      /// Deserialization constructor paired with the [Serializable] attribute; restoring state is
      /// left entirely to the base.
      /// </summary>
      protected V019_VMP_METHOD(SerializationInfo info, StreamingContext context)
        : base(info, context){}

      /// <summary>
      /// Overridden so the base class gets a V019_VMP_METHOD, not a plain BaseObject, when it
      /// builds an object from a description and key.
      /// </summary>
      protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
      { return new V019_VMP_METHOD(od, apartment, pkValue); }

      /// <summary>
      /// Creates an empty object with this instance's DataName, which need not be _Entity.
      /// </summary>
      protected override BaseObject KernelGetObject()
      { return new V019_VMP_METHOD(this.DataName); }

      /// <summary>
      /// Hidden from XML serialization. The property returns the field object stored in Fields and
      /// has no setter, so callers change the value through the field object itself.
      /// </summary>
      [System.Xml.Serialization.XmlIgnore()]
      public IntField IDHM
      {
         get
         {
             return ( IntField ) Fields[ aIDHM ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public StringField HMNAME
      {
         get
         {
             return ( StringField ) Fields[ aHMNAME ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public StringField DIAG
      {
         get
         {
             return ( StringField ) Fields[ aDIAG ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public DateTimeField DATEBEG
      {
         get
         {
             return ( DateTimeField ) Fields[ aDATEBEG ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public DateTimeField DATEEND
      {
         get
         {
             return ( DateTimeField ) Fields[ aDATEEND ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public IntField HGR
      {
         get
         {
             return ( IntField ) Fields[ aHGR ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public StringField HMODP
      {
         get
         {
             return ( StringField ) Fields[ aHMODP ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public GuidField V019VmpMethodID
      {
         get
         {
             return ( GuidField ) Fields[ aV019VmpMethodID ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public BoolField Actual
      {
         get
         {
             return ( BoolField ) Fields[ aActual ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public StringField Hash
      {
         get
         {
             return ( StringField ) Fields[ aHash ];
         }
      }

      /// <summary>
      /// Unlike the field accessors, this reads and writes Fields[pHVID].Value and casts the stored
      /// value to V018_VMP_TYPE. A null value passes through the cast as null.
      /// </summary>
      [System.Xml.Serialization.XmlIgnore()]
      public V018_VMP_TYPE HVID
      {
         get
         {
             return ( V018_VMP_TYPE ) Fields[ pHVID ].Value;
         }
         set
         {
            Fields[ pHVID ].Value = value;
         }
      }

      /// <summary>
      /// Same Value-based pattern as HVID, typed as V022_MODPAC.
      /// </summary>
      [System.Xml.Serialization.XmlIgnore()]
      public V022_MODPAC V022Modpac
      {
         get
         {
             return ( V022_MODPAC ) Fields[ pV022Modpac ].Value;
         }
         set
         {
            Fields[ pV022Modpac ].Value = value;
         }
      }

      /// <summary>
      /// Returns the child collection field itself, so callers add or remove children through the
      /// returned ChildList.
      /// </summary>
      [System.Xml.Serialization.XmlIgnore()]
      public ChildList V019VmpMethodPrevs
      {
         get
         {
             return ( ChildList ) Fields[ cV019VmpMethodPrevs ];
         }
      }

      /// <summary>
      /// The new modifier hides the base static GetInstance. A null apartment routes to
      /// BaseObject.GetInstance, and any other routes to that apartment's GetInstance. In both
      /// cases the result is cast to this type.
      /// </summary>
      public static new V019_VMP_METHOD GetInstance( bool isNew = true, Apartment apartment = null )
      {
         if( apartment == null )
            return ( V019_VMP_METHOD ) BaseObject.GetInstance( _Entity, isNew );
         else
            return ( V019_VMP_METHOD ) apartment.GetInstance( _Entity, isNew );
      }

      /// <summary>
      /// Loads by primary key with the same routing. A call such as GetInstance(true) still picks
      /// the bool overload, because the identity conversion to bool beats boxing to object.
      /// </summary>
      public static new V019_VMP_METHOD GetInstance( object primaryKey, Apartment apartment = null )
      {
         if( apartment == null )
            return ( V019_VMP_METHOD ) BaseObject.GetInstance( _Entity, primaryKey );
         else
            return ( V019_VMP_METHOD ) apartment.GetInstance( _Entity, primaryKey );
      }

      /// <summary>
      /// After base initialization, Actual is set to false, so a freshly created record starts out
      /// not actual.
      /// </summary>
      protected override void Initialize()
      {
         base.Initialize();
         this.Actual.Value = false;
      }

  //Fields
      public static readonly StepString siaIDHM = new StepString( "IDHM" );
      /// <summary>
      /// StepString counterparts of the key constants, one per key and with the same text, named
      /// with an si prefix before the a, p or c marker.
      /// </summary>
      public static readonly StepString siaHMNAME = new StepString( "HMNAME" );
      public static readonly StepString siaDIAG = new StepString( "DIAG" );
      public static readonly StepString siaDATEBEG = new StepString( "DATEBEG" );
      public static readonly StepString siaDATEEND = new StepString( "DATEEND" );
      public static readonly StepString siaHGR = new StepString( "HGR" );
      public static readonly StepString siaHMODP = new StepString( "HMODP" );
      public static readonly StepString siaV019VmpMethodID = new StepString( "V019VmpMethodID" );
      public static readonly StepString siaActual = new StepString( "Actual" );
      public static readonly StepString siaHash = new StepString( "Hash" );
      public static readonly StepString sipHVID = new StepString( "HVID" );
      public static readonly StepString sipV022Modpac = new StepString( "V022Modpac" );
      public static readonly StepString sicV019VmpMethodPrevs = new StepString( "V019VmpMethodPrevs" );
   }
}
