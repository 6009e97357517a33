/*
 * Defines the response to a request for insurance-affiliation data as a FRZL_RESPONSE_PARSE. It
 * adds a single child list of status data, reached by casting the field named FrzlStatusDatas to
 * ChildList. Its own entity name flows through the constructors, KernelGetObject and GetInstance,
 * so objects are created and looked up as IES.FRZL_RESPONSE_PARSE_STATUSDATA and not as the parent
 * entity.
 */
using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Ответ на запрос сведений страховой принадлежности
    /// </summary>
    [Serializable]
    public partial class FRZL_RESPONSE_PARSE_STATUSDATA : FRZL_RESPONSE_PARSE
    {
        #region Field
        /// <summary> Реестр данных о статусе </summary>
        public const string cFrzlStatusDatas = "FrzlStatusDatas";
        
        /// <summary>
        /// Hides the parent's description and entity name, so unqualified uses inside this class
        /// get the status-data values.
        /// </summary>
        public new const string ObjectDescription = "Ответ на запрос сведений страховой принадлежности";
        public new const string _Entity = "IES.FRZL_RESPONSE_PARSE_STATUSDATA";
        #endregion

        #region Constructors
        /// <summary>
        /// Passes IES.FRZL_RESPONSE_PARSE_STATUSDATA to the parent's protected string constructor.
        /// </summary>
        public FRZL_RESPONSE_PARSE_STATUSDATA() : base(_Entity)
        {
        }

        protected FRZL_RESPONSE_PARSE_STATUSDATA(string DataName) : base(DataName)
        {
        }

        protected FRZL_RESPONSE_PARSE_STATUSDATA(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected FRZL_RESPONSE_PARSE_STATUSDATA(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Overridden so the inherited hook produces this type for the given description, apartment
        /// and key.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new FRZL_RESPONSE_PARSE_STATUSDATA(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new FRZL_RESPONSE_PARSE_STATUSDATA(DataName);
        }
        #endregion Constructors

        #region Properties
        /// <summary> Реестр данных о статусе </summary>
        public GEst.Common.Collections.ChildList FrzlStatusDatas => (GEst.Common.Collections.ChildList)Fields[cFrzlStatusDatas];

        #endregion

        #region StepInfo
        public new static readonly GEst.Expression.StepString sicFrzlStatusDatas = new GEst.Expression.StepString(cFrzlStatusDatas);
        #endregion StepInfo

        #region Enums

        #endregion Enums

        #region ListRefInitialize

        #endregion ListRefInitialize

        #region CreateInstance
        /// <summary>
        /// Hides the parent's static GetInstance. Calling it through this class asks the apartment,
        /// or the global BaseObject.GetInstance when none is given, for the status-data entity and
        /// casts the result to this type.
        /// </summary>
        public static new FRZL_RESPONSE_PARSE_STATUSDATA GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_PARSE_STATUSDATA)GEst.Common.BaseObject.GetInstance(_Entity, isNew)
                : (FRZL_RESPONSE_PARSE_STATUSDATA)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Looks the object up by primary key with the same source choice; a returned object of
        /// another type fails the cast.
        /// </summary>
        public static new FRZL_RESPONSE_PARSE_STATUSDATA GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_PARSE_STATUSDATA)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey)
                : (FRZL_RESPONSE_PARSE_STATUSDATA)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion CreateInstance
    }
}
