using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Параметр тарифа: a named expression of a tariff agreement (CalcValue) that the agreement's
    /// functions (TARIFF_VALUE_GROUP) use as a variable on the entity it applies to.
    /// </summary>
    [Serializable]
    public class TARIFF_PARAMETER : IESDataObject
    {
        public const string aTariffParameterID = "TariffParameterID";
        public const string aName = "Name";
        public const string aCalcValue = "CalcValue";
        public const string aParamDescription = "ParamDescription";
        public const string pTariffAgreement = "TariffAgreement";
        public const string pEntities = "Entities";

        public const string ObjectDescription = "Параметр тарифа";
        public const string _Entity = "IXRARIX.TARIFF_PARAMETER";

        public TARIFF_PARAMETER() : base(_Entity) { }
        protected TARIFF_PARAMETER(string DataName) : base(DataName) { }
        protected TARIFF_PARAMETER(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected TARIFF_PARAMETER(SerializationInfo info, StreamingContext context) : base(info, context) { }
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new TARIFF_PARAMETER(od, apartment, pkValue); }
        protected override BaseObject KernelGetObject() { return new TARIFF_PARAMETER(DataName); }

        public static readonly StepString siaTariffParameterID = new StepString(aTariffParameterID);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaCalcValue = new StepString(aCalcValue);
        public static readonly StepString siaParamDescription = new StepString(aParamDescription);
        public static readonly StepString sipTariffAgreement = new StepString(pTariffAgreement);
        public static readonly StepString sipEntities = new StepString(pEntities);

        public GuidField TariffParameterID { get { return (GuidField)Fields[aTariffParameterID]; } }
        public StringField Name { get { return (StringField)Fields[aName]; } }
        public StringField CalcValue { get { return (StringField)Fields[aCalcValue]; } }
        public StringField ParamDescription { get { return (StringField)Fields[aParamDescription]; } }

        public TARIFF_AGREEMENT TariffAgreement
        {
            get { return (TARIFF_AGREEMENT)Fields[pTariffAgreement].Value; }
            set { Fields[pTariffAgreement].Value = value; }
        }

        public ENTITIES Entities
        {
            get { return (ENTITIES)Fields[pEntities].Value; }
            set { Fields[pEntities].Value = value; }
        }

        public static TARIFF_PARAMETER GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (TARIFF_PARAMETER)BaseObject.GetInstance(_Entity, isNew);
            return (TARIFF_PARAMETER)apartment.GetInstance(_Entity, isNew);
        }

        public static TARIFF_PARAMETER GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (TARIFF_PARAMETER)BaseObject.GetInstance(_Entity, primaryKey);
            return (TARIFF_PARAMETER)apartment.GetInstance(_Entity, primaryKey);
        }

        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            PathsCollection paths = base.GetRequiredAttributes(context);
            if (context is ValidationContext)
            {
                paths.Add(siaName);
                paths.Add(sipEntities);
                paths.Add(siaCalcValue);
                // the agreement's function names, which a parameter's name may not repeat
                paths.Add(new Path(sipTariffAgreement, TARIFF_AGREEMENT.sicTariffValueGroups, TARIFF_VALUE_GROUP.siaName));
            }
            return paths;
        }

        /// <summary>
        /// The name is a Latin identifier that no function of the agreement bears; the formula reads
        /// attributes of the parameter's entity.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection errs = base.InternalValidate(context);
            if (!Name.IsNull && Name.Value != string.Empty)
            {
                if (!Regex.IsMatch(Name.Value, "^[A-Za-z_]+[A-Za-z0-9_]*$"))
                    errs[this, siaName] = "Наименование параметра не должно начинаться с цифры и может состоять только из латинских букв и цифр";
                else if (TariffAgreement != null)
                    foreach (TARIFF_VALUE_GROUP group in TariffAgreement.TariffValueGroups)
                        if (string.Equals(group.Name.Value, Name.Value))
                        {
                            errs[this, siaName] = "Обнаружено персечение с именем функции";
                            break;
                        }
            }
            if (Entities != null && !CalcValue.IsNull && CalcValue.Value != string.Empty)
            {
                try
                {
                    PathsCollection.Expand(BaseObject.GetObjectDescription(Entities.FullName),
                        LexemProcessor.GetRequiredAttributes(LexemProcessor.ParseXml(CalcValue.Value)));
                }
                catch (Exception e)
                {
                    errs[this, siaCalcValue] = e.Message;
                }
            }
            return errs;
        }
    }
}
