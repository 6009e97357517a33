/*
 * Base persistent entity for the data name IES.PROCESS_OBJECT, carrying process identifiers, a
 * JSON text field of parameters and a company settings object. SetParameters and
 * SetUnloadParameters serialize their input into ParametersData, and DeserializeData turns that
 * text back into a typed object. Loading fills the CompanySettings field with a copy of the first
 * stored settings entry, while CompanySettingsValue keeps a separate, lazily cloned copy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;
using RaldaVia.Entities;
using Accounts2;
using App.CompanySettings;
using Common.Data;
using Common.Entities;
using CompanySettingsModel;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Metadata;
using Storage;
using TextFields;
using Types;
using Validation;
using ValidationResults;

namespace Process
{
	[Serializable]
	public class ProcessObject : PersistentObjectBase
	{
		public static readonly FieldName PrimaryKey = new FieldName( "ProcessObjectID" );
		public static readonly FieldName RealProcessIDField = new FieldName( "RealProcessID" );
		public static readonly FieldName ProcessItemIDField = new FieldName( "ProcessItemID" );
		public static readonly FieldName ParametersDataField = new FieldName( "ParametersData" );
		public static readonly FieldName CompanySettings = new FieldName( "CompanySettings" );
		
		private CompanySettings2 m_CompanySettings;

		public ProcessObject() : base( "IES.PROCESS_OBJECT" ){ }
		protected ProcessObject( string DataName ) : base( DataName ){ }
		protected ProcessObject( ObjectDefinition od, Session apartment, object pkValue ) : base( od, apartment, pkValue ){ }
		protected ProcessObject( SerializationInfo info, StreamingContext context ) : base( info, context ){ }

		protected override EntityInstance CreateInstance( ObjectDefinition f, Session s, object ap ){ return new ProcessObject( f, s, ap ); }
		protected override EntityInstance CreateCopy(){ return new ProcessObject( DataName ); }
		
		public IdValue ProcessObjectID { get { return (IdValue)Fields[ "ProcessObjectID" ]; } }
		public IdValue RealProcessID { get { return (IdValue)Fields[ "RealProcessID" ]; } }
		public IdValue ProcessItemID { get { return (IdValue)Fields[ "ProcessItemID" ]; } }
		public TextValue ParametersData { get { return (TextValue)Fields[ "ParametersData" ]; } }
		public CompanySettings2 GetCompanySettings() { return (CompanySettings2)Fields[ "CompanySettings" ].Val; }
		public void SetCompanySettings( CompanySettings2 value ) { Fields[ "CompanySettings" ].Val = value; }


		public static ProcessObject Open( bool f = true, Session s = null ) { if( s == null ) return(ProcessObject) Entity.Create( "IES.PROCESS_OBJECT", f ); return (ProcessObject)s.AddNewPersistent( "IES.PROCESS_OBJECT", f ); }
		public static ProcessObject Wrap( object f, Session s = null ) { if( s == null ) return (ProcessObject) Entity.Read( "IES.PROCESS_OBJECT", f ); return (ProcessObject) s.ReadPersistent( "IES.PROCESS_OBJECT", f ); }
		
		public T DeserializeData<T>() where T : new()
		{
			// A null or empty ParametersData yields a fresh default T instead of a deserialization
			// error.
			if( !ParametersData.IsNull() &&
			 ParametersData.NVL() != string.Empty )
			{
				var serializer = new JavaScriptSerializer();
				// Lifts the serializer's default length limit so large parameter sets are not
				// rejected.
				serializer.MaxJsonLength = int.MaxValue;
				var json = ParametersData.NVL();
				return serializer.Deserialize<T>( json );
			}
			return new T();
		}

		public void SetUnloadParameters(AccountProcessObject.UnloadParameters parameters)
		{
			// A null argument leaves any earlier ParametersData untouched.
			if( parameters != null )
			{
				var serializer = new JavaScriptSerializer();
				serializer.MaxJsonLength = int.MaxValue;
				Fields[ "ParametersData" ].Val = serializer.Serialize( parameters );
			}
		}

		public void SetParameters(Dictionary<string, object> parameters)
		{
			// A null or empty dictionary leaves the existing ParametersData as it was, so earlier
			// parameters are not cleared. A dictionary with the single entry a=1 sets the field to
			// the JSON text {"a":1}.
			if (parameters != null && parameters.Count>0 )
			{
				var serializer = new JavaScriptSerializer();
				serializer.MaxJsonLength = int.MaxValue;
				Fields[ "ParametersData" ].Val = serializer.Serialize( parameters );
			}
		}

		protected override void OnBeforeSave()
		{
			base.OnBeforeSave();
			foreach( var mor in DataObject.Structure )
			{
                // Only fields that are stored and not nullable get the flag value; all others keep
                // their current flags.
                if( !mor.NotStored && !mor.Nullable )
                {
                     SetFieldFlags( DataObject.Structure.GetField( mor.Id ), -32752 );
                } 
			}
		}
		
		protected override void OnAfterLoad()
		{
			base.OnAfterLoad();
			// Takes entry 0 of the settings store, so the store must hold at least one entry. The
			// field receives the object returned by EntityCopier.Copy rather than the shared entry
			// itself.
			SetCompanySettings( EntityCopier.Copy<CompanySettings2>( ( (KeyedEntryStore<string, CompanySettings2>)CompanySettingsHolder.Settings ).GetValues()[ 0 ] ) );
		}
		
		public override ValidationResult CreateMetadata( ValidationContext bs )
		{
			ValidationResult levelWithFieldRoles = base.CreateMetadata( bs );
			// Only a FullMetadata context gets these four roles; other contexts get just what the
			// base registers.
			if( bs is FullMetadata )
			{
				levelWithFieldRoles.AddFieldRole( RealProcessIDField );
				levelWithFieldRoles.AddFieldRole( ProcessItemIDField );
				levelWithFieldRoles.AddFieldRole( ParametersDataField );
				levelWithFieldRoles.AddFieldRole( CompanySettings );
			}
			return levelWithFieldRoles;
		}

		public CompanySettings2 CompanySettingsValue
		{
			get
			{
				// Cloned on first read and cached in m_CompanySettings, which is separate from the
				// CompanySettings field set in OnAfterLoad. Later changes to the store are not
				// seen after that first read.
				if ( m_CompanySettings == null )
				{
					m_CompanySettings = (CompanySettings2)( (KeyedEntryStore<string, CompanySettings2>)CompanySettingsHolder.Settings ).GetValues()[ 0 ].Clone();
				}
				return m_CompanySettings;
			}
		}
	}
}
