/*
 * Gives typed access to the entity named "IES.RAD_STATUS", which has two fields: the Guid
 * RadStatusID and the text Status. GetInstance obtains objects from the BaseObject factory or a
 * supplied Apartment, and each property casts the Fields entry stored under its name constant.
 */
using System;
using System.Runtime.Serialization;
using GEst.Expression;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using IXRARIX.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Статус иска
    /// </summary>
    [Serializable]
    public class RAD_STATUS : IESDataObject
    {
   
        /// <summary>
        /// A null apartment hands the call to the static BaseObject factory; otherwise it goes to
        /// that apartment. A returned object of another type makes the cast throw.
        /// </summary>
        public static RAD_STATUS GetInstance(bool isNew = true,  GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
               
                return (RAD_STATUS)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
                
            return (RAD_STATUS)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// A Guid key is boxed to object and binds here, while a bool argument selects the isNew
        /// overload.
        /// </summary>
        public static RAD_STATUS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (RAD_STATUS)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_STATUS)apartment.GetInstance(_Entity, primaryKey);
        }

        new public const string ObjectDescription = "Статус иска"; 
        public const string aRadStatusID = "RadStatusID";
        public static readonly StepString siaRadStatusID = new StepString(aRadStatusID); 
        public const string aStatus = "Status";
        public static readonly StepString siaStatus = new StepString(aStatus); 

        /// <summary>
        /// The public constructor repeats this literal, so both must change together; callers
        /// inline the const value.
        /// </summary>
        new public const string _Entity = "IES.RAD_STATUS"; 

        public RAD_STATUS()
            : base("IES.RAD_STATUS")
        {

        }

        protected RAD_STATUS(string DataName)
            : base(DataName)
        {

        }

        protected RAD_STATUS(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        protected RAD_STATUS(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od,
            GEst.Common.Apartment apartment, object pkValue)
        {
            return new RAD_STATUS(od, apartment, pkValue);
        }
        /// <summary>
        /// Creates an instance under the current DataName, so base code calling this override keeps
        /// the concrete type.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new RAD_STATUS(DataName);
        }

        new public GuidField RadStatusID { get { return ((GuidField)Fields[aRadStatusID]); } }

        new public StringField Status { get { return ((StringField)Fields[aStatus]); } }
    }
}
