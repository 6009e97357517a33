/*
 * Reads the entity stored under the data name "IXRARIX.RAD_RES_REGR_ISK" and exposes three of its
 * columns as typed values. Fetch and FetchByKey create instances, and the persistence base copies
 * or rebuilds them through the two overrides. Each accessor reads the entity state by a column
 * string, and the static constructor stores the same three strings as FieldName values, so the two
 * sets must change together.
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



namespace ResidualRegressionModels
{
	[Serializable]
		public partial class ResidualRegressionRecord : PersistentObjectBase
			{
		#region Конструкторы".

		public ResidualRegressionRecord(): base("IXRARIX.RAD_RES_REGR_ISK"){}
		protected ResidualRegressionRecord(string DataName): base(DataName){}
		protected ResidualRegressionRecord(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}
		#endregion
		#region	сериализации.

		#pragma warning disable 628
		protected ResidualRegressionRecord(SerializationInfo info, StreamingContext context): base(info, context){}
		#pragma warning restore 628

		#endregion

		#region Перегрузки для полиморфного вызова CloneInstance".
			
		protected override EntityInstance _CloneInstance(ObjectDefinition od, Session s, object ap) { 
		    return new ResidualRegressionRecord(od, s, ap);
		}

		protected override EntityInstance _CreateInstance() { 
			// Takes the data name from this instance instead of the literal, so the rebuilt object
			// keeps the name its source was created with.
			return new ResidualRegressionRecord(EntityHelper.GetDataName(this));
		}
		#endregion

		#region Методы доступа к автосвойствам".

		[SpecialName]
		public CodeTypes.CodeValue ResidualRiskCode() { 
			return (CodeTypes.CodeValue)FieldAccessor.GetField(EntityAccess.GetState(this), "COD_RESREGRISK");
		}

		[SpecialName]
		public IdValue ResidualRiskId() { 
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetState(this), "RESREGRISKID");
		}

		[SpecialName]
		public DescriptionTypes.CodeValue ResidualRisk() { 
			// Returns DescriptionTypes.CodeValue, which is a different type from the
			// CodeTypes.CodeValue of the code column even though the simple name is the same. The
			// cast throws InvalidCastException if the stored value is of another type.
			return (DescriptionTypes.CodeValue)FieldAccessor.GetField(EntityAccess.GetState(this), "RESREGRISK");
		}
		#endregion

		#region Методы фабрики".

		/// <summary>
		/// With no session, the force flag goes to EntityFactory.Create. With a session, the same
		/// name and flag go to EntityLoader.Load in that session.
		/// </summary>
		public static ResidualRegressionRecord Fetch(bool force = true, Session s = null) {
			if (s == null) {
				return (ResidualRegressionRecord)EntityFactory.Create("IXRARIX.RAD_RES_REGR_ISK", force);
			}
			return (ResidualRegressionRecord)EntityLoader.Load(s, "IXRARIX.RAD_RES_REGR_ISK", force);
		}
		public static ResidualRegressionRecord FetchByKey(object pkValue, Session s = null){
			if (s == null) {
				return (ResidualRegressionRecord)EntityCreator.CreateByKey("IXRARIX.RAD_RES_REGR_ISK", pkValue);
			}
			return (ResidualRegressionRecord)EntityFinder.FindByKey(s, "IXRARIX.RAD_RES_REGR_ISK", pkValue);
		}
		
		#endregion

		static ResidualRegressionRecord() {
			CodeColumn = new FieldName("COD_RESREGRISK");
			IdColumn = new FieldName("RESREGRISKID");
			RiskColumn = new FieldName("RESREGRISK");
		}

	}
}
