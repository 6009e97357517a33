/*
 * Defines the stored result of one ФРЗЛ response: its identifier, arrival date and date-time, a
 * reference to the FRZL_MESSAGE it came from, and a child list of error items. Typed fields are
 * fetched from Fields by the name constants. The message reference is read and written through the
 * field's Value, while the error list is the field object itself cast to ChildList. Initialize
 * stamps CreateDate after base initialization, and the DATAHISTORY, STATUSDATA and ZP types extend
 * this one with their own contents and entity names.
 */
using System;
namespace IXRARIX.Entities
{
    [Serializable]
    public partial class FRZL_RESPONSE_PARSE : IESDataObject
    {
        #region Field

        /// <summary> Идентификатор ответных данных из ФРЗЛ </summary>
        public const string aFrzlResponseParseID = "FrzlResponseParseID";
        /// <summary> Дата поступления данных из ФРЗЛ </summary>
        public const string aCreateDate = "CreateDate";
        /// <summary> Дата и время поступления данных из ФРЗЛ </summary>
        public const string aCreateDateTime = "CreateDateTime";
        /// <summary> Ответные данные из ФРЗЛ </summary>
        public const string pFrzlMessage = "FrzlMessage";
        /// <summary> Реестр сообщений об ошибках ФРЗЛ </summary>
        public const string cFrzlErrorItems = "FrzlErrorItems";

        public const string ObjectDescription = "Ответные данные из ФРЗЛ";
        public const string _Entity = "IES.FRZL_RESPONSE_PARSE";
        #endregion

        #region Constructors
        public FRZL_RESPONSE_PARSE() : base(_Entity)
        {
        }

        protected FRZL_RESPONSE_PARSE(string DataName) : base(DataName)
        {
        }

        protected FRZL_RESPONSE_PARSE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected FRZL_RESPONSE_PARSE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Returns a fresh FRZL_RESPONSE_PARSE for the given description, apartment and key; each
        /// derived response type overrides it again so the hook builds that type instead.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new FRZL_RESPONSE_PARSE(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new FRZL_RESPONSE_PARSE(DataName);
        }
        #endregion Constructors

        #region Properties
        /// <summary> Идентификатор ответных данных из ФРЗЛ </summary>
        public GEst.Common.Fields.GuidField FrzlResponseParseID => (GEst.Common.Fields.GuidField)Fields[aFrzlResponseParseID];

        /// <summary> Дата поступления данных из ФРЗЛ </summary>
        public GEst.Common.Fields.DateTimeField CreateDate => (GEst.Common.Fields.DateTimeField)Fields[aCreateDate];

        /// <summary> Дата и время поступления данных из ФРЗЛ </summary>
        public GEst.Common.Fields.DateTimeField CreateDateTime => (GEst.Common.Fields.DateTimeField)Fields[aCreateDateTime];

        /// <summary> Ответные данные из ФРЗЛ </summary>
        public FRZL_MESSAGE FrzlMessage
        {
            // Reads the referenced object from the field's Value. An empty reference gives null,
            // and a value of another type throws InvalidCastException.
            get => (FRZL_MESSAGE)Fields[pFrzlMessage].Value;
            // Stores the object into the same field that the getter reads.
            set => Fields[pFrzlMessage].Value = value;
        }
        /// <summary> Реестр сообщений об ошибках ФРЗЛ </summary>
        public GEst.Common.Collections.ChildList FrzlErrorItems => (GEst.Common.Collections.ChildList)Fields[cFrzlErrorItems];

        #endregion

        #region StepInfo
        public static readonly GEst.Expression.StepString siaFrzlResponseParseID = new GEst.Expression.StepString(aFrzlResponseParseID);
        public static readonly GEst.Expression.StepString siaCreateDate = new GEst.Expression.StepString(aCreateDate);
        public static readonly GEst.Expression.StepString siaCreateDateTime = new GEst.Expression.StepString(aCreateDateTime);
        public static readonly GEst.Expression.StepString sipFrzlMessage = new GEst.Expression.StepString(pFrzlMessage);
        public static readonly GEst.Expression.StepString sicFrzlErrorItems = new GEst.Expression.StepString(cFrzlErrorItems);
        #endregion StepInfo

        #region Enums

        #endregion Enums

        #region ListRefInitialize

        #endregion ListRefInitialize

        #region CreateInstance
        /// <summary>
        /// Always resolves IES.FRZL_RESPONSE_PARSE and never a derived name, which is why each
        /// derived type hides this method with its own GetInstance.
        /// </summary>
        public static FRZL_RESPONSE_PARSE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_PARSE)GEst.Common.BaseObject.GetInstance(_Entity, isNew)
                : (FRZL_RESPONSE_PARSE)apartment.GetInstance(_Entity, isNew);
        }

        public static FRZL_RESPONSE_PARSE GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_PARSE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey)
                : (FRZL_RESPONSE_PARSE)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion CreateInstance

        protected override void Initialize()
        {
            // Base initialization runs first, so the assignment below comes after it and is the
            // value left on return, even if the base also sets that field.
            base.Initialize();
            // Only the date field is stamped here; CreateDateTime is not set by this method.
            CreateDate.Value = LocalConfiguration.GetDateTime();
        }
    }
}
