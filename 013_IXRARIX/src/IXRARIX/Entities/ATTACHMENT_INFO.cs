/*
 * Maps the entity "IES.ATTACHMENT_INFO": area, code, attach and request dates, a request number,
 * several string identifiers, three choice fields, and links to an INSURED, two F003_MO records
 * (Mo and DetachMo) and a T002_DOCTOR. Scalar properties return field objects from Fields, and the
 * foreign-key properties read and write Fields[...].Value with a cast. Initialize gives new
 * instances a creation time and default attach, cause and MO-type codes, taken from enums in
 * IXRARIX.Entities.TFOMS. ATTACHMENT_DATA_FILE and ATTACHMENT_INFO_FILE both refer to this type
 * through their "AttachmentInfo" fields.
 */
using GEst.Common;
using GEst.Common.Fields;
using IXRARIX.Entities.TFOMS;
using System;


namespace IXRARIX.Entities
{
    [Serializable()]
    public class ATTACHMENT_INFO : IESDataObject
    {
        /// <summary>
        /// These constants give field names for code elsewhere; the a prefix marks plain
        /// attributes, ch marks choice fields and p marks foreign keys. The properties below repeat
        /// the names as literals, so a rename has to change the constant, the StepString and the
        /// literal together.
        /// </summary>
        public const string aAttachmentInfoID = "AttachmentInfoID";
        public const string aArea = "Area";
        public const string aCode = "Code";
        public const string aAttachDate = "AttachDate";
        public const string aRequestDate = "RequestDate";
        public const string aRequestNumber = "RequestNumber";
        public const string aDateCreate = "DateCreate";
        public const string aMisAttachmentID = "MisAttachmentID";
        public const string aAreaID = "AreaID";
        public const string aDoctorSnils = "DoctorSnils";
        public const string aWeltelinID = "WeltelinID";
        public const string aSPMoCode = "SPMoCode";
        public const string aENP = "ENP";

        /// <summary>
        /// "AttacmentType" is used with this spelling by the constant, the StepString, the property
        /// and the nested class. Changing it in only one place would make Fields look up a
        /// different name.
        /// </summary>
        public const string chAttacmentType = "AttacmentType";
        public const string chMoType = "MoType";
        public const string chCause = "Cause";

        public const string pInsured = "Insured";
        public const string pMo = "Mo";
        public const string pDetachMo = "DetachMo";
        public const string pT002Doctor = "T002Doctor";



        public const string ObjectDescription = "Информация о прикреплении";
        public const string _Entity = "IES.ATTACHMENT_INFO";
        #region constructors

        public ATTACHMENT_INFO() : base(_Entity)
        {

        }
        protected ATTACHMENT_INFO(string DataName) : base(DataName)
        {

        }
        protected ATTACHMENT_INFO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected ATTACHMENT_INFO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
        #endregion

        #region kernel

        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new ATTACHMENT_INFO(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new ATTACHMENT_INFO(DataName);
        }

        #endregion

        #region static

        public static readonly GEst.Expression.StepString siaAttachmentInfoID = new GEst.Expression.StepString("AttachmentInfoID");
        public static readonly GEst.Expression.StepString siaArea = new GEst.Expression.StepString("Area");
        public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString("Code");
        public static readonly GEst.Expression.StepString siaAttachDate = new GEst.Expression.StepString("AttachDate");
        public static readonly GEst.Expression.StepString siaRequestDate = new GEst.Expression.StepString("RequestDate");
        public static readonly GEst.Expression.StepString siaRequestNumber = new GEst.Expression.StepString("RequestNumber");
        public static readonly GEst.Expression.StepString siaDateCreate = new GEst.Expression.StepString("DateCreate");
        public static readonly GEst.Expression.StepString siaMisAttachmentID = new GEst.Expression.StepString("MisAttachmentID");
        public static readonly GEst.Expression.StepString siaAreaID = new GEst.Expression.StepString("AreaID");
        public static readonly GEst.Expression.StepString siaDoctorSnils = new GEst.Expression.StepString("DoctorSnils");
        public static readonly GEst.Expression.StepString siaWeltelinID = new GEst.Expression.StepString("WeltelinID");
        public static readonly GEst.Expression.StepString siaSPMoCode = new GEst.Expression.StepString("SPMoCode");
        public static readonly GEst.Expression.StepString siaENP = new GEst.Expression.StepString("ENP");

