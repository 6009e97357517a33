/*
 * Represents a message that groups electronically signed act files. It holds creation and send
 * dates, an issuer name and a two-valued Messagetype choice, a link to a SchetAct, and a
 * SignedActFiles child list. Every accessor looks up the inherited Fields collection by a string
 * key, and the StepString statics repeat those names for Path expressions. GetInstance creates or
 * loads messages through an Apartment when one is passed and otherwise through BaseObject. The
 * KernelGetObject overrides construct this concrete type.
 */
using GEst.Common;
using GEst.Expression;
using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Сообщение с файлами с ЭЦП
    /// </summary>
    [Serializable]
    public class SIGNED_MESSAGE : IESDataObject {

        /// <summary>
        /// Attribute keys used by the field accessors below. Each must keep the same text as its
        /// StepString twin.
        /// </summary>
        public const string aSignedMessageID = "SignedMessageID";
        public const string aDateCreation = "DateCreation";
        public const string aDateSend = "DateSend";
        public const string aIssuerName = "IssuerName";

        public static readonly StepString siaSignedMessageID = new StepString("SignedMessageID");
        public static readonly StepString siaDateCreation = new StepString("DateCreation");
        public static readonly StepString siaDateSend = new StepString("DateSend");
        public static readonly StepString siaIssuerName = new StepString("IssuerName");

        public const string chMessagetype = "Messagetype";

        /// <summary>
        /// Messagetype allows only the values 0 and 1, and each constant equals the number in its
        /// name.
        /// </summary>
        public static class _Messagetype {
            public const int _0 = 0;
            public const int _1 = 1;
        }

        public static readonly StepString sichMessagetype = new StepString("Messagetype");

        /// <summary>
        /// Key of the SchetAct link, whose property unwraps Fields[key].Value.
        /// </summary>
        public const string pSchetAct = "SchetAct";

        public static readonly StepString sipSchetAct = new StepString("SchetAct");

        /// <summary>
        /// Key of the child list of signed files, read as a ChildList field object.
        /// </summary>
        public const string cSignedActFiles = "SignedActFiles";

        public static readonly StepString sicSignedActFiles = new StepString("SignedActFiles");

        public const string ObjectDescription = "Сообщение с файлами с ЭЦП";
        /// <summary>
        /// Entity name passed by both GetInstance overloads, and the same literal the public
        /// constructor uses.
        /// </summary>
        public const string _Entity = "IES.SIGNED_MESSAGE";

		public SIGNED_MESSAGE() : base("IES.SIGNED_MESSAGE") {}
        protected SIGNED_MESSAGE(string DataName) : base(DataName) {}
        protected SIGNED_MESSAGE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

        protected SIGNED_MESSAGE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #region Interfaces realization

        #region INewBaseObject
        /// <summary>
        /// Returns a SIGNED_MESSAGE for the given description, apartment and key, so callers can
        /// cast the result to this type.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new SIGNED_MESSAGE(od, apartment, pkValue);
        }
        #endregion

        #region IBaseObject
        /// <summary>
        /// Creates a new object under this instance's DataName, which keeps a different entity name
        /// if one was set through the protected constructor.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SIGNED_MESSAGE(this.DataName);
        }
        #endregion

        #endregion
    
		#region Field properties
        /// <summary>
        /// Field accessors return the field objects themselves. A field of another type under the
        /// same key makes the cast throw InvalidCastException.
        /// </summary>
        public GEst.Common.Fields.GuidField SignedMessageID {
            get { return (GEst.Common.Fields.GuidField)Fields[aSignedMessageID]; }
        }
        public GEst.Common.Fields.DateTimeField DateCreation {
            get { return (GEst.Common.Fields.DateTimeField)Fields[aDateCreation]; }
        }
        public GEst.Common.Fields.DateTimeField DateSend {
            get { return (GEst.Common.Fields.DateTimeField)Fields[aDateSend]; }
        }
        public GEst.Common.Fields.StringField IssuerName {
            get { return (GEst.Common.Fields.StringField)Fields[aIssuerName]; }
        }

        /// <summary>
        /// Choice field whose stored values correspond to the _Messagetype constants 0 and 1.
        /// </summary>
        public GEst.Common.Fields.ChoiceField Messagetype {
            get { return (GEst.Common.Fields.ChoiceField)Fields[chMessagetype]; }
        }
        #endregion

		#region Attribute properties
        #endregion

		#region Linked properties
        /// <summary>
        /// The getter returns the linked act, or null when Value is null, and the setter writes
        /// into the same field.
        /// </summary>
        public SCHET_ACT SchetAct {
            get { return (SCHET_ACT)Fields[pSchetAct].Value; }
            set { Fields[pSchetAct].Value = value; }
        }
        #endregion

	    #region Collection properties
        /// <summary>
        /// Signed file children, held in the field itself and not in its Value.
        /// </summary>
        public GEst.Common.Collections.ChildList SignedActFiles {
            get { return (GEst.Common.Collections.ChildList)Fields[cSignedActFiles]; }
        }
        #endregion

        /// <summary>
        /// With no arguments this overload is chosen and isNew is true. The apartment, when given,
        /// takes over creation from BaseObject.
        /// </summary>
        public static SIGNED_MESSAGE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) { 
            if (apartment == null)
                return (SIGNED_MESSAGE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            return (SIGNED_MESSAGE)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key. Any argument that is not a bool resolves here instead of to the
        /// isNew overload.
        /// </summary>
        public static SIGNED_MESSAGE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null) { 
            if (apartment == null)
                return (SIGNED_MESSAGE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (SIGNED_MESSAGE)apartment.GetInstance(_Entity, primaryKey);
        }

    }
}
