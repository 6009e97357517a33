/*
 * Declares the persistent attachment-buffer entity on top of IESDataObject, with no logic beyond
 * mapping names to fields. Each attribute has a string code, and the typed accessors look up the
 * Fields collection by those exact codes and cast the result to the expected field class. The
 * p-prefixed references instead read and write the field's Value as another entity. The
 * KernelGetObject overrides hand the base framework instances of this class, and the static
 * GetInstance overloads then cast what the framework or a given apartment returns.
 */
using System;
using GEst.Common;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /* Запись буфера прикреплений (Attachment buffer row) */
    [Serializable()]
    public class ATTACHMENT_BUFFER : IESDataObject
    {
        /// <summary>
        /// Integer codes 0 through 3, reachable by constant name; being const, they are copied into
        /// calling assemblies at compile time, so changing a value means recompiling every caller.
        /// </summary>
        public static class _AttachmentStatus
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }

        /* Коды атрибутов сущности */
        public const string aAttachmentBufferID = "AttachmentBufferID";
        public const string aAttacmentID = "AttacmentID";
        public const string aFAM = "FAM";
        public const string aIM = "IM";
        public const string aOT = "OT";
        public const string aDR = "DR";
        public const string aSPOL = "SPOL";
        public const string aNPOL = "NPOL";
        public const string aIidentified = "Iidentified";
        public const string aERR = "ERR";
        public const string aLPU = "LPU";
        public const string aLPUTP = "LPUTP";
        public const string aLPUDZ = "LPUDZ";
        public const string aOKATO = "OKATO";
        public const string aRNNAME = "RNNAME";
        public const string aNPNAME = "NPNAME";
        public const string aUL = "UL";
        public const string aDOM = "DOM";
        public const string aKORP = "KORP";
        public const string aKV = "KV";
        public const string aQ = "Q";
        public const string aW = "W";
        public const string aLPUDT = "LPUDT";
        public const string aLPUDX = "LPUDX";
        public const string aSTATUS = "STATUS";
        public const string aRSTOP = "RSTOP";
        public const string aPIdentified = "PIdentified";
        /// <summary>
        /// The ch prefix marks a choice attribute, read below as a ChoiceField rather than a plain
        /// value field.
        /// </summary>
        public const string chAttachmentStatus = "AttachmentStatus";
        /// <summary>
        /// The p-prefixed codes name fields whose Value holds another entity object, exposed below
        /// as read-write reference properties.
        /// </summary>
        public const string pAttachmentBufferMo = "AttachmentBufferMo";
        public const string pInsured = "Insured";
        public const string pAttachmentInfo = "AttachmentInfo";

        public const string ObjectDescription = "Запись буфера прикреплений";
        /// <summary>
        /// Full entity name, passed to the base constructor and to every GetInstance lookup; both
        /// uses must agree for the casts to hold.
        /// </summary>
        public const string _Entity = "IXRARIX.ATTACHMENT_BUFFER";

        /// <summary>
        /// A blank object bound to this entity's own name rather than to a derived data name.
        /// </summary>
        public ATTACHMENT_BUFFER()
            : base(_Entity)
        {
        }

        /// <summary>
        /// Lets KernelGetObject() build a fresh object that carries the same DataName as the
        /// instance it is called on.
        /// </summary>
        protected ATTACHMENT_BUFFER(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Used by the keyed KernelGetObject override to load an object for pkValue within the
        /// given apartment.
        /// </summary>
        protected ATTACHMENT_BUFFER(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
            // Создание экземпляра класса с явным указанием квартиры и извлечением по значению ключа
        }

        /// <summary>
        /// Serialization constructor, needed because the class is marked Serializable and the base
        /// class restores its state from info.
        /// </summary>
        protected ATTACHMENT_BUFFER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            // Создание экземпляра объекта при десериализации
        }

        /// <summary>
        /// Returns this concrete class, so objects created through this hook can be cast to
        /// ATTACHMENT_BUFFER as GetInstance does.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new ATTACHMENT_BUFFER(od, apartment, pkValue);
        }

        /// <summary>
        /// The unkeyed variant reuses the current DataName, so a subclass data name carries over to
        /// the new object.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new ATTACHMENT_BUFFER(DataName);
        }


        /* Описатели аттрибутов */
        public static readonly StepString siaAttachmentBufferID = aAttachmentBufferID;
        public static readonly StepString siaAttacmentID = aAttacmentID;
        public static readonly StepString siaFAM = aFAM;
        public static readonly StepString siaIM = aIM;
        public static readonly StepString siaOT = aOT;
        public static readonly StepString siaDR = aDR;
        public static readonly StepString siaSPOL = aSPOL;
        public static readonly StepString siaNPOL = aNPOL;
        public static readonly StepString siaIidentified = aIidentified;
        public static readonly StepString siaERR = aERR;
        public static readonly StepString siaLPU = aLPU;
        public static readonly StepString siaLPUTP = aLPUTP;
        public static readonly StepString siaLPUDZ = aLPUDZ;
        public static readonly StepString siaOKATO = aOKATO;
        public static readonly StepString siaRNNAME = aRNNAME;
        public static readonly StepString siaNPNAME = aNPNAME;
        public static readonly StepString siaUL = aUL;
        public static readonly StepString siaDOM = aDOM;
        public static readonly StepString siaKORP = aKORP;
        public static readonly StepString siaKV = aKV;
        public static readonly StepString siaQ = aQ;
        public static readonly StepString siaW = aW;
        public static readonly StepString siaLPUDT = aLPUDT;
        public static readonly StepString siaLPUDX = aLPUDX;
        public static readonly StepString siaSTATUS = aSTATUS;
        public static readonly StepString siaRSTOP = aRSTOP;
        public static readonly StepString siaPIdentified = aPIdentified;
        public static readonly StepString sichAttachmentStatus = chAttachmentStatus;
        public static readonly StepString sipAttachmentBufferMo = pAttachmentBufferMo;
        public static readonly StepString sipInsured = pInsured;
        public static readonly StepString sipAttachmentInfo = pAttachmentInfo;

        /* Доступ к атрибутам */
        public GEst.Common.Fields.GuidField AttachmentBufferID => (GEst.Common.Fields.GuidField)Fields[aAttachmentBufferID];
        public GEst.Common.Fields.StringField AttacmentID => (GEst.Common.Fields.StringField)Fields[aAttacmentID];
        public GEst.Common.Fields.StringField FAM => (GEst.Common.Fields.StringField)Fields[aFAM];
        public GEst.Common.Fields.StringField IM => (GEst.Common.Fields.StringField)Fields[aIM];
        public GEst.Common.Fields.StringField OT => (GEst.Common.Fields.StringField)Fields[aOT];
        public GEst.Common.Fields.DateTimeField DR => (GEst.Common.Fields.DateTimeField)Fields[aDR];
        public GEst.Common.Fields.StringField SPOL => (GEst.Common.Fields.StringField)Fields[aSPOL];
        public GEst.Common.Fields.StringField NPOL => (GEst.Common.Fields.StringField)Fields[aNPOL];
        public GEst.Common.Fields.BoolField Iidentified => (GEst.Common.Fields.BoolField)Fields[aIidentified];
        public GEst.Common.Fields.StringField ERR => (GEst.Common.Fields.StringField)Fields[aERR];
        public GEst.Common.Fields.StringField LPU => (GEst.Common.Fields.StringField)Fields[aLPU];
        public GEst.Common.Fields.StringField LPUTP => (GEst.Common.Fields.StringField)Fields[aLPUTP];
        public GEst.Common.Fields.DateTimeField LPUDZ => (GEst.Common.Fields.DateTimeField)Fields[aLPUDZ];
        public GEst.Common.Fields.StringField OKATO => (GEst.Common.Fields.StringField)Fields[aOKATO];
        public GEst.Common.Fields.StringField RNNAME => (GEst.Common.Fields.StringField)Fields[aRNNAME];
        public GEst.Common.Fields.StringField NPNAME => (GEst.Common.Fields.StringField)Fields[aNPNAME];
        public GEst.Common.Fields.StringField UL => (GEst.Common.Fields.StringField)Fields[aUL];
        public GEst.Common.Fields.StringField DOM => (GEst.Common.Fields.StringField)Fields[aDOM];
        public GEst.Common.Fields.StringField KORP => (GEst.Common.Fields.StringField)Fields[aKORP];
        public GEst.Common.Fields.StringField KV => (GEst.Common.Fields.StringField)Fields[aKV];
        public GEst.Common.Fields.StringField Q => (GEst.Common.Fields.StringField)Fields[aQ];
        public GEst.Common.Fields.StringField W => (GEst.Common.Fields.StringField)Fields[aW];
        public GEst.Common.Fields.DateTimeField LPUDT => (GEst.Common.Fields.DateTimeField)Fields[aLPUDT];
        public GEst.Common.Fields.DateTimeField LPUDX => (GEst.Common.Fields.DateTimeField)Fields[aLPUDX];
        public GEst.Common.Fields.StringField STATUS => (GEst.Common.Fields.StringField)Fields[aSTATUS];
        public GEst.Common.Fields.StringField RSTOP => (GEst.Common.Fields.StringField)Fields[aRSTOP];
        public GEst.Common.Fields.BoolField PIdentified => (GEst.Common.Fields.BoolField)Fields[aPIdentified];
        public GEst.Common.Fields.ChoiceField AttachmentStatus => (GEst.Common.Fields.ChoiceField)Fields[chAttachmentStatus];
        /// <summary>
        /// A null Value casts to null, so an unset reference reads as null; the setter stores the
        /// object in the field without further checks here.
        /// </summary>
        public ATTACHMENT_BUFFER_MO AttachmentBufferMo { get { return (ATTACHMENT_BUFFER_MO)Fields[pAttachmentBufferMo].Value; } set { Fields[pAttachmentBufferMo].Value = value; } }
        public INSURED Insured { get { return (INSURED)Fields[pInsured].Value; } set { Fields[pInsured].Value = value; } }
        public ATTACHMENT_INFO AttachmentInfo { get { return (ATTACHMENT_INFO)Fields[pAttachmentInfo].Value; } set { Fields[pAttachmentInfo].Value = value; } }

        /// <summary>
        /// Hides the inherited GetInstance with a typed result. A null apartment routes to the
        /// static BaseObject lookup, and any other value routes to that apartment's own
        /// GetInstance; isNew defaults to true.
        /// </summary>
        public static new ATTACHMENT_BUFFER GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (ATTACHMENT_BUFFER)BaseObject.GetInstance(ATTACHMENT_BUFFER._Entity, isNew);
            else
                return (ATTACHMENT_BUFFER)apartment.GetInstance(ATTACHMENT_BUFFER._Entity, isNew);
        }

        /// <summary>
        /// Overload resolution picks by argument type: GetInstance(true) binds to the isNew
        /// overload, while GetInstance(someGuid) boxes the Guid and binds here as a primary key.
        /// </summary>
        public static ATTACHMENT_BUFFER GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (ATTACHMENT_BUFFER)BaseObject.GetInstance(ATTACHMENT_BUFFER._Entity, primaryKey);
            else
                return (ATTACHMENT_BUFFER)apartment.GetInstance(ATTACHMENT_BUFFER._Entity, primaryKey);
        }
    }
}
