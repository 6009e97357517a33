/*
 * Describes the entity "IES.ATTACHMENT_DATA_FILE", a FILE subtype. It adds MO and SMO code
 * strings, Type and Destination choice fields, links to an INSURED, an ATTACHMENT_INFO and another
 * ATTACHMENT_DATA_FILE, and a child list named "AttachmentDataFiles". When an instance is created,
 * Initialize first runs the base defaults and then sets directory storage, a fixed folder name and
 * the creation time. Callers get instances through GetInstance, which uses BaseObject or a given
 * Apartment. The KernelGetObject overrides return this concrete type.
 */
using GEst.Common;
using GEst.Common.Fields;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using RaldaVia.Entities;


namespace IXRARIX.Entities
{
    [Serializable()]
    public class ATTACHMENT_DATA_FILE : FILE
    {
        public const string aMoCode = "MoCode";
        public const string aSmoCode = "SmoCode";
        public const string chType = "Type";
        public const string chDestination = "Destination";

        public const string pInsured = "Insured";
        public const string pAttachmentInfo = "AttachmentInfo";
        public const string pAttachmentDataFile = "AttachmentDataFile";

        public const string cAttachmentDataFiles = "AttachmentDataFiles";



        public const string ObjectDescription = "Файл прикрепления";
        public const string _Entity = "IES.ATTACHMENT_DATA_FILE";
        #region constructors

        /// <summary>
        /// The public constructor ties the object to _Entity; the protected string overload lets a
        /// derived entity use this class under its own name.
        /// </summary>
        public ATTACHMENT_DATA_FILE() : base(_Entity)
        {

        }
        protected ATTACHMENT_DATA_FILE(string DataName) : base(DataName)
        {

        }
        protected ATTACHMENT_DATA_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected ATTACHMENT_DATA_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
        #endregion

        #region kernel

        /// <summary>
        /// Both overrides return a new ATTACHMENT_DATA_FILE through the protected constructor that
        /// matches their arguments; the parameterless one passes on the current DataName.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new ATTACHMENT_DATA_FILE(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new ATTACHMENT_DATA_FILE(DataName);
        }

        #endregion
        #region static


        public static readonly GEst.Expression.StepString siaMoCode = new GEst.Expression.StepString("MoCode");
        public static readonly GEst.Expression.StepString siaSmoCode = new GEst.Expression.StepString("SmoCode");

        #endregion
        public StringField MoCode { get { return (StringField)Fields["MoCode"]; } }
        public StringField SmoCode { get { return (StringField)Fields["SmoCode"]; } }
        /// <summary>
        /// Type and Destination hold int codes; the named ones are in _Type (0 and 1) and
        /// _Destination (0, 1 and 2).
        /// </summary>
        public ChoiceField Type { get { return (ChoiceField)Fields["Type"]; } }
        public ChoiceField Destination { get { return (ChoiceField)Fields["Destination"]; } }
        #region foreignkeys

        public static readonly GEst.Expression.StepString sipInsured = new GEst.Expression.StepString("Insured");
        public static readonly GEst.Expression.StepString sipAttachmentInfo = new GEst.Expression.StepString("AttachmentInfo");
        public static readonly GEst.Expression.StepString sipAttachmentDataFile = new GEst.Expression.StepString("AttachmentDataFile");

        public INSURED Insured { get { return (INSURED)Fields["Insured"].Value; } set { Fields["Insured"].Value = value; } }
        public ATTACHMENT_INFO AttachmentInfo { get { return (ATTACHMENT_INFO)Fields["AttachmentInfo"].Value; } set { Fields["AttachmentInfo"].Value = value; } }
        /// <summary>
        /// The AttachmentDataFile link points to another record of this same type; the getter casts
        /// Fields["AttachmentDataFile"].Value, so a null value gives null.
        /// </summary>
        public ATTACHMENT_DATA_FILE AttachmentDataFile { get { return (ATTACHMENT_DATA_FILE)Fields["AttachmentDataFile"].Value; } set { Fields["AttachmentDataFile"].Value = value; } }
        #endregion
        #region childs
        public static readonly GEst.Expression.StepString sicAttachmentDataFiles = new GEst.Expression.StepString("AttachmentDataFiles");
        public GEst.Common.Collections.ChildList AttachmentDataFiles { get { return (GEst.Common.Collections.ChildList)Fields["AttachmentDataFiles"]; } }
        #endregion
        #region Methods
        /// <summary>
        /// Создание экземпляра объекта
        /// </summary>
        /// <param name="isNew">Режим создания объекта</param>
        public static new ATTACHMENT_DATA_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment, the static BaseObject.GetInstance is used; otherwise the
            // apartment's GetInstance. The cast throws InvalidCastException if another type comes
            // back.
            return (apartment == null) ? (ATTACHMENT_DATA_FILE)BaseObject.GetInstance(_Entity, isNew) : (ATTACHMENT_DATA_FILE)apartment.GetInstance(_Entity, isNew);
        }
        public static new ATTACHMENT_DATA_FILE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return (apartment == null) ? (ATTACHMENT_DATA_FILE)BaseObject.GetInstance(_Entity, primaryKey) : (ATTACHMENT_DATA_FILE)apartment.GetInstance(_Entity, primaryKey);
        }
        public static readonly GEst.Expression.StepString sichType = new GEst.Expression.StepString("Type");
        public static class _Type
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }

        public static readonly GEst.Expression.StepString sichDestination = new GEst.Expression.StepString("Destination");
        /// <summary>
        /// Storing ATTACHMENT_DATA_FILE._Destination._2 in Destination.Value writes the int 2; the
        /// constant names only repeat their values.
        /// </summary>
        public static class _Destination
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }

        /// <summary>
        /// base.Initialize runs first, so the three values set here overwrite whatever the base
        /// assigned to those fields. The storage location is the enum
        /// SaveFileLocationTypeEnum.Directory cast to int. Folder takes the literal
        /// "AttacmentDataFiles" exactly as written. CreateDateTime takes DateTime.Now, which is
        /// local time.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            SaveFileLocation.Value = (int)SaveFileLocationTypeEnum.Directory;
            Folder.Value = "AttacmentDataFiles";
            CreateDateTime.Value = DateTime.Now;
        }
        #endregion
    }
}
