/*
 * Defines the response to a request for a person's data history as a specialised
 * FRZL_RESPONSE_PARSE. It keeps the inherited identifier, dates, message and error list, and adds
 * five child lists: person data, policies, ДУДЛ, attachments and СНИЛС. Each list is obtained by
 * casting the field named by its constant to ChildList. FRZL_POLICY_ITEM points back to this type
 * through its FrzlResponseParseDatahistory reference. The constructors and GetInstance pass this
 * type's own entity name, so the framework builds and looks up IES.FRZL_RESPONSE_PARSE_DATAHISTORY
 * rather than the parent entity.
 */
using System;
namespace IXRARIX.Entities
{
    /// <summary>
    /// Ответ на запрос истории данных персоны
    /// </summary>
    [Serializable]
    public partial class FRZL_RESPONSE_PARSE_DATAHISTORY : FRZL_RESPONSE_PARSE
    {
        #region Field
        /// <summary> Реестр описания данных персон </summary>
        public const string cFrzlPersonDatas = "FrzlPersonDatas";
        /// <summary> Информация о полисе </summary>
        public const string cFrzlPolicyItems = "FrzlPolicyItems";
        /// <summary> Информация о ДУДЛ </summary>
        public const string cFrzlDudlItems = "FrzlDudlItems";
        /// <summary> Информация о прикреплении </summary>
        public const string cFrzlAttachItems = "FrzlAttachItems";
        /// <summary> Информация о СНИЛС </summary>
        public const string cFrzlSnilsItems = "FrzlSnilsItems";

        /// <summary>
        /// The new modifier hides the parent's constants of the same name. Code inside this class,
        /// including the constructor and GetInstance, therefore uses this entity name, while
        /// FRZL_RESPONSE_PARSE._Entity still gives the parent's.
        /// </summary>
        public new const string ObjectDescription = "Ответ на запрос истории данных персоны";
        public new const string _Entity = "IES.FRZL_RESPONSE_PARSE_DATAHISTORY";
        #endregion

        #region Constructors
        /// <summary>
        /// Here _Entity resolves to this class's hiding constant and is handed to the parent's
        /// protected string constructor, which forwards it further up to the base.
        /// </summary>
        public FRZL_RESPONSE_PARSE_DATAHISTORY() : base(_Entity)
        {
        }

        protected FRZL_RESPONSE_PARSE_DATAHISTORY(string DataName) : base(DataName)
        {
        }

        protected FRZL_RESPONSE_PARSE_DATAHISTORY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected FRZL_RESPONSE_PARSE_DATAHISTORY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Returns the history type itself, so the inherited hook does not fall back to building a
        /// plain FRZL_RESPONSE_PARSE.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new FRZL_RESPONSE_PARSE_DATAHISTORY(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            // Copies the current DataName, so the new object keeps the history entity name.
            return new FRZL_RESPONSE_PARSE_DATAHISTORY(DataName);
        }
        #endregion Constructors

        #region Properties
        /// <summary> Реестр описания данных персон </summary>
        public GEst.Common.Collections.ChildList FrzlPersonDatas => (GEst.Common.Collections.ChildList)Fields[cFrzlPersonDatas];

        /// <summary> Информация о полисе </summary>
        public GEst.Common.Collections.ChildList FrzlPolicyItems => (GEst.Common.Collections.ChildList)Fields[cFrzlPolicyItems];

        /// <summary> Информация о ДУДЛ </summary>
        public GEst.Common.Collections.ChildList FrzlDudlItems => (GEst.Common.Collections.ChildList)Fields[cFrzlDudlItems];

        /// <summary> Информация о прикреплении </summary>
        public GEst.Common.Collections.ChildList FrzlAttachItems => (GEst.Common.Collections.ChildList)Fields[cFrzlAttachItems];

        /// <summary> Информация о СНИЛС </summary>
        public GEst.Common.Collections.ChildList FrzlSnilsItems => (GEst.Common.Collections.ChildList)Fields[cFrzlSnilsItems];

        #endregion

        #region StepInfo
        /// <summary>
        /// These StepStrings are built from the list name constants above; the parent's
        /// StepStrings, such as sicFrzlErrorItems, remain inherited alongside them.
        /// </summary>
        public new static readonly GEst.Expression.StepString sicFrzlPersonDatas = new GEst.Expression.StepString(cFrzlPersonDatas);
        public new static readonly GEst.Expression.StepString sicFrzlPolicyItems = new GEst.Expression.StepString(cFrzlPolicyItems);
        public new static readonly GEst.Expression.StepString sicFrzlDudlItems = new GEst.Expression.StepString(cFrzlDudlItems);
        public new static readonly GEst.Expression.StepString sicFrzlAttachItems = new GEst.Expression.StepString(cFrzlAttachItems);
        public new static readonly GEst.Expression.StepString sicFrzlSnilsItems = new GEst.Expression.StepString(cFrzlSnilsItems);
        #endregion StepInfo

        #region Enums

        #endregion Enums

        #region ListRefInitialize

        #endregion ListRefInitialize

        #region CreateInstance
        /// <summary>
        /// Hides the parent's static GetInstance. Because static calls bind to the class named in
        /// the call, a call through this class asks for IES.FRZL_RESPONSE_PARSE_DATAHISTORY, while
        /// FRZL_RESPONSE_PARSE.GetInstance still asks for the parent entity.
        /// </summary>
        public static new FRZL_RESPONSE_PARSE_DATAHISTORY GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_PARSE_DATAHISTORY)GEst.Common.BaseObject.GetInstance(_Entity, isNew)
                : (FRZL_RESPONSE_PARSE_DATAHISTORY)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// This primary-key variant uses the same apartment-or-global choice; the cast throws if
        /// the object returned is not of this type.
        /// </summary>
        public static new FRZL_RESPONSE_PARSE_DATAHISTORY GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_PARSE_DATAHISTORY)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey)
                : (FRZL_RESPONSE_PARSE_DATAHISTORY)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion CreateInstance
    }
}
