/*
 * Defines a serializable GEst data object that stores a Guid key, a string DS, a choice-type
 * DsType and a reference to a parent FMO_NPR object. Typed properties look up their field in the
 * inherited Fields collection by a string key constant and cast it. The FmoNpr property reads and
 * writes the referenced object through the field's Value. Static GetInstance overloads create or
 * load an instance, either through the base class or through a given Apartment.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
    [Serializable]
    public class FMO_DS : IESDataObject
    {
        public const string aFmoDsID = "FmoDsID";
        public const string aDS = "DS";
        
        public const string chDsType = "DsType";
        
        public const string pFmoNpr = "FmoNpr";
        
        public const string ObjectDescription = "Диагнозы направления в ФМО";
        public const string _Entity = "IXRARIX.FMO_DS";
        /// <summary>
        /// The public constructor binds the object to _Entity. The protected DataName constructor
        /// lets the copy hook below keep whatever data name the current object carries.
        /// </summary>
        public FMO_DS(): base(_Entity) { }

        protected FMO_DS(string DataName) : base(DataName) { }
        
        protected FMO_DS(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }

        protected FMO_DS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        /// <summary>
        /// These override the base factory hooks so that objects built through them are FMO_DS. The
        /// parameterless hook reuses DataName rather than _Entity.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new FMO_DS(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new FMO_DS(DataName);
        }
        /// <summary>
        /// Returns the field object itself, not its value. If the stored field is of another type,
        /// the cast throws InvalidCastException.
        /// </summary>
        public GuidField FmoDsID
        {
            get
            {
                return (GuidField)Fields[aFmoDsID];
            }
        }
        
        public StringField DS
        {
            get
            {
                return (StringField)Fields[aDS];
            }
        }
        
        public ChoiceField DsType
        {
            get
            {
                return (ChoiceField)Fields[chDsType];
            }
        }
        
        /// <summary>
        /// Unlike the field properties, this one unwraps Value. A null Value yields null, and a
        /// value that is not an FMO_NPR throws InvalidCastException.
        /// </summary>
        public FMO_NPR FmoNpr
        {
            get
            {
                return (FMO_NPR)Fields[pFmoNpr].Value;
            }
            set
            {
                Fields[pFmoNpr].Value = value;
            }
        }
        
        /// <summary>
        /// With no Apartment, the call resolves to an inherited overload taking the entity name and
        /// the isNew flag, since neither local overload accepts a string plus a Boolean.
        /// </summary>
        public static FMO_DS GetInstance(Boolean isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (FMO_DS) GetInstance(_Entity, isNew);
            }
            else return (FMO_DS) apartment.GetInstance(_Entity, isNew);
        }
        public static FMO_DS GetInstance(Object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (FMO_DS) BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (FMO_DS) apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// Named integer constants 0 and 1, declared next to the DsType choice field.
        /// </summary>
        public static class _DsType
        {
            public const int _0 = 0;
            public const int _1 = 1;
        }
        /// <summary>
        /// StepString wrappers built from the field key constants, so expressions name the same
        /// fields as the properties do.
        /// </summary>
        public static readonly GEst.Expression.StepString siaFmoDsID = new GEst.Expression.StepString(aFmoDsID);
        public static readonly GEst.Expression.StepString siaDS = new GEst.Expression.StepString(aDS);
        public static readonly GEst.Expression.StepString sichDsType = new GEst.Expression.StepString(chDsType);
        public static readonly GEst.Expression.StepString sipFmoNpr = new GEst.Expression.StepString(pFmoNpr);
    }
}
