/*
 * Defines the base record for one item of a ФРЗЛ response: an identifier, the data source, its
 * type and an explanatory note. Each property finds its field in the inherited Fields collection
 * by the matching string constant and casts it to the typed field, and each StepString is built
 * from that same constant. Derived items such as FRZL_POLICY_ITEM add their own fields and pass
 * their own entity name up through the protected string constructor. GetInstance fetches an object
 * by entity name, either globally or from a given apartment.
 */
using System;
namespace IXRARIX.Entities
{
    [Serializable]
    public partial class FRZL_RESPONSE_ITEM : IESDataObject
    {
        #region Field

        /// <summary> Идентификатор </summary>
        public const string aFrzlResponseItemID = "FrzlResponseItemID";
        /// <summary> Источник данных </summary>
        public const string aDSource = "DSource";
        /// <summary> Тип источника данных </summary>
        public const string aDSourceType = "DSourceType";
        /// <summary> Пояснение для сообщения </summary>
        public const string aDescr = "Descr";

        public const string ObjectDescription = "ФРЗЛ базовый элемент ответа";
        public const string _Entity = "IES.FRZL_RESPONSE_ITEM";
        #endregion

        #region Constructors
        public FRZL_RESPONSE_ITEM() : base(_Entity)
        {
        }

        /// <summary>
        /// This is how a derived type registers under its own entity name: FRZL_POLICY_ITEM()
        /// passes IES.FRZL_POLICY_ITEM straight here instead of going through the public
        /// constructor.
        /// </summary>
        protected FRZL_RESPONSE_ITEM(string DataName) : base(DataName)
        {
        }

        protected FRZL_RESPONSE_ITEM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected FRZL_RESPONSE_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Returns a new object of this exact type for the given description, apartment and key, so
        /// the hook yields a FRZL_RESPONSE_ITEM and not a plain base object; each derived type
        /// repeats the override to return its own type.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new FRZL_RESPONSE_ITEM(od, apartment, pkValue);
        }

        /// <summary>
        /// Builds the new object from the current DataName, so it carries the same entity name as
        /// this one.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new FRZL_RESPONSE_ITEM(DataName);
        }
        #endregion Constructors

        #region Properties
        /// <summary> Идентификатор </summary>
        public GEst.Common.Fields.GuidField FrzlResponseItemID => (GEst.Common.Fields.GuidField)Fields[aFrzlResponseItemID];

        /// <summary> Источник данных </summary>
        public GEst.Common.Fields.StringField DSource => (GEst.Common.Fields.StringField)Fields[aDSource];

        /// <summary> Тип источника данных </summary>
        public GEst.Common.Fields.StringField DSourceType => (GEst.Common.Fields.StringField)Fields[aDSourceType];

        /// <summary> Пояснение для сообщения </summary>
        public GEst.Common.Fields.StringField Descr => (GEst.Common.Fields.StringField)Fields[aDescr];

        #endregion

        #region StepInfo
        public static readonly GEst.Expression.StepString siaFrzlResponseItemID = new GEst.Expression.StepString(aFrzlResponseItemID);
        public static readonly GEst.Expression.StepString siaDSource = new GEst.Expression.StepString(aDSource);
        public static readonly GEst.Expression.StepString siaDSourceType = new GEst.Expression.StepString(aDSourceType);
        public static readonly GEst.Expression.StepString siaDescr = new GEst.Expression.StepString(aDescr);
        #endregion StepInfo

        #region Enums

        #endregion Enums

        #region ListRefInitialize

        #endregion ListRefInitialize

        #region CreateInstance
        /// <summary>
        /// With no apartment, the static BaseObject.GetInstance is asked for the entity by name;
        /// otherwise the given apartment is asked. The result is cast, so an object of another type
        /// throws InvalidCastException.
        /// </summary>
        public static FRZL_RESPONSE_ITEM GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_ITEM)GEst.Common.BaseObject.GetInstance(_Entity, isNew)
                : (FRZL_RESPONSE_ITEM)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Uses the same choice of source, but looks the object up by primary key instead of taking
        /// an isNew flag.
        /// </summary>
        public static FRZL_RESPONSE_ITEM GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_ITEM)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey)
                : (FRZL_RESPONSE_ITEM)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion CreateInstance
    }
}
