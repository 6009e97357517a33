/*
 * Defines the FOMS_MESSAGE_PACK data object, built the same way as FOMS_MESSAGE. Its properties
 * index the inherited Fields collection by string constants and cast the entry; reference
 * properties also read or write the entry's Value. Besides its own identifier and two date-time
 * fields, it holds an OPERATION reference, three file references and the FomsMessages child list.
 * FOMS_MESSAGE in turn holds a FomsMessagePack reference of this type. GetInstance passes _Entity
 * to BaseObject or to a given Apartment, and the KernelGetObject overrides return this class.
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
    public class FOMS_MESSAGE_PACK : IESDataObject
    {
            /// <summary>
            /// The data name passed here is the same text as _Entity.
            /// </summary>
            public FOMS_MESSAGE_PACK() : base("IES.FOMS_MESSAGE_PACK")
            {
            }
            protected FOMS_MESSAGE_PACK(string DataName)  : base(DataName)
            {
            }
            protected FOMS_MESSAGE_PACK(IObjectDescription od, Apartment apartment, object pkValue)  : base(od, apartment, pkValue)
            {
            }
            protected FOMS_MESSAGE_PACK(SerializationInfo info, StreamingContext context)  : base(info, context)
            {
            }
            /// <summary>
            /// Override hook that builds a FOMS_MESSAGE_PACK bound to the given description,
            /// apartment and primary key.
            /// </summary>
            protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
            {
                return new FOMS_MESSAGE_PACK(od, apartment, pkValue);
            }
            /// <summary>
            /// Creates a new instance with this object's DataName rather than the literal, so a
            /// name given through the protected string constructor is kept.
            /// </summary>
            protected override BaseObject KernelGetObject()
            {
                return new FOMS_MESSAGE_PACK(DataName);
            }
            ///  Идентификатор пакета сообщений в ФФОМС
            public GuidField FomsMessagePackID => (GuidField)Fields[aFomsMessagePackID];
            ///  Дата создания файла
            public DateTimeField CreateDate => (DateTimeField)Fields[aCreateDate];
            ///  Время создания файла
            public DateTimeField SendTime => (DateTimeField)Fields[aSendTime];
            /// Тип операции
            public OPERATION Operation
            {
                // A null Value passes the cast and is returned as null, while a value of another
                // type throws InvalidCastException when read, not when written.
                get => (OPERATION)Fields[pOperation].Value;
                set => Fields[pOperation].Value = value;
            }
            /// Файла подтверждения приема пакета
            public MESSAGE_PACK_UPRAK1_FILE MessagePackUprak1File
            {
                // These keys are read and written through Value in the same way as pOperation, so
                // all three file properties behave like the other references.
                get => (MESSAGE_PACK_UPRAK1_FILE)Fields[lMessagePackUprak1File].Value;
                set => Fields[lMessagePackUprak1File].Value = value;
            }
            /// Файл - подтверждение обработки пакета
            public MESSAGE_PACK_UPRAK2_FILE MessagePackUprak2File
            {
                get => (MESSAGE_PACK_UPRAK2_FILE)Fields[lMessagePackUprak2File].Value;
                set => Fields[lMessagePackUprak2File].Value = value;
            }
            /// Файл формата для подтверждения успешности/неуспешности доставки МО страховому представителю
            public MESSAGE_PACK_UPRMES_FILE MessagePackUprmesFile
            {
                get => (MESSAGE_PACK_UPRMES_FILE)Fields[lMessagePackUprmesFile].Value;
                set => Fields[lMessagePackUprmesFile].Value = value;
            }
            /// Сообщения
            public ChildList FomsMessages => (ChildList)Fields[cFomsMessages];
            /// <summary>
            /// When apartment is null, the request goes to BaseObject.GetInstance; otherwise it
            /// goes to the given Apartment. The result is cast, so an object of another type
            /// throws.
            /// </summary>
            public static FOMS_MESSAGE_PACK GetInstance(bool isNew = true, Apartment apartment=null)
            {
                if (apartment==null)
                {
                    return (FOMS_MESSAGE_PACK)BaseObject.GetInstance(_Entity, isNew);
                }
                else
                {
                    return (FOMS_MESSAGE_PACK)apartment.GetInstance(_Entity, isNew);
                }
            }
			/// <summary>
			/// A bool argument binds to the isNew overload, since bool to bool is a better match
			/// than boxing to object; any other key argument lands here.
			/// </summary>
			public static FOMS_MESSAGE_PACK GetInstance(object primaryKey, Apartment apartment=null)
            {
                if (apartment == null)
                {
                    return (FOMS_MESSAGE_PACK)BaseObject.GetInstance(_Entity, primaryKey);
                }
                else
                {
                    return (FOMS_MESSAGE_PACK)apartment.GetInstance(_Entity, primaryKey);
                }
            }
            /// <summary>
            /// Keys the properties above use to index Fields; each must match the stored field name
            /// for the lookup to find it.
            /// </summary>
            public const string aFomsMessagePackID = "FomsMessagePackID";
            public const string aCreateDate = "CreateDate";
            public const string aSendTime = "SendTime";
            public const string pOperation = "Operation";
            public const string lMessagePackUprak1File = "MessagePackUprak1File";
            public const string lMessagePackUprak2File = "MessagePackUprak2File";
            public const string lMessagePackUprmesFile = "MessagePackUprmesFile";
            public const string cFomsMessages = "FomsMessages";
            public const string ObjectDescription = "Пакет сообщений в ФФОМС";
            public const string _Entity = "IES.FOMS_MESSAGE_PACK";
                /// <summary>
                /// StepString wrappers of the keys above, used as path steps when code addresses
                /// these fields by expression.
                /// </summary>
                public static readonly StepString siaFomsMessagePackID = new StepString(aFomsMessagePackID);
                public static readonly StepString siaCreateDate = new StepString(aCreateDate);
                public static readonly StepString siaSendTime = new StepString(aSendTime);
                public static readonly StepString sipOperation = new StepString(pOperation);
                public static readonly StepString silMessagePackUprak1File = new StepString(lMessagePackUprak1File);
                /// <summary>
                /// FOMS_MESSAGE_TYPE_ZP ends one of its required-attribute paths with this step,
                /// reached through its FomsMessagePack reference.
                /// </summary>
                public static readonly StepString silMessagePackUprak2File = new StepString(lMessagePackUprak2File);
                public static readonly StepString silMessagePackUprmesFile = new StepString(lMessagePackUprmesFile);
                public static readonly StepString sicFomsMessages = new StepString(cFomsMessages);

    }
}
