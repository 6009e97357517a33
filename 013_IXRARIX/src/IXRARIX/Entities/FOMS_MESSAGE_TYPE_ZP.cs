/*
 * Defines FOMS_MESSAGE_TYPE_ZP, a FOMS_MESSAGE subclass with a year, three choice fields, four
 * references and two child lists. It follows the same constructor, KernelGetObject and GetInstance
 * pattern as the other message subclasses. It also overrides GetRequiredAttributes, which takes
 * the base list and appends paths built from StepString constants, including one that runs through
 * the inherited FomsMessagePack reference into FOMS_MESSAGE_PACK. The nested
 * _MessageIdentificators, _Period and _Status classes name the allowed integer codes of the choice
 * fields.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
namespace IXRARIX.Entities
{
    [Serializable]
    public class FOMS_MESSAGE_TYPE_ZP : FOMS_MESSAGE
    {
            /// <summary>
            /// Passes its own name to the protected base constructor, so this type never carries
            /// the IES.FOMS_MESSAGE name from FOMS_MESSAGE's public constructor.
            /// </summary>
            public FOMS_MESSAGE_TYPE_ZP() : base("IES.FOMS_MESSAGE_TYPE_ZP")
            {
            }
            protected FOMS_MESSAGE_TYPE_ZP(string DataName)  : base(DataName)
            {
            }
            protected FOMS_MESSAGE_TYPE_ZP(IObjectDescription od, Apartment apartment, object pkValue)  : base(od, apartment, pkValue)
            {
            }
            protected FOMS_MESSAGE_TYPE_ZP(SerializationInfo info, StreamingContext context)  : base(info, context)
            {
            }
            /// <summary>
            /// Overridden again because the inherited override would build a plain FOMS_MESSAGE
            /// rather than this class.
            /// </summary>
            protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
            {
                return new FOMS_MESSAGE_TYPE_ZP(od, apartment, pkValue);
            }
            /// <summary>
            /// Builds a new instance of this class carrying this object's DataName.
            /// </summary>
            protected override BaseObject KernelGetObject()
            {
                return new FOMS_MESSAGE_TYPE_ZP(DataName);
            }
            ///  Год реестра счетов
            public IntField Year => (IntField)Fields[aYear];
            /// Идентификация сообщения 
            public ChoiceField MessageIdentificators => (ChoiceField)Fields[chMessageIdentificators];
            /// Месяц реестра счетов
            public ChoiceField Period => (ChoiceField)Fields[chPeriod];
            /// Статус
            public ChoiceField Status => (ChoiceField)Fields[chStatus];
            /// Сведения о счете и выставленных на оплату медицинских услугах, оказанных застрахованным лицам
            public SCHET_ZAP SchetZap
            {
                // Each reference reads and writes the field's Value. A null Value passes the cast,
                // and an object of another type throws InvalidCastException on read only.
                get => (SCHET_ZAP)Fields[pSchetZap].Value;
                set => Fields[pSchetZap].Value = value;
            }
            /// Запись о полисе
            public PACKED_POLICY_LINK PackedPolicyLink
            {
                get => (PACKED_POLICY_LINK)Fields[pPackedPolicyLink].Value;
                set => Fields[pPackedPolicyLink].Value = value;
            }
            /// Информация о временном страховом свидетельстве
            public TEMP_INSURED_POLICY TempInsuredPolicy
            {
                get => (TEMP_INSURED_POLICY)Fields[pTempInsuredPolicy].Value;
                set => Fields[pTempInsuredPolicy].Value = value;
            }
            /// Идентификация
            public FOMS_IDENTIFICATION FomsIdentification
            {
                get => (FOMS_IDENTIFICATION)Fields[pFomsIdentification].Value;
                set => Fields[pFomsIdentification].Value = value;
            }
            /// Данные о страховой принадлежности
            public ChildList InsuranceAffilatiions => (ChildList)Fields[cInsuranceAffilatiions];
            /// Данные об истории страховой принадлежности (отсутствуют в контроле)
            public ChildList InsuranceAffiliationHistorys => (ChildList)Fields[cInsuranceAffiliationHistorys];
            /// <summary>
            /// Hides the base overload that has the same parameters. When apartment is null, the
            /// request goes to BaseObject.GetInstance; otherwise it goes to the Apartment, always
            /// with this class's _Entity.
            /// </summary>
            public static FOMS_MESSAGE_TYPE_ZP GetInstance(bool isNew = true, Apartment apartment=null)
            {
                if (apartment==null)
                {
                    return (FOMS_MESSAGE_TYPE_ZP)BaseObject.GetInstance(_Entity, isNew);
                }
                else
                {
                    return (FOMS_MESSAGE_TYPE_ZP)apartment.GetInstance(_Entity, isNew);
                }
            }
			/// <summary>
			/// A bool argument binds to the isNew overload instead, so only non-bool keys reach
			/// this lookup.
			/// </summary>
			public static FOMS_MESSAGE_TYPE_ZP GetInstance(object primaryKey, Apartment apartment=null)
            {
                if (apartment == null)
                {
                    return (FOMS_MESSAGE_TYPE_ZP)BaseObject.GetInstance(_Entity, primaryKey);
                }
                else
                {
                    return (FOMS_MESSAGE_TYPE_ZP)apartment.GetInstance(_Entity, primaryKey);
                }
            }
            /// <summary>
            /// Extends the base set of required attributes. In a CommandValidationContext it adds
            /// paths for MessageType, MessageIdentificators and Status, each starting with
            /// StepAs(_Entity). In every context it adds the path FomsMessagePack then
            /// MessagePackUprak2File. A command validation therefore gets four paths beyond the
            /// base set, and any other context gets one.
            /// </summary>
            public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
            {
                // Starts from the base result so that entries FOMS_MESSAGE requires are kept; the
                // additions below are appended to this same collection.
                var res = base.GetRequiredAttributes(context);
                // This is a type test, not an equality check, so a context whose type derives from
                // CommandValidationContext also gets the three choice paths.
                if (context is CommandValidationContext)
                {
                    // sichMessageType is declared in FOMS_MESSAGE and reached here by inheritance.
                    // StepAs(_Entity) uses this class's _Entity, IES.FOMS_MESSAGE_TYPE_ZP.
                    res.Add(new Path(new StepAs(_Entity), sichMessageType));
                    res.Add(new Path(new StepAs(_Entity), sichMessageIdentificators));
                    res.Add(new Path(new StepAs(_Entity), sichStatus));
                }
                // This line sits outside the if, so it runs in every context. The first step is
                // this object's inherited reference, and the second is a step declared on
                // FOMS_MESSAGE_PACK.
                res.Add(new Path(sipFomsMessagePack, FOMS_MESSAGE_PACK.silMessagePackUprak2File));
                return res;
            }
            /// <summary>
            /// Keys the properties above use to index Fields; aYear, chPeriod, pPackedPolicyLink
            /// and pTempInsuredPolicy repeat text used in sibling classes but are declared
            /// separately here.
            /// </summary>
            public const string aYear = "Year";
            public const string chMessageIdentificators = "MessageIdentificators";
            public const string chPeriod = "Period";
            public const string chStatus = "Status";
            public const string pSchetZap = "SchetZap";
            public const string pPackedPolicyLink = "PackedPolicyLink";
            public const string pTempInsuredPolicy = "TempInsuredPolicy";
            public const string pFomsIdentification = "FomsIdentification";
            public const string cInsuranceAffilatiions = "InsuranceAffilatiions";
            public const string cInsuranceAffiliationHistorys = "InsuranceAffiliationHistorys";
            /// <summary>
            /// These hide the base ObjectDescription and _Entity, so StepAs(_Entity) and
            /// GetInstance in this class use IES.FOMS_MESSAGE_TYPE_ZP.
            /// </summary>
            public const string ObjectDescription = "Сообщение в ФФОМС с типом структуры ZP";
            public const string _Entity = "IES.FOMS_MESSAGE_TYPE_ZP";
                /// <summary>
                /// StepString wrappers of the keys; the choice steps among them feed
                /// GetRequiredAttributes.
                /// </summary>
                public static readonly StepString siaYear = new StepString(aYear);
                public static readonly StepString sichMessageIdentificators = new StepString(chMessageIdentificators);
                    /// <summary>
                    /// Codes for MessageIdentificators: seventeen values, each a distinct power of
                    /// two from 1 (2^0) to 65536 (2^16), each named by its value.
                    /// </summary>
                    public static class _MessageIdentificators
                    {
                        public const int _1 = 1;
                        public const int _2 = 2;
                        public const int _4 = 4;
                        public const int _8 = 8;
                        public const int _16 = 16;
                        public const int _32 = 32;
                        public const int _64 = 64;
                        public const int _128 = 128;
                        public const int _256 = 256;
                        public const int _512 = 512;
                        public const int _1024 = 1024;
                        public const int _2048 = 2048;
                        public const int _4096 = 4096;
                        public const int _8192 = 8192;
                        public const int _16384 = 16384;
                        public const int _32768 = 32768;
                        public const int _65536 = 65536;
                    } // _MessageIdentificators
                public static readonly StepString sichPeriod = new StepString(chPeriod);
                    /// <summary>
                    /// Codes for Period: 1 to 12, then 21 to 27 and 29. The values 13 to 20 and 28
                    /// are not defined.
                    /// </summary>
                    public static class _Period
                    {
                        public const int _1 = 1;
                        public const int _2 = 2;
                        public const int _3 = 3;
                        public const int _4 = 4;
                        public const int _5 = 5;
                        public const int _6 = 6;
                        public const int _7 = 7;
                        public const int _8 = 8;
                        public const int _9 = 9;
                        public const int _10 = 10;
                        public const int _11 = 11;
                        public const int _12 = 12;
                        public const int _21 = 21;
                        public const int _22 = 22;
                        public const int _23 = 23;
                        public const int _24 = 24;
                        public const int _25 = 25;
                        public const int _26 = 26;
                        public const int _27 = 27;
                        public const int _29 = 29;
                    } // _Period
                public static readonly StepString sichStatus = new StepString(chStatus);
                    /// <summary>
                    /// Codes for Status: 0, 1 and 2.
                    /// </summary>
                    public static class _Status
                    {
                        public const int _0 = 0;
                        public const int _1 = 1;
                        public const int _2 = 2;
                    } // _Status
                /// <summary>
                /// Steps for the reference and child-list keys, each wrapping the constant of the
                /// same name declared above.
                /// </summary>
                public static readonly StepString sipSchetZap = new StepString(pSchetZap);
                public static readonly StepString sipPackedPolicyLink = new StepString(pPackedPolicyLink);
                public static readonly StepString sipTempInsuredPolicy = new StepString(pTempInsuredPolicy);
                public static readonly StepString sipFomsIdentification = new StepString(pFomsIdentification);
                public static readonly StepString sicInsuranceAffilatiions = new StepString(cInsuranceAffilatiions);
                public static readonly StepString sicInsuranceAffiliationHistorys = new StepString(cInsuranceAffiliationHistorys);

    }
}
