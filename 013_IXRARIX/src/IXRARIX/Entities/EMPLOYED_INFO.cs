/*
 * Defines the EMPLOYED_INFO data object on the same pattern as the other entities: string keys for
 * its ID, date and EmployeType choice, plus three fields whose values are cast to INSURED,
 * FOMS_MESSAGE_TYPE_ZP and PFR_PACK objects. StepString copies of the keys serve as attribute
 * paths, the KernelGetObject overrides produce this concrete class, and the GetInstance overloads
 * return new or stored instances by the _Entity name, through an Apartment when one is passed.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;
using GEst;
using RaldaVia.Common;
namespace IXRARIX.Entities {
    [Serializable]
    public class EMPLOYED_INFO : IESDataObject {
        /// <summary>
        /// Keys shared by the Fields lookups in the properties and by the StepString paths below.
        /// </summary>
        public const string aEmployedInfoID = "EmployedInfoID";
        public const string aEmployeDate = "EmployeDate";

        public const string chEmployeType = "EmployeType";

        /// <summary>
        /// Integer codes 0 to 2 for the EmployeType choice field.
        /// </summary>
        public static class _EmployeType {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }

        public const string pInsured = "Insured";
		public const string pFomsMessageTypeZp = "FomsMessageTypeZp";
		public const string pPfrPack = "PfrPack";

        /// <summary>
        /// This string equals _Entity, which the GetInstance overloads pass to the factories.
        /// </summary>
        public EMPLOYED_INFO() : base("IES.EMPLOYED_INFO") {
        }

        protected EMPLOYED_INFO(string DataName) : base(DataName) {
        }

	    protected EMPLOYED_INFO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {
	    }

	    protected EMPLOYED_INFO(SerializationInfo info, StreamingContext context) : base(info, context){}

        public new const string ObjectDescription = "Информация о трудоустроенности";

        public new const string _Entity = "IES.EMPLOYED_INFO";

        // Статические поля
        public static readonly StepString siaEmployedInfoID = new StepString(EMPLOYED_INFO.aEmployedInfoID);
        public static readonly StepString siaEmployeDate = new StepString(EMPLOYED_INFO.aEmployeDate);
        public static readonly StepString sichEmployeType = new StepString(EMPLOYED_INFO.chEmployeType);
        public static readonly StepString sipInsured = new StepString(EMPLOYED_INFO.pInsured);
        public static readonly StepString sipFomsMessageTypeZp = new StepString(EMPLOYED_INFO.pFomsMessageTypeZp);
        public static readonly StepString sipPfrPack = new StepString(EMPLOYED_INFO.pPfrPack);

        /// <summary>
        /// Both overrides construct EMPLOYED_INFO itself, so objects built through these hooks have
        /// this class and survive the casts in GetInstance.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
            return new EMPLOYED_INFO(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject() {
            return new EMPLOYED_INFO(DataName);
        }

		public GuidField EmployedInfoID { get { return (GuidField)Fields[aEmployedInfoID]; } }
		public DateTimeField EmployeDate { get { return (DateTimeField)Fields[aEmployeDate]; } }
		public ChoiceField EmployeType { get { return (ChoiceField)Fields[chEmployeType]; } }
		/// <summary>
		/// These three properties return the field's Value cast to the entity type, and their
		/// setters assign that Value directly.
		/// </summary>
		public IXRARIX.Entities.INSURED Insured { get { return (IXRARIX.Entities.INSURED)Fields[pInsured].Value; } set { this.Fields[pInsured].Value = value; } }
		public IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP FomsMessageTypeZp { get { return (IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP)Fields[pFomsMessageTypeZp].Value; } set { this.Fields[pFomsMessageTypeZp].Value = value; } }
		public IXRARIX.Entities.PFR_PACK PfrPack { get { return (IXRARIX.Entities.PFR_PACK)Fields[pPfrPack].Value; } set { this.Fields[pPfrPack].Value = value; } }
		/// <summary>
		/// A null apartment sends the request to BaseObject's static factory, otherwise to the
		/// apartment; isNew is passed on unchanged.
		/// </summary>
		public static new EMPLOYED_INFO GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (EMPLOYED_INFO)BaseObject.GetInstance(_Entity, isNew);
			else
				return (EMPLOYED_INFO)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// A bool key would bind to the overload above, since that parameter matches it exactly.
		/// </summary>
		public static new EMPLOYED_INFO GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (EMPLOYED_INFO)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (EMPLOYED_INFO)apartment.GetInstance(_Entity, primaryKey);
		}}
}
