/*
 * Reads the two columns of the entity stored under "IXRARIX.RAD_STATUS", an id and a text status.
 * Creation and lookup go through Fetch and FetchByKey, which both branch on whether a session is
 * given. The column strings are in mixed case, unlike those of the other records, and the
 * accessors and the static constructor spell them identically.
 */
#region

using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TextTypes;
using Types;

#endregion



namespace StatusModels
{
	[Serializable]
		public partial class RadStatusRecord : PersistentObjectBase
			{
		#region Конструкторы".

		/// <summary>
		/// The public constructor always binds to the fixed data name. The protected string
		/// constructor accepts any name.
		/// </summary>
		public RadStatusRecord(): base("IXRARIX.RAD_STATUS"){}
		protected RadStatusRecord(string DataName): base(DataName){}
		protected RadStatusRecord(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}
		#endregion
		#region	сериализации.

		#pragma warning disable 628
		protected RadStatusRecord(SerializationInfo info, StreamingContext context): base(info, context){}
		#pragma warning restore 628

		#endregion

		#region Перегрузки для полиморфного вызова CloneInstance".
			
		protected override EntityInstance _CloneInstance(ObjectDefinition od,  Session s, object ap) { 
		    return new RadStatusRecord(od, s, ap);
		}

		protected override EntityInstance _CreateInstance() { 
			return new RadStatusRecord(EntityHelper.GetDataName(this));
		}
		#endregion

		#region Методы доступа к автосвойствам".

		[SpecialName]
		public IdValue RadStatusId() { 
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetState(this), "RadStatusID");
		}

		[SpecialName]
		public TextValue Status() { 
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetState(this), "Status");
		}
		#endregion

		#region Методы фабрики".

		/// <summary>
		/// With a null session, Fetch creates through the factory. With a session, the load runs in
		/// that session.
		/// </summary>
		public static RadStatusRecord Fetch(bool force = true, Session s = null) {
			if (s == null) {
				return (RadStatusRecord)EntityFactory.Create("IXRARIX.RAD_STATUS", force);
			}
			return (RadStatusRecord)EntityLoader.Load(s, "IXRARIX.RAD_STATUS", force);
		}
		public static RadStatusRecord FetchByKey(object pkValue, Session s = null){
			if (s == null) {
				return (RadStatusRecord)EntityCreator.CreateByKey("IXRARIX.RAD_STATUS", pkValue);
			}
			return (RadStatusRecord)EntityFinder.FindByKey(s, "IXRARIX.RAD_STATUS", pkValue);
		}
		
		#endregion

		/// <summary>
		/// The two strings must match the mixed-case names that RadStatusId and Status read, letter
		/// for letter.
		/// </summary>
		static RadStatusRecord() {
			RadStatusIdColumn = new FieldName("RadStatusID");
			StatusColumn = new FieldName("Status");
		}

	}
}
