/*
 * Defines FOMS_MESSAGE_TYPE_A, a FOMS_MESSAGE subclass that adds a change-reason string and four
 * references on top of the inherited fields. Its constructors pass its own data name up to
 * FOMS_MESSAGE, and its KernelGetObject overrides build this class. Its GetInstance overloads and
 * its _Entity constant hide the base ones, so lookups made through this class use
 * IES.FOMS_MESSAGE_TYPE_A.
 */
using System;
using System.Runtime.Serialization;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
namespace IXRARIX.Entities
{
    [Serializable]
    public class FOMS_MESSAGE_TYPE_A : FOMS_MESSAGE
    {
            /// <summary>
            /// Passes its own name to the protected FOMS_MESSAGE(string) constructor, so the base
            /// public constructor's name is not used for this type.
            /// </summary>
            public FOMS_MESSAGE_TYPE_A() : base("IES.FOMS_MESSAGE_TYPE_A")
            {
            }
            protected FOMS_MESSAGE_TYPE_A(string DataName)  : base(DataName)
            {
            }
            protected FOMS_MESSAGE_TYPE_A(IObjectDescription od, Apartment apartment, object pkValue)  : base(od, apartment, pkValue)
            {
            }
            protected FOMS_MESSAGE_TYPE_A(SerializationInfo info, StreamingContext context)  : base(info, context)
            {
            }
            /// <summary>
            /// Overridden again because the inherited override would build a plain FOMS_MESSAGE for
            /// this description and key.
            /// </summary>
            protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
            {
                return new FOMS_MESSAGE_TYPE_A(od, apartment, pkValue);
            }
            /// <summary>
            /// Builds a new instance of this class carrying this object's DataName.
            /// </summary>
            protected override BaseObject KernelGetObject()
            {
                return new FOMS_MESSAGE_TYPE_A(DataName);
            }
            ///  Код причины внесения изменений
            public StringField ChangeReason => (StringField)Fields[aChangeReason];
            /// Запись о полисе
            public PACKED_POLICY_LINK PackedPolicyLink
            {
                // Uses the same pattern as the base references: a null Value passes the cast, and
                // an object of another type throws on read.
                get => (PACKED_POLICY_LINK)Fields[pPackedPolicyLink].Value;
                set => Fields[pPackedPolicyLink].Value = value;
            }
            /// Сведения о смерти
            public ZAGS_DEAD_INFO ZagsDeadInfo
            {
                get => (ZAGS_DEAD_INFO)Fields[pZagsDeadInfo].Value;
                set => Fields[pZagsDeadInfo].Value = value;
            }
            /// Информация о временном страховом свидетельстве
            public TEMP_INSURED_POLICY TempInsuredPolicy
            {
                get => (TEMP_INSURED_POLICY)Fields[pTempInsuredPolicy].Value;
                set => Fields[pTempInsuredPolicy].Value = value;
            }
            /// Информация о страховом свидетельстве
            public INSURED_POLICY InsuredPolicy
            {
                get => (INSURED_POLICY)Fields[pInsuredPolicy].Value;
                set => Fields[pInsuredPolicy].Value = value;
            }
            /// <summary>
            /// Hides FOMS_MESSAGE.GetInstance, which has the same parameters. Calling through this
            /// class name uses this _Entity and this cast, and the cast throws if the returned
            /// object is not a FOMS_MESSAGE_TYPE_A.
            /// </summary>
            public static FOMS_MESSAGE_TYPE_A GetInstance(bool isNew = true, Apartment apartment=null)
            {
                if (apartment==null)
                {
                    return (FOMS_MESSAGE_TYPE_A)BaseObject.GetInstance(_Entity, isNew);
                }
                else
                {
                    return (FOMS_MESSAGE_TYPE_A)apartment.GetInstance(_Entity, isNew);
                }
            }
			/// <summary>
			/// A bool argument binds to the isNew overload above, so only non-bool keys reach this
			/// lookup by primary key.
			/// </summary>
			public static FOMS_MESSAGE_TYPE_A GetInstance(object primaryKey, Apartment apartment=null)
            {
                if (apartment == null)
                {
                    return (FOMS_MESSAGE_TYPE_A)BaseObject.GetInstance(_Entity, primaryKey);
                }
                else
                {
                    return (FOMS_MESSAGE_TYPE_A)apartment.GetInstance(_Entity, primaryKey);
                }
            }
            /// <summary>
            /// pPackedPolicyLink and pTempInsuredPolicy hold the same text as the constants of the
            /// same names in FOMS_MESSAGE_TYPE_ZP, but they are separate declarations.
            /// </summary>
            public const string aChangeReason = "ChangeReason";
            public const string pPackedPolicyLink = "PackedPolicyLink";
            public const string pZagsDeadInfo = "ZagsDeadInfo";
            public const string pTempInsuredPolicy = "TempInsuredPolicy";
            public const string pInsuredPolicy = "InsuredPolicy";
            /// <summary>
            /// These hide the base ObjectDescription and _Entity; inside this class, _Entity
            /// resolves to IES.FOMS_MESSAGE_TYPE_A.
            /// </summary>
            public const string ObjectDescription = "Сообщение в ФФОМС с типом структуры А";
            public const string _Entity = "IES.FOMS_MESSAGE_TYPE_A";
                /// <summary>
                /// StepString wrappers of the keys above; the inherited base steps remain available
                /// alongside them.
                /// </summary>
                public static readonly StepString siaChangeReason = new StepString(aChangeReason);
                public static readonly StepString sipPackedPolicyLink = new StepString(pPackedPolicyLink);
                public static readonly StepString sipZagsDeadInfo = new StepString(pZagsDeadInfo);
                public static readonly StepString sipTempInsuredPolicy = new StepString(pTempInsuredPolicy);
                public static readonly StepString sipInsuredPolicy = new StepString(pInsuredPolicy);

    }
}
