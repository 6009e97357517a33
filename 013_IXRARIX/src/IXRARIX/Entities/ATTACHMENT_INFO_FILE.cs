/*
 * Maps the entity "IES.ATTACHMENT_INFO_FILE", a FILE subtype. It carries an error text, a person's
 * last name, first name, patronymic and birthday, an XML content string, SNILS_VR and NPOLIS
 * strings, and an AttachmentType choice. It links to one ATTACHMENT_INFO, one F002_SMO and one
 * F003_MO, and has no child lists. It does not override Initialize, so new instances get only the
 * defaults the base type sets. Callers obtain instances through GetInstance, which uses BaseObject
 * or a given Apartment.
 */
using GEst.Common;
using GEst.Common.Fields;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using RaldaVia.Entities;


namespace IXRARIX.Entities
{
    /// <summary>
    /// Serializable is paired with the protected (SerializationInfo, StreamingContext) constructor,
    /// which the runtime formatter uses to restore instances.
    /// </summary>
    [Serializable()]
    public class ATTACHMENT_INFO_FILE : FILE
    {
        public const string aErrorText = "ErrorText";
        public const string aLastName = "LastName";
        public const string aFirstName = "FirstName";
        public const string aPatronymic = "Patronymic";
        public const string aBirthday = "Birthday";
        public const string aXmlContent = "XmlContent";
        public const string aSNILS_VR = "SNILS_VR";
        public const string aNPOLIS = "NPOLIS";

        /// <summary>
        /// The field name here is "AttachmentType", while ATTACHMENT_INFO uses "AttacmentType"; the
        /// two strings differ, so one cannot stand in for the other in a Fields lookup.
        /// </summary>
        public const string chAttachmentType = "AttachmentType";

        public const string pAttachmentInfo = "AttachmentInfo";
        public const string pF002Smo = "F002Smo";
        public const string pF003Mo = "F003Mo";



        public const string ObjectDescription = "Файл прикрепления";
        public const string _Entity = "IES.ATTACHMENT_INFO_FILE";
        #region constructors

        /// <summary>
        /// The public constructor binds the object to _Entity; the protected string overload lets a
        /// derived entity supply its own name.
        /// </summary>
        public ATTACHMENT_INFO_FILE() : base(_Entity)
        {

        }
        protected ATTACHMENT_INFO_FILE(string DataName) : base(DataName)
        {

        }
        protected ATTACHMENT_INFO_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected ATTACHMENT_INFO_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
        #endregion

        #region kernel

        /// <summary>
        /// Both overrides return a new ATTACHMENT_INFO_FILE through the protected constructor that
        /// matches their arguments; the parameterless one passes on the current DataName.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new ATTACHMENT_INFO_FILE(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new ATTACHMENT_INFO_FILE(DataName);
        }

        #endregion

        #region static

        public static readonly GEst.Expression.StepString siaErrorText = new GEst.Expression.StepString("ErrorText");
        public static readonly GEst.Expression.StepString siaLastName = new GEst.Expression.StepString("LastName");
        public static readonly GEst.Expression.StepString siaFirstName = new GEst.Expression.StepString("FirstName");
        public static readonly GEst.Expression.StepString siaPatronymic = new GEst.Expression.StepString("Patronymic");
        public static readonly GEst.Expression.StepString siaBirthday = new GEst.Expression.StepString("Birthday");
        public static readonly GEst.Expression.StepString siaXmlContent = new GEst.Expression.StepString("XmlContent");
        public static readonly GEst.Expression.StepString siaSNILS_VR = new GEst.Expression.StepString("SNILS_VR");
        public static readonly GEst.Expression.StepString siaNPOLIS = new GEst.Expression.StepString("NPOLIS");

        #endregion
        public StringField ErrorText { get { return (StringField)Fields["ErrorText"]; } }
        public StringField LastName { get { return (StringField)Fields["LastName"]; } }
        public StringField FirstName { get { return (StringField)Fields["FirstName"]; } }
        public StringField Patronymic { get { return (StringField)Fields["Patronymic"]; } }
        public DateTimeField Birthday { get { return (DateTimeField)Fields["Birthday"]; } }
        /// <summary>
        /// XmlContent is a StringField, so the XML is held as text; nothing in this type parses or
        /// checks it.
        /// </summary>
        public StringField XmlContent { get { return (StringField)Fields["XmlContent"]; } }
        public StringField SNILS_VR { get { return (StringField)Fields["SNILS_VR"]; } }
        public StringField NPOLIS { get { return (StringField)Fields["NPOLIS"]; } }
        public ChoiceField AttachmentType { get { return (ChoiceField)Fields["AttachmentType"]; } }
        #region foreignkeys

        public static readonly GEst.Expression.StepString sipAttachmentInfo = new GEst.Expression.StepString("AttachmentInfo");
        public static readonly GEst.Expression.StepString sipF002Smo = new GEst.Expression.StepString("F002Smo");
        public static readonly GEst.Expression.StepString sipF003Mo = new GEst.Expression.StepString("F003Mo");

        /// <summary>
        /// Each foreign key casts Fields[...].Value to its target type; a null value gives null,
        /// and a value of another type throws InvalidCastException. The setter stores the object
        /// without any check.
        /// </summary>
        public ATTACHMENT_INFO AttachmentInfo { get { return (ATTACHMENT_INFO)Fields["AttachmentInfo"].Value; } set { Fields["AttachmentInfo"].Value = value; } }
        public F002_SMO F002Smo { get { return (F002_SMO)Fields["F002Smo"].Value; } set { Fields["F002Smo"].Value = value; } }
        public F003_MO F003Mo { get { return (F003_MO)Fields["F003Mo"].Value; } set { Fields["F003Mo"].Value = value; } }
        #endregion
        #region childs

        #endregion
        #region Methods
        /// <summary>
        /// Создание экземпляра объекта
        /// </summary>
        /// <param name="isNew">Режим создания объекта</param>
        public static new ATTACHMENT_INFO_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment, the static BaseObject.GetInstance creates or loads the object;
            // otherwise the given apartment does. The result is cast, so an object of another type
            // throws InvalidCastException. The overload below does the same by primary key.
            return (apartment == null) ? (ATTACHMENT_INFO_FILE)BaseObject.GetInstance(_Entity, isNew) : (ATTACHMENT_INFO_FILE)apartment.GetInstance(_Entity, isNew);
        }
        public static new ATTACHMENT_INFO_FILE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return (apartment == null) ? (ATTACHMENT_INFO_FILE)BaseObject.GetInstance(_Entity, primaryKey) : (ATTACHMENT_INFO_FILE)apartment.GetInstance(_Entity, primaryKey);
        }
        public static readonly GEst.Expression.StepString sichAttachmentType = new GEst.Expression.StepString("AttachmentType");
        /// <summary>
        /// _AttachmentType names codes 0 and 1 for the AttachmentType choice field; storing
        /// _AttachmentType._1 writes the int 1.
        /// </summary>
        public static class _AttachmentType
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        #endregion
    }
}
