/*
 * Defines a serializable GEst data object with a Guid key, five string fields, two DateTime fields
 * (DateB and DateE) and a reference to a FILE through SignedFile. Each field is reached by a
 * string key constant in the inherited Fields collection, and the typed property casts the result.
 * The SignedFile property reads and writes the referenced object through the field's Value. Static
 * GetInstance overloads either create an instance by entity name or load one by primary key, using
 * the base class or a supplied Apartment. Matching StepString fields expose the same keys for
 * building GEst expressions.
 */
using System;
using GEst;
using GEst.Common;
using RaldaVia.Entities;
using GEst.Description;
using GEst.Common.Fields;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
    [Serializable]
    public class SIGNER : IESDataObject
    {
        /// <summary>
        /// Keys for the inherited Fields indexer. A property and its StepString both use the same
        /// constant, so changing one value changes the lookup for both.
        /// </summary>
        public const string aSignerID = "SignerID";
        public const string aSerialNumber = "SerialNumber";
        public const string aFIO = "FIO";
        public const string aOrganization = "Organization";
        public const string aPost = "Post";
        public const string aSubject = "Subject";
        
        /// <summary>
        /// DateB and DateE are independent DateTime fields. No ordering between them is enforced in
        /// this class.
        /// </summary>
        public const string aDateB = "DateB";
        public const string aDateE = "DateE";
        
        /// <summary>
        /// Key of the FILE reference, read and written only through the SignedFile property.
        /// </summary>
        public const string pSignedFile = "SignedFile";
        
        public const string ObjectDescription = "Подпись файла";
        public const string _Entity = "IXRARIX.SIGNER";
        /// <summary>
        /// The public constructor binds the object to _Entity. The DataName constructor lets the
        /// parameterless copy hook keep the current object's data name.
        /// </summary>
        public SIGNER(): base(_Entity) { }

        protected SIGNER(string DataName) : base(DataName) { }
        
        /// <summary>
        /// The deserialization constructor passes the stored state on to the base class. It is
        /// needed because the class is marked Serializable.
        /// </summary>
        protected SIGNER(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }

        protected SIGNER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        /// <summary>
        /// These override the base factory hooks so that objects built through them are SIGNER
        /// instances rather than base objects.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
        {
            return new SIGNER(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new SIGNER(DataName);
        }
        /// <summary>
        /// Each field property returns the field object, not its value, so callers read and write
        /// through the field's own members. A mismatched field type throws InvalidCastException.
        /// </summary>
        public GuidField SignerID
        {
            get
            {
                return (GuidField)Fields[aSignerID];
            }
        }
        
        public StringField SerialNumber
        {
            get
            {
                return (StringField)Fields[aSerialNumber];
            }
        }
        
        
        public StringField FIO
        {
            get
            {
                return (StringField)Fields[aFIO];
            }
        }
        
        
        public StringField Organization
        {
            get
            {
                return (StringField)Fields[aOrganization];
            }
        }
        
        
        public StringField Post
        {
            get
            {
                return (StringField)Fields[aPost];
            }
        }
        
        
        public StringField Subject
        {
            get
            {
                return (StringField)Fields[aSubject];
            }
        }
        
        
        public DateTimeField DateB
        {
            get
            {
                return (DateTimeField)Fields[aDateB];
            }
        }
        
        
        public DateTimeField DateE
        {
            get
            {
                return (DateTimeField)Fields[aDateE];
            }
        }
        
        
        /// <summary>
        /// This property unwraps Value. A null reference yields null, a value of another type
        /// throws InvalidCastException, and the setter stores the given FILE unchanged.
        /// </summary>
        public FILE SignedFile
        {
            get
            {
                return (FILE)Fields[pSignedFile].Value;
            }
            set
            {
                Fields[pSignedFile].Value = value;
            }
        }
        
        
        /// <summary>
        /// With no Apartment, this resolves to the inherited overload taking the entity name and
        /// isNew. Otherwise the Apartment builds the object, and either result is cast to SIGNER.
        /// </summary>
        public static SIGNER GetInstance(Boolean isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (SIGNER) GetInstance(_Entity, isNew);
            }
            else return (SIGNER) apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// The entity name and key go to BaseObject.GetInstance or to the Apartment. A result of
        /// another type throws InvalidCastException at the cast.
        /// </summary>
        public static SIGNER GetInstance(Object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                return (SIGNER) BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (SIGNER) apartment.GetInstance(_Entity, primaryKey);
        }
        /// <summary>
        /// StepString wrappers built from the field key constants, one for each field key.
        /// </summary>
        public static readonly GEst.Expression.StepString siaSignerID = new GEst.Expression.StepString(aSignerID);
        public static readonly GEst.Expression.StepString siaSerialNumber = new GEst.Expression.StepString(aSerialNumber);
        public static readonly GEst.Expression.StepString siaFIO = new GEst.Expression.StepString(aFIO);
        public static readonly GEst.Expression.StepString siaOrganization = new GEst.Expression.StepString(aOrganization);
        public static readonly GEst.Expression.StepString siaPost = new GEst.Expression.StepString(aPost);
        public static readonly GEst.Expression.StepString siaSubject = new GEst.Expression.StepString(aSubject);
        public static readonly GEst.Expression.StepString siaDateB = new GEst.Expression.StepString(aDateB);
        public static readonly GEst.Expression.StepString siaDateE = new GEst.Expression.StepString(aDateE);
        public static readonly GEst.Expression.StepString sipSignedFile = new GEst.Expression.StepString(pSignedFile);
    }
}
