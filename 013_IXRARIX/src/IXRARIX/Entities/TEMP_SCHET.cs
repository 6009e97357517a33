/*
 * Subclass of OMS_SCHET that adds no fields and changes only the entity name used by its
 * constructors, copy hooks and GetInstance overloads. Each of these picks up the hiding _Entity
 * constant, so they all work with "IES.TEMP_SCHET" while inheriting everything else from the
 * parent.
 */
using System;
using GEst;
using GEst.Common;
using RaldaVia.Common;
using GEst.Description;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
    [Serializable]
    public class TEMP_SCHET : OMS_SCHET
    {
        
        public const string ObjectDescription = "Временный счет (для расчета стоимости)";
        /// <summary>
        /// The new modifier hides the parent's _Entity. Code in this class, including
        /// base(_Entity), sees this value, while code compiled inside OMS_SCHET still sees its own.
        /// </summary>
        public new const string _Entity = "IES.TEMP_SCHET";
        public TEMP_SCHET(): base(_Entity) { }

        protected TEMP_SCHET(string DataName) : base(DataName) { }
        
        protected TEMP_SCHET(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }

        protected TEMP_SCHET(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        /// <summary>
        /// These override the factory hooks again so that objects built through them are TEMP_SCHET
        /// rather than OMS_SCHET.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new TEMP_SCHET(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new TEMP_SCHET(DataName);
        }
        
        /// <summary>
        /// The new static method hides the parent's GetInstance. A call written as
        /// OMS_SCHET.GetInstance still uses the parent's entity name.
        /// </summary>
        public new static TEMP_SCHET GetInstance(Boolean isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (TEMP_SCHET) GetInstance(_Entity, isNew);
            }
            else return (TEMP_SCHET) apartment.GetInstance(_Entity, isNew);
        }
        public new static TEMP_SCHET GetInstance(Object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (TEMP_SCHET) BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (TEMP_SCHET) apartment.GetInstance(_Entity, primaryKey);
        }
    }
}
