/*
 * Defines the ФРЗЛ response data tied to one invoice-register record as a FRZL_RESPONSE_PARSE. It
 * adds a single reference, SchetZap, to a SCHET_ZAP object, which is read and written through that
 * field's Value. Its own entity name is passed through the constructors and GetInstance, so
 * objects are created and looked up as IES.FRZL_RESPONSE_PARSE_ZP.
 */
using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Ответные данные из ФРЗЛ от записи счёт-реестра
    /// </summary>
    [Serializable]
    public partial class FRZL_RESPONSE_PARSE_ZP : FRZL_RESPONSE_PARSE
    {
        #region Field
        /// <summary> Ссылка на запись счёта </summary>
        public const string pSchetZap = "SchetZap";
        
        /// <summary>
        /// Hides the parent's constants, so unqualified uses of _Entity inside this class resolve
        /// to IES.FRZL_RESPONSE_PARSE_ZP.
        /// </summary>
        public new const string ObjectDescription = "Ответные данные из ФРЗЛ от записи счёт-реестра";
        public new const string _Entity = "IES.FRZL_RESPONSE_PARSE_ZP";
        #endregion

        #region Constructors
        /// <summary>
        /// Passes this type's entity name to the parent's protected string constructor.
        /// </summary>
        public FRZL_RESPONSE_PARSE_ZP() : base(_Entity)
        {
        }

        protected FRZL_RESPONSE_PARSE_ZP(string DataName) : base(DataName)
        {
        }

        protected FRZL_RESPONSE_PARSE_ZP(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected FRZL_RESPONSE_PARSE_ZP(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Overridden so the inherited hook builds this type rather than the parent.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new FRZL_RESPONSE_PARSE_ZP(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new FRZL_RESPONSE_PARSE_ZP(DataName);
        }
        #endregion Constructors

        #region Properties
        /// <summary> Ссылка на запись счёта </summary>
        public SCHET_ZAP SchetZap
        {
            // An empty reference gives null; a stored value that is not a SCHET_ZAP throws
            // InvalidCastException.
            get => (SCHET_ZAP)Fields[pSchetZap].Value;
            set => Fields[pSchetZap].Value = value;
        }

        #endregion

        #region StepInfo
        public new static readonly GEst.Expression.StepString sipSchetZap = new GEst.Expression.StepString(pSchetZap);
        #endregion StepInfo

        #region Enums

        #endregion Enums

        #region ListRefInitialize

        #endregion ListRefInitialize

        #region CreateInstance
        /// <summary>
        /// Hides the parent's static GetInstance so that calls through this class request the ZP
        /// entity, from the given apartment or globally when none is given.
        /// </summary>
        public static new FRZL_RESPONSE_PARSE_ZP GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_PARSE_ZP)GEst.Common.BaseObject.GetInstance(_Entity, isNew)
                : (FRZL_RESPONSE_PARSE_ZP)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Finds the object by primary key from the same source; the cast throws if the result is
        /// of another type.
        /// </summary>
        public static new FRZL_RESPONSE_PARSE_ZP GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_RESPONSE_PARSE_ZP)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey)
                : (FRZL_RESPONSE_PARSE_ZP)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion CreateInstance
    }
}
