/*
 * Gives typed access to objects of the entity named "IES.RAD_IST", which has an integer COD_IST,
 * six text fields and a Guid ISTID. The static GetInstance methods obtain objects through the
 * BaseObject factory or through an Apartment. The KernelGetObject overrides let base code build
 * this concrete type, and each property reads its field from the inherited Fields collection by
 * the matching name constant.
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
    /// Сведения об истце
    /// </summary>
    [Serializable]
    public class RAD_IST : IESDataObject
    {
   
        /// <summary>
        /// A null apartment sends the request to the static BaseObject factory; otherwise it goes
        /// to that apartment. The result is cast to RAD_IST, so an object of any other type throws
        /// InvalidCastException.
        /// </summary>
        public static RAD_IST GetInstance(bool isNew = true,  GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
               
                return (RAD_IST)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
                
            return (RAD_IST)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// GetInstance(5) boxes the int to object and binds here, but a bool argument binds to the
        /// isNew overload, so a bool key needs an explicit cast to object.
        /// </summary>
        public static RAD_IST GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (RAD_IST)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (RAD_IST)apartment.GetInstance(_Entity, primaryKey);
        }

        new public const string ObjectDescription = "Сведения об истце"; 
        public const string aCOD_IST = "COD_IST";
        public static readonly StepString siaCOD_IST = new StepString(aCOD_IST); 
        public const string aNAME = "NAME";
        public static readonly StepString siaNAME = new StepString(aNAME); 
        public const string aINN = "INN";
        public static readonly StepString siaINN = new StepString(aINN); 
        public const string aADDRIST = "ADDRIST";
        public static readonly StepString siaADDRIST = new StepString(aADDRIST); 
        public const string aPHONEIST = "PHONEIST";
        public static readonly StepString siaPHONEIST = new StepString(aPHONEIST); 
        public const string aFAXIST = "FAXIST";
        public static readonly StepString siaFAXIST = new StepString(aFAXIST); 
        public const string aEMAILIST = "EMAILIST";
        public static readonly StepString siaEMAILIST = new StepString(aEMAILIST); 
        public const string aISTID = "ISTID";
        public static readonly StepString siaISTID = new StepString(aISTID); 

        /// <summary>
        /// The public constructor repeats this literal instead of reading the constant, so both
        /// must change together. Callers compile the const value into their own code and need
        /// rebuilding after a change.
        /// </summary>
        new public const string _Entity = "IES.RAD_IST"; 

        public RAD_IST()
            : base("IES.RAD_IST")
        {

        }

        protected RAD_IST(string DataName)
            : base(DataName)
        {

        }

        protected RAD_IST(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {

        }

        protected RAD_IST(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// Because this is an override, base code that creates objects through it receives a
        /// RAD_IST; the parameterless overload below keeps the current DataName.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od,
            GEst.Common.Apartment apartment, object pkValue)
        {
            return new RAD_IST(od, apartment, pkValue);
        }
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new RAD_IST(DataName);
        }

        /// <summary>
        /// The cast requires the field stored under aCOD_IST to be an IntField. Because of new, a
        /// base-typed reference reaches any base member of this name instead of this accessor.
        /// </summary>
        new public IntField COD_IST { get { return ((IntField)Fields[aCOD_IST]); } }

        new public StringField NAME { get { return ((StringField)Fields[aNAME]); } }

        new public StringField INN { get { return ((StringField)Fields[aINN]); } }

        new public StringField ADDRIST { get { return ((StringField)Fields[aADDRIST]); } }

        new public StringField PHONEIST { get { return ((StringField)Fields[aPHONEIST]); } }

        new public StringField FAXIST { get { return ((StringField)Fields[aFAXIST]); } }

        new public StringField EMAILIST { get { return ((StringField)Fields[aEMAILIST]); } }

        new public GuidField ISTID { get { return ((GuidField)Fields[aISTID]); } }
    }
}
