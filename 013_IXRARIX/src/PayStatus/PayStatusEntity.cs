/*
 * Maps a payment-status reference row stored under IXRARIX.F005_PAY_STATUS to read-only typed
 * getters for its code, name, start date and end date, each reading one attribute by name from the
 * base class. Find and FindByKey create or load instances through a given Session or, when none is
 * passed, through the shared ObjectDefinition.
 */
using System;
using Common.Data;
using Data2;
using DateValues;
using Domain;
using EntityModels;
using FieldNames;
using StatusCodes;
using TextValues;

namespace PayStatus {
		/// <summary>
		/// Payment-status reference entry mapped to IXRARIX.F005_PAY_STATUS, with a code, a name
		/// and a validity period.
		/// </summary>
		[Serializable]
	public class PayStatusEntity: PersistentObjectBase {
        /// <summary>
        /// Each string must match the literal the corresponding getter passes to GetAttributeValue.
        /// </summary>
        public static readonly FieldName IddistConst =  new FieldName("IDIDST");
        public static readonly FieldName StNameConst =  new FieldName("STNAME");
        public static readonly FieldName StartDateConst =  new FieldName("DATEBEG");
        public static readonly FieldName EndDateConst =  new FieldName("DATEEND");

		public PayStatusEntity() : base("IXRARIX.F005_PAY_STATUS") {}
		protected PayStatusEntity(string DataName) : base (DataName) {}
		protected PayStatusEntity(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue) {}
		protected PayStatusEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
        
		/// <summary>
		/// Must return this concrete type so the casts in Find and FindByKey succeed.
		/// </summary>
		protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
		{ return new PayStatusEntity(od, apartment, pkValue); }
		
        protected override EntityInstance CreateCopy()
		{ return new PayStatusEntity(DataName); }
	
		/// <summary>
		/// IDIDST
		/// </summary>
        public CodeValue GetStatusId()
        {
            return (CodeValue)GetAttributeValue("IDIDST");
        }
        
        /// <summary>
        /// STNAME
        /// </summary>
        public TextValue GetStatusName()
        {
            return (TextValue)GetAttributeValue("STNAME");
        }
        
        /// <summary>
        /// DATEBEG
        /// </summary>
        public DateValue GetStartDate()
        {
            // Start and end dates are returned as stored; nothing here checks that one precedes
            // the other.
            return (DateValue)GetAttributeValue("DATEBEG");
        }
        
        /// <summary>
        /// DATEEND
        /// </summary>
        public DateValue GetEndDate()
        {
            return (DateValue)GetAttributeValue("DATEEND");
        }

        public static PayStatusEntity Find(bool f = true, Session s = null)
        {
            // A null session routes through the shared ObjectDefinition, otherwise through the
            // session; f is passed on unchanged.
            if (null == s) return (PayStatusEntity)ObjectDefinition.Instance.NewAE("IXRARIX.F005_PAY_STATUS", f);
            return (PayStatusEntity)s.CreateAndRegisterEntity("IXRARIX.F005_PAY_STATUS", f);
        }

        public static PayStatusEntity FindByKey(object f, Session s = null)
        {
            // Loads by primary key f with the same routing as Find.
            if (null == s) return (PayStatusEntity)ObjectDefinition.Instance.LoadAE("IXRARIX.F005_PAY_STATUS", f);
            return (PayStatusEntity)s.RetrieveEntity("IXRARIX.F005_PAY_STATUS", f);
        }
	}
}
