/*
 * Defines FOMS_MESSAGE_TYPE_ZWI, a FOMS_MESSAGE subclass that adds a reason string, a year, a
 * period choice, a PFR_PACK reference and the PfrSnilss child list. It follows the same pattern as
 * its sibling subclasses. Its constructors pass its own data name to FOMS_MESSAGE, KernelGetObject
 * builds this class, and GetInstance routes _Entity to BaseObject or to a given Apartment. Unlike
 * FOMS_MESSAGE_TYPE_ZP, it does not override GetRequiredAttributes, so the inherited behaviour
 * applies unchanged.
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
    public class FOMS_MESSAGE_TYPE_ZWI : FOMS_MESSAGE
    {
            /// <summary>
            /// Passes its own name to the protected base constructor rather than using the
            /// IES.FOMS_MESSAGE name set by FOMS_MESSAGE's public constructor.
            /// </summary>
            public FOMS_MESSAGE_TYPE_ZWI() : base("IES.FOMS_MESSAGE_TYPE_ZWI")
            {
            }
            protected FOMS_MESSAGE_TYPE_ZWI(string DataName)  : base(DataName)
            {
            }
            protected FOMS_MESSAGE_TYPE_ZWI(IObjectDescription od, Apartment apartment, object pkValue)  : base(od, apartment, pkValue)
            {
            }
            protected FOMS_MESSAGE_TYPE_ZWI(SerializationInfo info, StreamingContext context)  : base(info, context)
            {
            }
            /// <summary>
            /// Overridden again because the inherited override would build a plain FOMS_MESSAGE for
            /// this description and key.
            /// </summary>
            protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
            {
                return new FOMS_MESSAGE_TYPE_ZWI(od, apartment, pkValue);
            }
            /// <summary>
            /// Builds a new instance of this class carrying this object's DataName.
            /// </summary>
            protected override BaseObject KernelGetObject()
            {
                return new FOMS_MESSAGE_TYPE_ZWI(DataName);
            }
            ///  Причина формирования сообщения
            public StringField MessageReason => (StringField)Fields[aMessageReason];
            /// Год выгрузки
            public IntField Year => (IntField)Fields[aYear];
            /// Месяц выгрузки
            public ChoiceField Period => (ChoiceField)Fields[chPeriod];
            /// <summary>
            /// Reads and writes the PFR_PACK reference through the field's Value. A null Value
            /// passes the cast, and an object of another type throws InvalidCastException on read.
            /// </summary>
            public PFR_PACK PfrPack
            {
                get => (PFR_PACK)Fields[pPfrPack].Value;
                set => Fields[pPfrPack].Value = value;
            }
            /// СНИЛС застрахованного лица, заявленные в счете
            public ChildList PfrSnilss => (ChildList)Fields[cPfrSnilss];
            /// <summary>
            /// Hides the base overload that has the same parameters. A null apartment routes to
            /// BaseObject.GetInstance, and any other apartment is asked directly, both with this
            /// class's _Entity.
            /// </summary>
            public static FOMS_MESSAGE_TYPE_ZWI GetInstance(bool isNew = true, Apartment apartment=null)
            {
                if (apartment==null)
                {
                    return (FOMS_MESSAGE_TYPE_ZWI)BaseObject.GetInstance(_Entity, isNew);
                }
                else
                {
                    return (FOMS_MESSAGE_TYPE_ZWI)apartment.GetInstance(_Entity, isNew);
                }
            }
			/// <summary>
			/// A bool argument binds to the isNew overload instead, so only non-bool keys reach
			/// this primary-key lookup.
			/// </summary>
			public static FOMS_MESSAGE_TYPE_ZWI GetInstance(object primaryKey, Apartment apartment=null)
            {
                if (apartment == null)
                {
                    return (FOMS_MESSAGE_TYPE_ZWI)BaseObject.GetInstance(_Entity, primaryKey);
                }
                else
                {
                    return (FOMS_MESSAGE_TYPE_ZWI)apartment.GetInstance(_Entity, primaryKey);
                }
            }
            /// <summary>
            /// aYear and chPeriod repeat the text of the same constants in FOMS_MESSAGE_TYPE_ZP,
            /// but each class declares its own copy.
            /// </summary>
            public const string aMessageReason = "MessageReason";
            public const string aYear = "Year";
            public const string chPeriod = "Period";
            public const string pPfrPack = "PfrPack";
            public const string cPfrSnilss = "PfrSnilss";
            /// <summary>
            /// These hide the base ObjectDescription and _Entity; inside this class, _Entity
            /// resolves to IES.FOMS_MESSAGE_TYPE_ZWI.
            /// </summary>
            public const string ObjectDescription = "Сообщение в ФФОМС с типом структуры ZWI";
            public const string _Entity = "IES.FOMS_MESSAGE_TYPE_ZWI";
                public static readonly StepString siaMessageReason = new StepString(aMessageReason);
                public static readonly StepString siaYear = new StepString(aYear);
                public static readonly StepString sichPeriod = new StepString(chPeriod);
                    /// <summary>
                    /// Uses the same codes as FOMS_MESSAGE_TYPE_ZP._Period but is declared
                    /// separately: 1 to 12, then 21 to 27 and 29. Changing one set does not change
                    /// the other.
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
                /// <summary>
                /// Steps for the PfrPack reference and the PfrSnilss child list, wrapping the
                /// constants of the same names.
                /// </summary>
                public static readonly StepString sipPfrPack = new StepString(pPfrPack);
                public static readonly StepString sicPfrSnilss = new StepString(cPfrSnilss);

    }
}