        #endregion
        public GuidField AttachmentInfoID { get { return (GuidField)Fields["AttachmentInfoID"]; } }
        /// <summary>
        /// Area is an IntField and AreaID is a StringField; they are separate fields, and neither
        /// is derived from the other here.
        /// </summary>
        public IntField Area { get { return (IntField)Fields["Area"]; } }
        public StringField Code { get { return (StringField)Fields["Code"]; } }
        /// <summary>
        /// AttachDate, RequestDate and DateCreate are DateTimeFields; of these, only DateCreate
        /// gets a default, in Initialize.
        /// </summary>
        public DateTimeField AttachDate { get { return (DateTimeField)Fields["AttachDate"]; } }
        public DateTimeField RequestDate { get { return (DateTimeField)Fields["RequestDate"]; } }
        public StringField RequestNumber { get { return (StringField)Fields["RequestNumber"]; } }
        public DateTimeField DateCreate { get { return (DateTimeField)Fields["DateCreate"]; } }
        public StringField MisAttachmentID { get { return (StringField)Fields["MisAttachmentID"]; } }
        public StringField AreaID { get { return (StringField)Fields["AreaID"]; } }
        public StringField DoctorSnils { get { return (StringField)Fields["DoctorSnils"]; } }
        public StringField WeltelinID { get { return (StringField)Fields["WeltelinID"]; } }
        public StringField SPMoCode { get { return (StringField)Fields["SPMoCode"]; } }
        public StringField ENP { get { return (StringField)Fields["ENP"]; } }
        public ChoiceField AttacmentType { get { return (ChoiceField)Fields["AttacmentType"]; } }
        public ChoiceField MoType { get { return (ChoiceField)Fields["MoType"]; } }
        public ChoiceField Cause { get { return (ChoiceField)Fields["Cause"]; } }
        #region foreignkeys

        public static readonly GEst.Expression.StepString sipInsured = new GEst.Expression.StepString("Insured");
        public static readonly GEst.Expression.StepString sipMo = new GEst.Expression.StepString("Mo");
        public static readonly GEst.Expression.StepString sipDetachMo = new GEst.Expression.StepString("DetachMo");
        public static readonly GEst.Expression.StepString sipT002Doctor = new GEst.Expression.StepString("T002Doctor");

        /// <summary>
        /// Mo and DetachMo both hold F003_MO references but live in separate fields; each setter
        /// writes only its own field. A getter returns null when the stored value is null and
        /// throws InvalidCastException on a value of another type.
        /// </summary>
        public INSURED Insured { get { return (INSURED)Fields["Insured"].Value; } set { Fields["Insured"].Value = value; } }
        public F003_MO Mo { get { return (F003_MO)Fields["Mo"].Value; } set { Fields["Mo"].Value = value; } }
        public F003_MO DetachMo { get { return (F003_MO)Fields["DetachMo"].Value; } set { Fields["DetachMo"].Value = value; } }
        public T002_DOCTOR T002Doctor { get { return (T002_DOCTOR)Fields["T002Doctor"].Value; } set { Fields["T002Doctor"].Value = value; } }
        #endregion
        #region childs

        #endregion
        #region Methods
        /// <summary>
        /// Создание экземпляра объекта
        /// </summary>
        /// <param name="isNew">Режим создания объекта</param>
        public static new ATTACHMENT_INFO GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // Without an apartment, the static BaseObject.GetInstance is used; otherwise the
            // apartment's GetInstance. The cast throws InvalidCastException if another type comes
            // back. The overload below looks the object up by primary key in the same way.
            return (apartment == null) ? (ATTACHMENT_INFO)BaseObject.GetInstance(_Entity, isNew) : (ATTACHMENT_INFO)apartment.GetInstance(_Entity, isNew);
        }
        public static new ATTACHMENT_INFO GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return (apartment == null) ? (ATTACHMENT_INFO)BaseObject.GetInstance(_Entity, primaryKey) : (ATTACHMENT_INFO)apartment.GetInstance(_Entity, primaryKey);
        }
        public static readonly GEst.Expression.StepString sichAttacmentType = new GEst.Expression.StepString("AttacmentType");
        /// <summary>
        /// _AttacmentType names codes 0 and 1 for the AttacmentType choice field.
        /// </summary>
        public static class _AttacmentType
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }

        public static readonly GEst.Expression.StepString sichMoType = new GEst.Expression.StepString("MoType");
        /// <summary>
        /// _MoType names codes 0, 1, 2, 4 and 5; there is no constant for 3.
        /// </summary>
        public static class _MoType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _4 = 4;
            public const int _5 = 5;
        }

        public static readonly GEst.Expression.StepString sichCause = new GEst.Expression.StepString("Cause");
        /// <summary>
        /// _Cause covers codes 0 through 8; for example, Cause.Value = ATTACHMENT_INFO._Cause._4
        /// stores 4.
        /// </summary>
        public static class _Cause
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
        }

        /// <summary>
        /// base.Initialize runs first, and the four defaults below are then written over it.
        /// DateCreate takes DateTime.Now, which is local time. The three choice fields get their
        /// codes by casting AttachType.Attach, AttachCauseType.Wish and MoTypeType.Base to int.
        /// Renumbering those enums would therefore change what new records store, and the nested
        /// constant classes in this type play no part in choosing these defaults.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            DateCreate.Value = DateTime.Now;
            AttacmentType.Value = (int)AttachType.Attach;
            Cause.Value = (int)AttachCauseType.Wish;
            MoType.Value = (int)MoTypeType.Base;
        }
        #endregion


    }
}
