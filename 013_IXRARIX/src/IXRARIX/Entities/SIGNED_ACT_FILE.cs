/*
 * Represents an act file carrying an electronic signature. It builds on the FILE entity by adding
 * a SignedMessage link and a Signers child list. Instances come from GetInstance, through an
 * Apartment when one is passed and otherwise through BaseObject. The KernelGetObject overrides
 * make sure created objects are of this concrete type.
 */
using GEst.Common;
using GEst.Expression;
using System;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Файл акта, подписанный ЭЦП
    /// </summary>
    [Serializable]
    public class SIGNED_ACT_FILE : RaldaVia.Entities.FILE {

        public const string pSignedMessage = "SignedMessage";

        public static readonly StepString sipSignedMessage = new StepString("SignedMessage");

        public const string cSigners = "Signers";

        public static readonly StepString sicSigners = new StepString("Signers");

        public const string ObjectDescription = "Файл акта, подписанный ЭЦП";
        /// <summary>
        /// Both GetInstance overloads below pass this name, and the public constructor uses the
        /// same literal.
        /// </summary>
        public new const string _Entity = "IES.SIGNED_ACT_FILE";

		public SIGNED_ACT_FILE() : base("IES.SIGNED_ACT_FILE") {}
        protected SIGNED_ACT_FILE(string DataName) : base(DataName) {}
        protected SIGNED_ACT_FILE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

        protected SIGNED_ACT_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #region Interfaces realization

        #region INewBaseObject
        /// <summary>
        /// Returns a SIGNED_ACT_FILE for the given description, apartment and key, so the result
        /// has the SignedMessage and Signers accessors.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new SIGNED_ACT_FILE(od, apartment, pkValue);
        }
        #endregion

        #region IBaseObject
        /// <summary>
        /// Creates a fresh object under this instance's DataName rather than the fixed entity name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SIGNED_ACT_FILE(this.DataName);
        }
        #endregion

        #endregion
    
		#region Field properties
        #endregion

		#region Attribute properties
        #endregion

		#region Linked properties
        /// <summary>
        /// Link to the owning message. The getter returns Value cast to SIGNED_MESSAGE, or null
        /// when unset.
        /// </summary>
        public SIGNED_MESSAGE SignedMessage {
            get { return (SIGNED_MESSAGE)Fields[pSignedMessage].Value; }
            set { Fields[pSignedMessage].Value = value; }
        }
        #endregion

	    #region Collection properties
        /// <summary>
        /// Child list of signers, taken as the field object itself rather than its Value.
        /// </summary>
        public GEst.Common.Collections.ChildList Signers {
            get { return (GEst.Common.Collections.ChildList)Fields[cSigners]; }
        }
        #endregion

        /// <summary>
        /// A call with no arguments lands here with isNew true.
        /// </summary>
        public static SIGNED_ACT_FILE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) { 
            if (apartment == null)
                return (SIGNED_ACT_FILE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            return (SIGNED_ACT_FILE)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Any non-bool argument resolves to this primary-key overload.
        /// </summary>
        public static SIGNED_ACT_FILE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null) { 
            if (apartment == null)
                return (SIGNED_ACT_FILE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (SIGNED_ACT_FILE)apartment.GetInstance(_Entity, primaryKey);
        }
    }
}
