/*
 * Reads three columns of the entity stored under "IXRARIX.RAD_SUB_ISK": a code, an id and a
 * description-typed value. Instances come from Fetch or FetchByKey, either without a session or
 * within one. The base copies or rebuilds them through the two overrides. The static constructor
 * stores the same column strings that the accessors read.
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
using Types;

#endregion



namespace SubsidyModels
{
	[Serializable]
		public partial class SubsidyIskRecord : PersistentObjectBase
			{
		#region Конструкторы".

		public SubsidyIskRecord(): base("IXRARIX.RAD_SUB_ISK"){}
		protected SubsidyIskRecord(string DataName): base(DataName){}
		protected SubsidyIskRecord(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}
		#endregion
		#region	сериализации.

		#pragma warning disable 628
		protected SubsidyIskRecord(SerializationInfo info, StreamingContext context): base(info, context){}
		#pragma warning restore 628

		#endregion

		#region Перегрузки для полиморфного вызова CloneInstance".
			
		protected override EntityInstance _CloneInstance(ObjectDefinition od,  Session s, object ap) { 
		    return new SubsidyIskRecord(od, s, ap);
		}

		protected override EntityInstance _CreateInstance() { 
			return new SubsidyIskRecord(EntityHelper.GetDataName(this));
		}
		#endregion

		#region Методы доступа к автосвойствам".

		[SpecialName]
		public CodeTypes.CodeValue SubsidyCode() { 
			return (CodeTypes.CodeValue)FieldAccessor.GetField(EntityAccess.GetState(this), "COD_SUBISK");
		}

		[SpecialName]
		public IdValue SubsidyId() { 
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetState(this), "SUBISKID");
		}

		[SpecialName]
		public DescriptionTypes.CodeValue Subsidy() { 
			// The stored value is cast to DescriptionTypes.CodeValue, not CodeTypes.CodeValue. A
			// value of another type throws InvalidCastException.
			return (DescriptionTypes.CodeValue)FieldAccessor.GetField(EntityAccess.GetState(this), "SUBISK");
		}
		#endregion

		#region Методы фабрики".

		public static SubsidyIskRecord Fetch(bool force = true, Session s = null) {
			if (s == null) {
				return (SubsidyIskRecord)EntityFactory.Create("IXRARIX.RAD_SUB_ISK", force);
			}
			return (SubsidyIskRecord)EntityLoader.Load(s, "IXRARIX.RAD_SUB_ISK", force);
		}
		/// <summary>
		/// With no session, EntityCreator.CreateByKey receives only the name and the key. With a
		/// session, EntityFinder.FindByKey searches within it.
		/// </summary>
		public static SubsidyIskRecord FetchByKey(object pkValue, Session s = null){
			if (s == null) {
				return (SubsidyIskRecord)EntityCreator.CreateByKey("IXRARIX.RAD_SUB_ISK", pkValue);
			}
			return (SubsidyIskRecord)EntityFinder.FindByKey(s, "IXRARIX.RAD_SUB_ISK", pkValue);
		}
		
		#endregion

		/// <summary>
		/// Runs once, before the type is first used, and its strings must stay equal to those in
		/// the three accessors.
		/// </summary>
		static SubsidyIskRecord() {
			CodeColumn = new FieldName("COD_SUBISK");
			IdColumn = new FieldName("SUBISKID");
			SubsidyColumn = new FieldName("SUBISK");
		}

	}
}
