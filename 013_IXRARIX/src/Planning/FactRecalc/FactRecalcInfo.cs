/*
 * Maps one FACT_RECALC_INFO row to an object with a read-only id, a read-only account id and a
 * read-write reference to a FactCalc.FactCalcSetting. Reads fetch each field by its literal column
 * name through FieldAccessor, and the reference also passes through ValueConverter.ovy. Fetch and
 * FetchByKey choose a session-free or a session-bound runtime call depending on whether a session
 * is given.
 */
namespace Planning.FactRecalc
{
	#region Using directives
	
using System;
using System.Runtime.Serialization;

using FieldNames;

	#endregion
	
	/// <summary>
	/// Строка таблицы "Основания перерасчетов факта в периодах"
	///	(FACT_RECALC_INFO)
	/// </summary>
	[Serializable]
	public class FactRecalcInfo : Common.Data.PersistentObjectBase
	{
		
		#region Constructors
		
		/// <summary>
		/// Creates a new row bound to the IXRARIX.FACT_RECALC_INFO table; the same table name is
		/// used by Fetch and FetchByKey, so all three must change together.
		/// </summary>
		public FactRecalcInfo() : 
				base("IXRARIX.FACT_RECALC_INFO")
		{
		}
		
		protected FactRecalcInfo(string DataName) : 
				base(DataName)
		{
		}
		
		protected FactRecalcInfo(
			Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}
		
		protected FactRecalcInfo(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
		
		#endregion

		#region Methods of Access to Properties of the Class "Data row"

		protected override EntityModels.EntityInstance CreateInstance(
			Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
		{
			return new FactRecalcInfo(definition, session, pkValue);
		}

		protected override EntityModels.EntityInstance  CreateCopy()
		{
			// The value from EntityHelper.osj goes to the data-name constructor, which is the only
			// one-argument overload.
			return new FactRecalcInfo(Runtime2.EntityHelper.osj(this));
		}

		/// <summary>
		/// Идентификатор
		/// </summary>
		public Types.IdValue FactRecalcInfoId
		{
			get 
			{
				return (Types.IdValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FactRecalcInfoID"));
			}
		}

		private static readonly FieldNames.FieldName FactRecalcInfoIdColumn = new FieldNames.FieldName("FactRecalcInfoID");

		/// <summary>
		/// Счет
		/// </summary>
		public Types.IdValue AccountId
		{
			get 
			{
				// The property is AccountId but the column it reads is SchetID, which matches
				// AccountIdColumn, so trace the column by SchetID. Like the id, it has no setter.
				return (Types.IdValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SchetID"));
			}
		}

		private static readonly FieldNames.FieldName AccountIdColumn = new FieldNames.FieldName("SchetID");

		/// <summary>
		/// Расчет факта
		/// </summary>
		public FactCalc.FactCalcSetting CalcSetting
		{
			get 
			{
				// A non-null result that is not a FactCalcSetting makes the cast throw, while null
				// passes through.
				return (FactCalc.FactCalcSetting)Runtime2.ValueConverter.ovy(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FactCalcSetting"));
			}
			set 
			{
				// Writes into the same FactCalcSetting field that the getter reads.
				Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FactCalcSetting"), value);
			}
		}

		private static readonly FieldNames.FieldName CalcSettingColumn = new FieldNames.FieldName("FactCalcSetting");

		#endregion
	
		#region Methods of Access By Primary Key
		
		public static FactRecalcInfo Fetch(
			bool flag = true, Domain.Session session = null)
		{
			return
				session == null ?
					(FactRecalcInfo)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1(
						"IXRARIX.FACT_RECALC_INFO", flag) :
					(FactRecalcInfo)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(
						session, "IXRARIX.FACT_RECALC_INFO", flag);
		}

		public static FactRecalcInfo FetchByKey(
			object key, Domain.Session session = null)
		{
			// Without a session, EntityCreator.osz gets the table name and key; with one,
			// EntityFinder also gets the session. The cast throws if a non-null result has another
			// type.
			return
				session == null ?
					(FactRecalcInfo)Runtime2.EntityCreator.osz("IXRARIX.FACT_RECALC_INFO", key) :
					(FactRecalcInfo)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(
						session, "IXRARIX.FACT_RECALC_INFO", key);
		}

		
		#endregion
		
	}
}
