/*
 * Maps one record of the entity "IES.ATTACHMENT_BUFFER_MO" onto typed accessors over the inherited
 * Fields collection: a Guid key, an input file name, one ATTACHMENT_BUFFER_PERIOD, one F003_MO and
 * a child list under "Attachments". Callers get instances from the static GetInstance overloads,
 * which hand the work to BaseObject or to a given Apartment. The two KernelGetObject overrides let
 * the base machinery build this concrete type. Each field name is written three times: as a string
 * constant, as a StepString static and as a literal inside its property, so a rename must change
 * all three together.
 */
using GEst.Common;
using GEst.Common.Fields;
using System;


namespace IXRARIX.Entities
{
    /// <summary>
    /// Serializable is paired with the protected (SerializationInfo, StreamingContext) constructor,
    /// which the runtime formatter calls when it rebuilds an instance.
    /// </summary>
    [Serializable()]
    public class ATTACHMENT_BUFFER_MO : IESDataObject
    {
        public const string aAttachmentBufferMoID = "AttachmentBufferMoID";
        public const string aInputFileName = "InputFileName";

        public const string pAttachmentBufferPeriod = "AttachmentBufferPeriod";
        public const string pMo = "Mo";

        public const string cAttachments = "Attachments";



        public const string ObjectDescription = "Файл от медицинской организации со сведениями о прикреплении";
        public const string _Entity = "IES.ATTACHMENT_BUFFER_MO";
        #region constructors

        /// <summary>
        /// The public constructor binds the object to the _Entity name; the protected string
        /// overload lets a derived type pass its own entity name instead.
        /// </summary>
        public ATTACHMENT_BUFFER_MO() : base(_Entity)
        {

        }
        protected ATTACHMENT_BUFFER_MO(string DataName) : base(DataName)
        {

        }
        protected ATTACHMENT_BUFFER_MO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected ATTACHMENT_BUFFER_MO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
        #endregion

        #region kernel

        /// <summary>
        /// Both overrides build this concrete type through the protected constructor that matches
        /// their arguments; the parameterless one passes on the current DataName, so an instance
        /// made under a derived entity name keeps that name.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new ATTACHMENT_BUFFER_MO(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new ATTACHMENT_BUFFER_MO(DataName);
        }

        #endregion

        #region static

        public static readonly GEst.Expression.StepString siaAttachmentBufferMoID = new GEst.Expression.StepString("AttachmentBufferMoID");
        public static readonly GEst.Expression.StepString siaInputFileName = new GEst.Expression.StepString("InputFileName");
        #endregion
        public GuidField AttachmentBufferMoID { get { return (GuidField)Fields["AttachmentBufferMoID"]; } }
        public StringField InputFileName { get { return (StringField)Fields["InputFileName"]; } }
        #region foreignkeys

        public static readonly GEst.Expression.StepString sipAttachmentBufferPeriod = new GEst.Expression.StepString("AttachmentBufferPeriod");
        public static readonly GEst.Expression.StepString sipMo = new GEst.Expression.StepString("Mo");

        /// <summary>
        /// Foreign keys read and write the referenced object through Fields[...].Value; the getter
        /// casts it, so a null value gives null and a value of another type throws
        /// InvalidCastException.
        /// </summary>
        public ATTACHMENT_BUFFER_PERIOD AttachmentBufferPeriod { get { return (ATTACHMENT_BUFFER_PERIOD)Fields["AttachmentBufferPeriod"].Value; } set { Fields["AttachmentBufferPeriod"].Value = value; } }
        public F003_MO Mo { get { return (F003_MO)Fields["Mo"].Value; } set { Fields["Mo"].Value = value; } }
        #endregion
        #region childs
        public static readonly GEst.Expression.StepString sicAttachments = new GEst.Expression.StepString("Attachments");
        public GEst.Common.Collections.ChildList Attachments { get { return (GEst.Common.Collections.ChildList)Fields["Attachments"]; } }
        #endregion
        #region Methods
        /// <summary>
        /// Создание экземпляра объекта
        /// </summary>
        /// <param name="isNew">Режим создания объекта</param>
        public static new ATTACHMENT_BUFFER_MO GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment, the static BaseObject.GetInstance creates or loads the object;
            // otherwise that apartment does. The result is cast, so an object of another type
            // throws InvalidCastException. The overload below does the same by primary key.
            return (apartment == null) ? (ATTACHMENT_BUFFER_MO)BaseObject.GetInstance(_Entity, isNew) : (ATTACHMENT_BUFFER_MO)apartment.GetInstance(_Entity, isNew);
        }
        public static new ATTACHMENT_BUFFER_MO GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return (apartment == null) ? (ATTACHMENT_BUFFER_MO)BaseObject.GetInstance(_Entity, primaryKey) : (ATTACHMENT_BUFFER_MO)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion


    }
}
