/*
 * Wraps one record of entity "IES.PERIOD_DATA" in typed accessors. It has BeginDate and EndDate as
 * DateTimeField, CountData as IntField, two ChoiceFields, and a PoliticalDistrict reference read
 * and written through the field's Value. Each accessor casts the field stored under its name
 * constant, so the field classes declared here must match the classes stored under those names.
 * GetInstance and KernelGetObject produce PERIOD_DATA objects for the same entity key.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable]
	public class PERIOD_DATA : IESDataObject
	{
		public new const string ObjectDescription = "Данные периода";
		public new const string _Entity = "IES.PERIOD_DATA";

		/// <summary>
		/// The literal matches _Entity, which GetInstance passes on, so both must change together.
		/// </summary>
		public PERIOD_DATA() : base("IES.PERIOD_DATA")
		{
		}

		protected PERIOD_DATA(string DataName) : base(DataName)
		{
		}

		protected PERIOD_DATA(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		#region "Serialization support"
		protected PERIOD_DATA(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}
		#endregion //"Serialization support"

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PERIOD_DATA(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new PERIOD_DATA(DataName);
		}

		public GuidField PeriodDataID => (GuidField)Fields[aPeriodDataID];
		public const string aPeriodDataID = "PeriodDataID";

		public DateTimeField BeginDate => (DateTimeField)Fields[aBeginDate];
		public const string aBeginDate = "BeginDate";

		public DateTimeField EndDate => (DateTimeField)Fields[aEndDate];
		public const string aEndDate = "EndDate";

		public IntField CountData => (IntField)Fields[aCountData];
		public const string aCountData = "CountData";

		public ChoiceField PeriodDataCategory => (ChoiceField)Fields[chPeriodDataCategory];
		public const string chPeriodDataCategory = "PeriodDataCategory";

		public ChoiceField PeriodDataType => (ChoiceField)Fields[chPeriodDataType];
		public const string chPeriodDataType = "PeriodDataType";

		public POLITICAL_DISTRICT PoliticalDistrict
		{
			// The stored Value is cast to POLITICAL_DISTRICT; null stays null, and any other type
			// throws InvalidCastException.
			get => (POLITICAL_DISTRICT)Fields[pPoliticalDistrict].Value;
			set => Fields[pPoliticalDistrict].Value = value;
		}
		public const string pPoliticalDistrict = "PoliticalDistrict";
		public static PERIOD_DATA GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (PERIOD_DATA)BaseObject.GetInstance(_Entity, isNew);
			else
				return (PERIOD_DATA)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// A Guid key binds here, but a bool argument would bind to the isNew overload instead,
		/// since bool is an exact match there.
		/// </summary>
		public static PERIOD_DATA GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (PERIOD_DATA)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (PERIOD_DATA)apartment.GetInstance(_Entity, primaryKey);
		}


		public static readonly StepString siaPeriodDataID = new StepString("PeriodDataID");
		public static readonly StepString siaBeginDate = new StepString("BeginDate");
		public static readonly StepString siaEndDate = new StepString("EndDate");
		public static readonly StepString siaCountData = new StepString("CountData");
		/// <summary>
		/// The ch-prefixed StepStrings name the two choice fields and sipPoliticalDistrict names
		/// the reference, matching chPeriodDataCategory, chPeriodDataType and pPoliticalDistrict.
		/// </summary>
		public static readonly StepString sichPeriodDataCategory = new StepString("PeriodDataCategory");
		public static readonly StepString sichPeriodDataType = new StepString("PeriodDataType");
		public static readonly StepString sipPoliticalDistrict = new StepString("PoliticalDistrict");

		/// <summary>
		/// Each choice has one named code, 1; no other values are listed here.
		/// </summary>
		public static class _PeriodDataCategory
		{
			public const int _1 = 1;

		}

		public static class _PeriodDataType
		{
			public const int _1 = 1;

		}

	}
}
