/*
 * Maps one "IXRARIX.PERIOD_DATA" record onto a typed class. The static FieldName members and the
 * property getters name the same seven fields, and each getter reads its field through
 * EntityAccess.GetFields and FieldAccessor.GetField, then casts it to the expected value type.
 * Instances come from the static Load and LoadByKey methods, which choose a helper depending on
 * whether a session is given. The framework can also build them through the CreateFromRecord and
 * CreateDefault overrides, which keep the concrete type. PoliticalDistrict is the only field with
 * a setter, and it is exposed as a linked object.
 */
using System;
using Common.Data;
using Data2;
using DateValues;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;

namespace Ixrarix
{
	/// <summary>
	/// Period data
	/// </summary>
	[System.Serializable()]
	public class PeriodData : PersistentObjectBase
	{
		/// <summary>
		/// Assigned once in the static constructor with the same strings the getters pass to
		/// FieldAccessor.GetField, so renaming a field means editing both places.
		/// </summary>
		public static readonly FieldName PeriodDataIdField;
		public static readonly FieldName BeginDateField;
		public static readonly FieldName EndDateField;
		public static readonly FieldName CountDataField;
		public static readonly FieldName PeriodDataCategoryField;
		public static readonly FieldName PeriodDataTypeField;
		public static readonly FieldName PoliticalDistrictField;

		  /// <summary>
		  /// Creates a new, empty record bound to the "IXRARIX.PERIOD_DATA" definition; the same
		  /// name string is used by Load and LoadByKey, so all three must change together.
		  /// </summary>
		  public PeriodData () : base("IXRARIX.PERIOD_DATA")
		  {
		  }
		
			/// <summary>
			/// CreateDefault uses this constructor so that a blank copy keeps the current object's
			/// definition name rather than the fixed one.
			/// </summary>
			protected PeriodData (string DataName) : base(DataName)
			{
			}
			
			/// <summary>
			/// Builds an instance tied to a definition, a session and a primary-key value;
			/// CreateFromRecord is the caller here.
			/// </summary>
			protected PeriodData (ObjectDefinition od, Session apartment, object pkValue) 
							: base(od, apartment, pkValue)
			{
			}
			
			/// <summary>
			/// Deserialization constructor needed by the [Serializable] class; all restoring is
			/// left to the base class.
			/// </summary>
			protected PeriodData (System.Runtime.Serialization.SerializationInfo info, 
							System.Runtime.Serialization.StreamingContext context) : base(info, context)
			{ 
			}

			/// <summary>
			/// Overrides the base factory hook so that records built from a definition, session and
			/// key come back as PeriodData and not the base type.
			/// </summary>
			protected override EntityInstance CreateFromRecord(ObjectDefinition f, 
							Session s, object a)
			{
				return new PeriodData(f, s, a);
			}
			protected override EntityInstance CreateDefault()
			{
				return new PeriodData(EntityHelper.GetDataName(this));
			}
			/// <summary>
			/// Each call fetches the field collection again and casts the result; a field holding
			/// another non-null type throws InvalidCastException.
			/// </summary>
			public IdValue PeriodDataId
			{
				get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PeriodDataID");}
			}
			
			public DateValue BeginDate
			{
				get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "BeginDate");}
			}
			
			public DateValue EndDate
			{
				get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EndDate");}
			}
			
			/// <summary>
			/// CountData is a CodeValues.CodeValue, while category and type below are
			/// ReferenceValues.CodeValue, which is a different type with the same simple name.
			/// </summary>
			public CodeValues.CodeValue CountData
			{
				get { return (CodeValues.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CountData");}
			}
			
			public ReferenceValues.CodeValue PeriodDataCategory
			{
				get { return (ReferenceValues.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PeriodDataCategory");}
			}
			
			public ReferenceValues.CodeValue PeriodDataType
			{
				get { return (ReferenceValues.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PeriodDataType");}
			}
			
			public PoliticalDistricts.PoliticalDistrict PoliticalDistrict
			{
				// ValueConverter.ToObject turns the stored field into the linked PoliticalDistrict
				// object before the cast, so this returns the object and not the field wrapper.
				get{return (PoliticalDistricts.PoliticalDistrict)ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetFields(this), "PoliticalDistrict"));}
				// Writes the given object back through ValueWriter into the field under the same
				// key the getter reads.
				set{ValueWriter.Write(FieldAccessor.GetField(EntityAccess.GetFields(this), "PoliticalDistrict"), value);}
			}

		/// <summary>
		/// With a null session, EntityFactory creates the instance; otherwise EntityLoader receives
		/// the session. readOnly defaults to true and is passed unchanged to either helper.
		/// </summary>
		public static PeriodData Load(bool readOnly = true, Session session = null)
		{
			if (session == null)
			{
				return (PeriodData)EntityFactory.Create("IXRARIX.PERIOD_DATA", readOnly);
			}
			else
			{
				return (PeriodData)EntityLoader.Create(session, "IXRARIX.PERIOD_DATA", readOnly);
			}
		}

		/// <summary>
		/// Same null-session split as Load, using EntityCreator.Find or EntityFinder.Find. pkValue
		/// is passed on as given, and a null result stays null through the cast.
		/// </summary>
		public static PeriodData LoadByKey(
			object pkValue,
			Session session = null)
		{
			if (session == null)
			{
				return (PeriodData)EntityCreator.Find("IXRARIX.PERIOD_DATA", pkValue);
			}
			else
			{
				return (PeriodData)EntityFinder.Find(session, "IXRARIX.PERIOD_DATA", pkValue);
			}
		}

		/// <summary>
		/// Runs once, before the type is first used, and is the only place these static readonly
		/// field names are assigned.
		/// </summary>
		static PeriodData()
		{
			PeriodDataIdField = new FieldName("PeriodDataID");
			BeginDateField = new FieldName("BeginDate");
			EndDateField = new FieldName("EndDate");
			CountDataField = new FieldName("CountData");
			PeriodDataCategoryField = new FieldName("PeriodDataCategory");
			PeriodDataTypeField = new FieldName("PeriodDataType");
			PoliticalDistrictField = new FieldName("PoliticalDistrict");
		}
	}
}
