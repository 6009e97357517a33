/*
 * Defines the FOMS_MESSAGE data object. Each typed property looks up an entry in the inherited
 * Fields collection by a string constant declared lower in the class and casts it to the expected
 * field type. The same constants feed the StepString values, which FOMS_MESSAGE_TYPE_ZP uses to
 * build required-attribute paths, so a property, its key constant and its StepString must stay in
 * step. Instances come from the static GetInstance overloads, which pass _Entity either to
 * BaseObject or to a given Apartment. FOMS_MESSAGE_TYPE_A, FOMS_MESSAGE_TYPE_ZP and
 * FOMS_MESSAGE_TYPE_ZWI derive from this class and inherit all of these fields.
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
    /// <summary>
    /// The [Serializable] attribute and the protected (SerializationInfo, StreamingContext)
    /// constructor make up the runtime serialization pattern. Constructors are not inherited in C#,
    /// so each subclass repeats that constructor and the attribute.
    /// </summary>
    [Serializable]
    public class FOMS_MESSAGE : IESDataObject
    {
            /// <summary>
            /// The data name passed here is the same text as _Entity. Derived classes do not use
            /// this constructor; they pass their own name through the protected string constructor.
            /// </summary>
            public FOMS_MESSAGE() : base("IES.FOMS_MESSAGE")
            {
            }
            protected FOMS_MESSAGE(string DataName)  : base(DataName)
            {
            }
            protected FOMS_MESSAGE(IObjectDescription od, Apartment apartment, object pkValue)  : base(od, apartment, pkValue)
            {
            }
            protected FOMS_MESSAGE(SerializationInfo info, StreamingContext context)  : base(info, context)
            {
            }
            /// <summary>
            /// Override hook that builds a FOMS_MESSAGE for the given description, apartment and
            /// key. Each subclass overrides it again so that objects are built as the subclass and
            /// not as FOMS_MESSAGE.
            /// </summary>
            protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
            {
                return new FOMS_MESSAGE(od, apartment, pkValue);
            }
            /// <summary>
            /// Builds a new, empty instance that carries this object's DataName rather than the
            /// literal, so a name given through the protected string constructor is kept.
            /// </summary>
            protected override BaseObject KernelGetObject()
            {
                return new FOMS_MESSAGE(DataName);
            }
            ///  Идентификатор сообщения в ФФМОС
            public GuidField FomsMessageID => (GuidField)Fields[aFomsMessageID];
            ///  Дата выгрузки
            public DateTimeField MessageDate => (DateTimeField)Fields[aMessageDate];
            ///  Время выгрузки
            public DateTimeField MessageTime => (DateTimeField)Fields[aMessageTime];
            /// Начало периода
            public DateTimeField PeriodBegin => (DateTimeField)Fields[aPeriodBegin];
            /// Конец периода
            public DateTimeField PeriodEnd => (DateTimeField)Fields[aPeriodEnd];
            /// Комментарий
            public StringField Comment => (StringField)Fields[aComment];
            /// Ответ
            public StringField Answer => (StringField)Fields[aAnswer];
            /// Код файла РК (если он есть)
            public StringField RKERPCode => (StringField)Fields[aRKERPCode];
            /// Код файла Ц (если он создавался)
            public StringField CKERPCode => (StringField)Fields[aCKERPCode];
            /// Время формирования файла с кодом ЦК
            public DateTimeField CKERPTime => (DateTimeField)Fields[aCKERPTime];
            /// Время формирования файла с кодом РК
            public DateTimeField RKERPTime => (DateTimeField)Fields[aRKERPTime];
            /// Тип сообщения
            public ChoiceField MessageType => (ChoiceField)Fields[chMessageType];
            /// Сообщение
            public FOMS_MESSAGE_PACK FomsMessagePack
            {
                // Reads the referenced object through the field's Value and casts it. A null value
                // passes the cast and is returned as null, while an object of another type throws
                // InvalidCastException on read. The setter stores whatever is assigned without any
                // type check here.
                get => (FOMS_MESSAGE_PACK)Fields[pFomsMessagePack].Value;
                set => Fields[pFomsMessagePack].Value = value;
            }
            /// <summary>
            /// When apartment is null, the request goes to the static BaseObject.GetInstance;
            /// otherwise it goes to the supplied Apartment. In both cases _Entity names the type
            /// and isNew is passed through unchanged. The cast throws if the returned object is not
            /// a FOMS_MESSAGE.
            /// </summary>
            public static FOMS_MESSAGE GetInstance(bool isNew = true, Apartment apartment=null)
            {
                if (apartment==null)
                {
                    return (FOMS_MESSAGE)BaseObject.GetInstance(_Entity, isNew);
                }
                else
                {
                    return (FOMS_MESSAGE)apartment.GetInstance(_Entity, isNew);
                }
            }
			/// <summary>
			/// Uses the same routing as the isNew overload but looks the object up by primary key.
			/// A call with a bool argument binds to the other overload, because an exact bool match
			/// beats boxing to object.
			/// </summary>
			public static FOMS_MESSAGE GetInstance(object primaryKey, Apartment apartment=null)
            {
                if (apartment == null)
                {
                    return (FOMS_MESSAGE)BaseObject.GetInstance(_Entity, primaryKey);
                }
                else
                {
                    return (FOMS_MESSAGE)apartment.GetInstance(_Entity, primaryKey);
                }
            }
            /// <summary>
            /// Keys the properties above use to index Fields; changing a value changes which stored
            /// field the property reaches.
            /// </summary>
            public const string aFomsMessageID = "FomsMessageID";
            public const string aMessageDate = "MessageDate";
            public const string aMessageTime = "MessageTime";
            public const string aPeriodBegin = "PeriodBegin";
            public const string aPeriodEnd = "PeriodEnd";
            public const string aComment = "Comment";
            public const string aAnswer = "Answer";
            public const string aRKERPCode = "RKERPCode";
            public const string aCKERPCode = "CKERPCode";
            public const string aCKERPTime = "CKERPTime";
            public const string aRKERPTime = "RKERPTime";
            public const string chMessageType = "MessageType";
            public const string pFomsMessagePack = "FomsMessagePack";
            /// <summary>
            /// Subclasses re-declare ObjectDescription and _Entity and so hide these values; inside
            /// a subclass, _Entity resolves to that subclass's own name.
            /// </summary>
            public const string ObjectDescription = "Сообщение ФФОМС";
            public const string _Entity = "IES.FOMS_MESSAGE";
                /// <summary>
                /// Each StepString wraps the key constant of the same name, giving a path step for
                /// code that addresses the field by expression rather than by plain string.
                /// </summary>
                public static readonly StepString siaFomsMessageID = new StepString(aFomsMessageID);
                public static readonly StepString siaMessageDate = new StepString(aMessageDate);
                public static readonly StepString siaMessageTime = new StepString(aMessageTime);
                public static readonly StepString siaPeriodBegin = new StepString(aPeriodBegin);
                public static readonly StepString siaPeriodEnd = new StepString(aPeriodEnd);
                public static readonly StepString siaComment = new StepString(aComment);
                public static readonly StepString siaAnswer = new StepString(aAnswer);
                public static readonly StepString siaRKERPCode = new StepString(aRKERPCode);
                public static readonly StepString siaCKERPCode = new StepString(aCKERPCode);
                public static readonly StepString siaCKERPTime = new StepString(aCKERPTime);
                public static readonly StepString siaRKERPTime = new StepString(aRKERPTime);
                public static readonly StepString sichMessageType = new StepString(chMessageType);
                    /// <summary>
                    /// Allowed codes for MessageType. Each constant is named by its own value, and
                    /// the values run from 0 to 14 with no gaps.
                    /// </summary>
                    public static class _MessageType
                    {
                        public const int _0 = 0;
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
                        public const int _13 = 13;
                        public const int _14 = 14;
                    } // _MessageType
                /// <summary>
                /// FOMS_MESSAGE_TYPE_ZP.GetRequiredAttributes starts a required path with this
                /// step, so changing pFomsMessagePack affects that path too.
                /// </summary>
                public static readonly StepString sipFomsMessagePack = new StepString(pFomsMessagePack);

    }
}
