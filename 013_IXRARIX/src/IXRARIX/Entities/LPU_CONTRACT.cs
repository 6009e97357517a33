using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Договор МО: number and term of a medical organisation's contract with the company (joined
	/// from the other version's LpuContracts/LpuContract.cs).
	/// </summary>
	[Serializable]
	public class LPU_CONTRACT : IESDataObject
	{
		public const string aLpuContractID = "LpuContractID";
		public const string aNumber = "Number";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		public const string aComment = "Comment";
		public const string pCompany = "Company";
		public const string pF003Mo = "F003Mo";

		public const string ObjectDescription = @"Договор МО";
		public const string _Entity = "IES.LPU_CONTRACT";

		public LPU_CONTRACT() : base(_Entity) { }
		protected LPU_CONTRACT(string DataName) : base(DataName) { }
		protected LPU_CONTRACT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected LPU_CONTRACT(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new LPU_CONTRACT(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new LPU_CONTRACT(DataName); }

		public GuidField LpuContractID => (GuidField)Fields[aLpuContractID];
		public StringField Number => (StringField)Fields[aNumber];
		public DateTimeField DateBegin => (DateTimeField)Fields[aDateBegin];
		public DateTimeField DateEnd => (DateTimeField)Fields[aDateEnd];
		public StringField Comment => (StringField)Fields[aComment];
		public COMPANY Company { get { return (COMPANY)Fields[pCompany].Value; } set { Fields[pCompany].Value = value; } }
		public F003_MO F003Mo { get { return (F003_MO)Fields[pF003Mo].Value; } set { Fields[pF003Mo].Value = value; } }

		public static readonly StepString siaLpuContractID = new StepString(aLpuContractID);
		public static readonly StepString siaNumber = new StepString(aNumber);
		public static readonly StepString siaDateBegin = new StepString(aDateBegin);
		public static readonly StepString siaDateEnd = new StepString(aDateEnd);
		public static readonly StepString siaComment = new StepString(aComment);
		public static readonly StepString sipCompany = new StepString(pCompany);
		public static readonly StepString sipF003Mo = new StepString(pF003Mo);

		public static LPU_CONTRACT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (LPU_CONTRACT)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static LPU_CONTRACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (LPU_CONTRACT)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
