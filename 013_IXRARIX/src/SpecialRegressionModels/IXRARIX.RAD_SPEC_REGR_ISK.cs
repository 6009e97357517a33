/*
 * Reads the entity stored under "IXRARIX.RAD_SPEC_REGR_ISK" and exposes a code, an id and a
 * description-typed value from its columns. It has the same shape as the other record classes:
 * factory methods split on whether a session is given, and overrides let the base clone or
 * recreate instances. The static constructor records the three column strings that the accessors
 * read.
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



namespace SpecialRegressionModels
{
	[Serializable]
		public partial class SpecialRegressionRecord : PersistentObjectBase
			{
		#region Конструкторы".

		public SpecialRegressionRecord(): base("IXRARIX.RAD_SPEC_REGR_ISK"){}
		protected SpecialRegressionRecord(string DataName): base(DataName){}
		/// <summary>
		/// Binds the new object to a definition, a session and a key instead of a data name.
		/// _CloneInstance uses it.
		/// </summary>
		protected SpecialRegressionRecord(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}
		#endregion
		#region	сериализации.

		#pragma warning disable 628
		protected SpecialRegressionRecord(SerializationInfo info, StreamingContext context): base(info, context){}
		#pragma warning restore 628

		#endregion

		#region Перегрузки для полиморфного вызова CloneInstance".
			
		protected override EntityInstance _CloneInstance(ObjectDefinition od, Session s, object ap) { 
		    return new SpecialRegressionRecord(od, s, ap);
		}

		protected override EntityInstance _CreateInstance() { 
			// The data name comes from this instance, so a subclass built with the protected
			// string constructor keeps its own name.
			return new SpecialRegressionRecord(EntityHelper.GetDataName(this));
		}
		#endregion

		#region Методы доступа к автосвойствам".

		[SpecialName]
		public CodeTypes.CodeValue SpecialRiskCode() { 
			return (CodeTypes.CodeValue)FieldAccessor.GetField(EntityAccess.GetState(this), "COD_SPECREGRISK");
		}

		[SpecialName]
		public IdValue SpecialRiskId() { 
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetState(this), "SPECREGRISKID");
		}

		[SpecialName]
		public DescriptionTypes.CodeValue SpecialRisk() { 
			// Two CodeValue types appear in this class: the code column uses the CodeTypes one and
			// this column uses the DescriptionTypes one. If the stored value does not match, the
			// cast fails with InvalidCastException.
			return (DescriptionTypes.CodeValue)FieldAccessor.GetField(EntityAccess.GetState(this), "SPECREGRISK");
		}
		#endregion

		#region Методы фабрики".

		/// <summary>
		/// Because force defaults to true, Fetch() with no arguments takes the EntityFactory.Create
		/// path with force set.
		/// </summary>
		public static SpecialRegressionRecord Fetch(bool force = true, Session s = null) {
			if (s == null) {
				return (SpecialRegressionRecord)EntityFactory.Create("IXRARIX.RAD_SPEC_REGR_ISK", force);
			}
			return (SpecialRegressionRecord)EntityLoader.Load(s, "IXRARIX.RAD_SPEC_REGR_ISK", force);
		}
		public static SpecialRegressionRecord FetchByKey(object pkValue, Session s = null){
			if (s == null) {
				return (SpecialRegressionRecord)EntityCreator.CreateByKey("IXRARIX.RAD_SPEC_REGR_ISK", pkValue);
			}
			return (SpecialRegressionRecord)EntityFinder.FindByKey(s, "IXRARIX.RAD_SPEC_REGR_ISK", pkValue);
		}
		
		#endregion

		/// <summary>
		/// Sets the static column names once, before first use. Renaming a column means editing
		/// both the accessor string and the matching string here.
		/// </summary>
		static SpecialRegressionRecord() {
			CodeColumn = new FieldName("COD_SPECREGRISK");
			IdColumn = new FieldName("SPECREGRISKID");
			RiskColumn = new FieldName("SPECREGRISK");
		}

	}
}
