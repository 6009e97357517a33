/*
 * Maps a record of "IES.ATTACHMENT_BUFFER_PERIOD" onto typed accessors: a Guid key, a description,
 * a year held as an integer, month and status as choice fields, and a child list named
 * "AttachmentBufferMOs". It declares no foreign keys itself; ATTACHMENT_BUFFER_MO points back to
 * it through its "AttachmentBufferPeriod" field. Choice fields store plain ints, and the nested
 * _AttachMonth and _Status classes name the codes. Instances come from GetInstance, which uses
 * BaseObject or a given Apartment, and KernelGetObject lets the base machinery build this concrete
 * type.
 */
using GEst.Common;
using GEst.Common.Fields;
using System;


namespace IXRARIX.Entities
{
    [Serializable()]
    public class ATTACHMENT_BUFFER_PERIOD : IESDataObject
    {
        public const string aAttachmentBufferPeriodID = "AttachmentBufferPeriodID";
        public const string aDescr = "Descr";
        public const string aAttachYear = "AttachYear";

        /// <summary>
        /// The ch prefix marks choice fields; their values are the int codes listed in the nested
        /// classes at the end of this type.
        /// </summary>
        public const string chAttachMonth = "AttachMonth";
        public const string chStatus = "Status";

        public const string cAttachmentBufferMOs = "AttachmentBufferMOs";



        public const string ObjectDescription = "Период обработки прикреплений";
        public const string _Entity = "IES.ATTACHMENT_BUFFER_PERIOD";
        #region constructors

        public ATTACHMENT_BUFFER_PERIOD() : base(_Entity)
        {

        }
        protected ATTACHMENT_BUFFER_PERIOD(string DataName) : base(DataName)
        {

        }
        protected ATTACHMENT_BUFFER_PERIOD(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected ATTACHMENT_BUFFER_PERIOD(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
        #endregion

        #region kernel

        /// <summary>
        /// Returns a new ATTACHMENT_BUFFER_PERIOD through the protected constructor that matches
        /// the arguments; the overload below keeps the current DataName.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new ATTACHMENT_BUFFER_PERIOD(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new ATTACHMENT_BUFFER_PERIOD(DataName);
        }

        #endregion

        #region static

        public static readonly GEst.Expression.StepString siaAttachmentBufferPeriodID = new GEst.Expression.StepString("AttachmentBufferPeriodID");
        public static readonly GEst.Expression.StepString siaDescr = new GEst.Expression.StepString("Descr");
        public static readonly GEst.Expression.StepString siaAttachYear = new GEst.Expression.StepString("AttachYear");
        #endregion
        public GuidField AttachmentBufferPeriodID { get { return (GuidField)Fields["AttachmentBufferPeriodID"]; } }
        public StringField Descr { get { return (StringField)Fields["Descr"]; } }
        /// <summary>
        /// Year and month are kept apart: the year is an IntField, and the month is a choice code
        /// in AttachMonth.
        /// </summary>
        public IntField AttachYear { get { return (IntField)Fields["AttachYear"]; } }
        public ChoiceField AttachMonth { get { return (ChoiceField)Fields["AttachMonth"]; } }
        public ChoiceField Status { get { return (ChoiceField)Fields["Status"]; } }
        #region foreignkeys

        #endregion
        #region childs
        public static readonly GEst.Expression.StepString sicAttachmentBufferMOs = new GEst.Expression.StepString("AttachmentBufferMOs");
        /// <summary>
        /// The child list is read straight from Fields, so the literal "AttachmentBufferMOs" must
        /// stay the same as cAttachmentBufferMOs and sicAttachmentBufferMOs.
        /// </summary>
        public GEst.Common.Collections.ChildList AttachmentBufferMOs { get { return (GEst.Common.Collections.ChildList)Fields["AttachmentBufferMOs"]; } }
        #endregion
        #region Methods
        /// <summary>
        /// Создание экземпляра объекта
        /// </summary>
        /// <param name="isNew">Режим создания объекта</param>
        public static new ATTACHMENT_BUFFER_PERIOD GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // Without an apartment, the static BaseObject.GetInstance is used; otherwise the
            // apartment's own GetInstance. The result is cast, so an object of another type throws
            // InvalidCastException.
            return (apartment == null) ? (ATTACHMENT_BUFFER_PERIOD)BaseObject.GetInstance(_Entity, isNew) : (ATTACHMENT_BUFFER_PERIOD)apartment.GetInstance(_Entity, isNew);
        }
        public static new ATTACHMENT_BUFFER_PERIOD GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return (apartment == null) ? (ATTACHMENT_BUFFER_PERIOD)BaseObject.GetInstance(_Entity, primaryKey) : (ATTACHMENT_BUFFER_PERIOD)apartment.GetInstance(_Entity, primaryKey);
        }
        public static readonly GEst.Expression.StepString sichAttachMonth = new GEst.Expression.StepString("AttachMonth");
        /// <summary>
        /// Each constant's value is the number in its name, from 1 through 12; for example, storing
        /// _AttachMonth._3 in AttachMonth.Value writes 3.
        /// </summary>
        public static class _AttachMonth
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
        }

        public static readonly GEst.Expression.StepString sichStatus = new GEst.Expression.StepString("Status");
        /// <summary>
        /// The named status codes are 0, 1, 3, 4 and 5; there is no _2 constant.
        /// </summary>
        public static class _Status
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
        }
        #endregion


    }
}
