/*
 * Wraps one record of the IES.V020_BED_PROFILE entity as a typed object over the field collection
 * inherited from IESDataObject. Properties index Fields with the string constants below and cast
 * the result, and ID_PR reads and writes an M003_PROFILE through the field's Value. The static
 * GetInstance overloads create or load instances through an Apartment when one is given and
 * through BaseObject otherwise. The KernelGetObject overrides hand the base class objects of this
 * exact type.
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
   public class V020_BED_PROFILE : IESDataObject, IFederalDictionary 
   {
      /// <summary>
      /// Keys into Fields. The a-prefixed keys back field-object properties, and pID_PR backs the
      /// object-valued ID_PR property.
      /// </summary>
      public const string aV020BedProfileID = "V020BedProfileID";
      public const string aIDK_PR = "IDK_PR";
      public const string aK_PRNAME = "K_PRNAME";
      public const string aDATEBEG = "DATEBEG";
      public const string aDATEEND = "DATEEND";
      public const string pID_PR = "ID_PR";
      public const string ObjectDescription = "Справочник профиля коек";
      /// <summary>
      /// Entity name shared by the public constructor and both GetInstance overloads.
      /// </summary>
      public const string _Entity = "IES.V020_BED_PROFILE";

      public V020_BED_PROFILE()
         : base(_Entity)
      { }

      /// <summary>
      /// Keeps a DataName that may differ from _Entity; KernelGetObject() uses it to copy this
      /// instance's DataName.
      /// </summary>
      protected V020_BED_PROFILE( string DataName ):
        base( DataName )
      {}

      protected V020_BED_PROFILE(IObjectDescription od,
                                    Apartment apartment,
                                    object pkValue)
         : base(od, apartment, pkValue)
      { }

      protected V020_BED_PROFILE(SerializationInfo info, StreamingContext context)
        : base(info, context){}

      /// <summary>
      /// Returns this type, not a plain BaseObject, when the base class builds an object from a
      /// description and key.
      /// </summary>
      protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
      { return new V020_BED_PROFILE(od, apartment, pkValue); }

      protected override BaseObject KernelGetObject()
      { return new V020_BED_PROFILE(this.DataName); }

      /// <summary>
      /// Hidden from XML serialization. The property returns the field object from Fields, so the
      /// value is changed through that object, not a setter.
      /// </summary>
      [System.Xml.Serialization.XmlIgnore()]
      public GuidField V020BedProfileID
      {
         get
         {
             return ( GuidField ) Fields[ aV020BedProfileID ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public IntField IDK_PR
      {
         get
         {
             return ( IntField ) Fields[ aIDK_PR ];
         }
      }

      [System.Xml.Serialization.XmlIgnore()]
      public StringField K_PRNAME
      {
         get
         {
             return ( StringField ) Fields[ aK_PRNAME ];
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

      /// <summary>
      /// Reads and writes Fields[pID_PR].Value and casts it to M003_PROFILE. A null value passes
      /// through as null.
      /// </summary>
      [System.Xml.Serialization.XmlIgnore()]
      public M003_PROFILE ID_PR
      {
         get
         {
             return ( M003_PROFILE ) Fields[ pID_PR ].Value;
         }
         set
         {
            Fields[ pID_PR ].Value = value;
         }
      }

      /// <summary>
      /// A null apartment uses BaseObject.GetInstance, and any other uses the apartment's own
      /// GetInstance. The result is cast to V020_BED_PROFILE.
      /// </summary>
      public static new V020_BED_PROFILE GetInstance( bool isNew = true, Apartment apartment = null )
      {
         if( apartment == null )
            return ( V020_BED_PROFILE ) BaseObject.GetInstance( _Entity, isNew );
         else
            return ( V020_BED_PROFILE ) apartment.GetInstance( _Entity, isNew );
      }

      /// <summary>
      /// Loads by primary key with the same routing. GetInstance(true) still resolves to the bool
      /// overload, because bool is a better match than object.
      /// </summary>
      public static new V020_BED_PROFILE GetInstance( object primaryKey, Apartment apartment = null )
      {
         if( apartment == null )
            return ( V020_BED_PROFILE ) BaseObject.GetInstance( _Entity, primaryKey );
         else
            return ( V020_BED_PROFILE ) apartment.GetInstance( _Entity, primaryKey );
      }

  //Fields
      public static readonly StepString siaV020BedProfileID = new StepString( "V020BedProfileID" );
      /// <summary>
      /// StepString counterparts of the key constants, each with the same text as its key.
      /// </summary>
      public static readonly StepString siaIDK_PR = new StepString( "IDK_PR" );
      public static readonly StepString siaK_PRNAME = new StepString( "K_PRNAME" );
      public static readonly StepString siaDATEBEG = new StepString( "DATEBEG" );
      public static readonly StepString siaDATEEND = new StepString( "DATEEND" );
      public static readonly StepString sipID_PR = new StepString( "ID_PR" );
   }
}
