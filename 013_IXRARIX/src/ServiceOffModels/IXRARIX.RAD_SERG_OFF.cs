/*
 * Reads seven columns of the entity stored under "IXRARIX.RAD_SERG_OFF" as typed values: one code,
 * five texts and one id. Fetch and FetchByKey choose a path with no session or a path bound to a
 * session. The base rebuilds instances through _CloneInstance and _CreateInstance. The column
 * strings in the accessors match the FieldName values that the static constructor assigns.
 */
#region

using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using CodeTypes;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TextTypes;
using Types;

#endregion



namespace ServiceOffModels
{
	[Serializable]
		public partial class ServiceOffRecord : PersistentObjectBase
			{
		#region Конструкторы".

		public ServiceOffRecord(): base("IXRARIX.RAD_SERG_OFF"){}
		protected ServiceOffRecord(string DataName): base(DataName){}
		/// <summary>
		/// _CloneInstance calls this constructor. The engine supplies the definition, the session
		/// and the key, and the base constructor binds them to the new object.
		/// </summary>
		protected ServiceOffRecord(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}
		#endregion
		#region	сериализации.

		#pragma warning disable 628
		protected ServiceOffRecord(SerializationInfo info, StreamingContext context): base(info, context){}
		#pragma warning restore 628

		#endregion

		#region Перегрузки для полиморфного вызова CloneInstance".
			
		protected override EntityInstance _CloneInstance(ObjectDefinition od,  Session s, object ap) { 
		    return new ServiceOffRecord(od, s, ap);
		}

		protected override EntityInstance _CreateInstance() { 
			// Builds a blank instance under this object's current data name, not the fixed literal
			// used by the public constructor.
			return new ServiceOffRecord(EntityHelper.GetDataName(this));
		}
		#endregion

		#region Методы доступа к автосвойствам".

		[SpecialName]
		public CodeValue ServiceCode() { 
			// The using for CodeTypes resolves CodeValue here. Every call reads
			// EntityAccess.GetState(this) again, so this class caches no value.
			return (CodeValue)FieldAccessor.GetField(EntityAccess.GetState(this), "COD_SERG");
		}

		[SpecialName]
		public TextValue ServiceName() { 
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetState(this), "NAMSERG_OFF");
		}

		[SpecialName]
		public TextValue ServiceAddress() { 
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetState(this), "ADDRSERG_OFF");
		}

		[SpecialName]
		public TextValue ServicePhone() { 
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetState(this), "PHONESERG_OFF");
		}

		[SpecialName]
		public TextValue ServiceFax() { 
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetState(this), "FAXSERG_OFF");
		}

		[SpecialName]
		public TextValue ServiceEmail() { 
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetState(this), "EMAILSERG_OFF");
		}

		[SpecialName]
		public IdValue ServiceOffId() { 
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetState(this), "SERGOFFID");
		}
		#endregion

		#region Методы фабрики".

		public static ServiceOffRecord Fetch(bool force = true, Session s = null) {
			if (s == null) {
				return (ServiceOffRecord)EntityFactory.Create("IXRARIX.RAD_SERG_OFF", force);
			}
			return (ServiceOffRecord)EntityLoader.Load(s, "IXRARIX.RAD_SERG_OFF", force);
		}
		/// <summary>
		/// Without a session, the key goes to EntityCreator.CreateByKey. With a session,
		/// EntityFinder.FindByKey searches that session. A returned object of another type makes
		/// the cast throw InvalidCastException.
		/// </summary>
		public static ServiceOffRecord FetchByKey(object pkValue, Session s = null){
			if (s == null) {
				return (ServiceOffRecord)EntityCreator.CreateByKey("IXRARIX.RAD_SERG_OFF", pkValue);
			}
			return (ServiceOffRecord)EntityFinder.FindByKey(s, "IXRARIX.RAD_SERG_OFF", pkValue);
		}
		
		#endregion

		/// <summary>
		/// Runs once, before the type is first used. Each of the seven strings must match the one
		/// its accessor passes to GetField.
		/// </summary>
		static ServiceOffRecord() {
			CodeColumn = new FieldName("COD_SERG");
			NameColumn = new FieldName("NAMSERG_OFF");
			AddressColumn = new FieldName("ADDRSERG_OFF");
			PhoneColumn = new FieldName("PHONESERG_OFF");
			FaxColumn = new FieldName("FAXSERG_OFF");
			EmailColumn = new FieldName("EMAILSERG_OFF");
			OffIdColumn = new FieldName("SERGOFFID");
		}

	}
}
