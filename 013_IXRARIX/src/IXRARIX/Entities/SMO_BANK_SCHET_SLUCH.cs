/*
 * Wraps the stored entity keyed IES.SMO_BANK_SCHET_SLUCH in a typed class that ties an
 * SMO_BANK_ITEM to a SCHET_SLUCH through two parent links. It also holds a Guid ID, two string
 * fields and one date field. Properties look constant keys up in Fields and cast the field, or for
 * parents its Value. GetInstance goes through the base class or a given Apartment, and
 * DefineCommands strips the new and delete commands after the base runs.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Сведения о случае по исполнению по банку
    /// </summary>
    [Serializable]
    public class SMO_BANK_SCHET_SLUCH : IESDataObject
    {
        #region field name public constants

        public const string aSmoBankSchetSluchID = "SmoBankSchetSluchID";
        public const string aIDCASE = "IDCASE";
        public const string aNSCHET = "NSCHET";
        /// <summary>
        /// IDCASE and NSCHET are string fields and DSCHET is a date field. Each is read through the
        /// property of the same name.
        /// </summary>
        public const string aDSCHET = "DSCHET";

        #endregion field name public constants

        #region parent name public constants

        public const string pSmoBankItem = "SmoBankItem";
        /// <summary>
        /// Second parent link, typed SCHET_SLUCH, read and written through Value like SmoBankItem.
        /// </summary>
        public const string pSchetSluch = "SchetSluch";

        #endregion parent name public constants

        #region collection name public constants


        #endregion collection name public constants

        public const string ObjectDescription = "Сведения о случае по исполнению по банку";
        /// <summary>
        /// Entity key used by the public constructor and both GetInstance overloads.
        /// </summary>
        public const string _Entity = "IES.SMO_BANK_SCHET_SLUCH";

        #region Constructors

        /// <summary>
        /// Binds a new object to _Entity. The protected constructors take a data name, a
        /// description with apartment and key, or serialization data.
        /// </summary>
        public SMO_BANK_SCHET_SLUCH() : base(_Entity) { }

        protected SMO_BANK_SCHET_SLUCH(string DataName) : base(DataName)
        {
        }

        protected SMO_BANK_SCHET_SLUCH(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Hands deserialization data to the base. No instance state is declared here.
        /// </summary>
        protected SMO_BANK_SCHET_SLUCH(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

        #region Virtual method implementations

        /// <summary>
        /// Returns this class so that the casts in GetInstance hold for objects built through the
        /// hook.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new SMO_BANK_SCHET_SLUCH(od, apartment, pkValue);
        }

        /// <summary>
        /// Reuses DataName so the new object has the same data name as this one.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SMO_BANK_SCHET_SLUCH(DataName);
        }

        #endregion Virtual method implementations

        #region Getting field methods

        public GuidField SmoBankSchetSluchID
        {
            // Returns the field object. A field of another type makes the cast throw
            // InvalidCastException.
            get { return (GuidField)Fields[aSmoBankSchetSluchID]; }
        }

        public StringField IDCASE
        {
            get { return (StringField)Fields[aIDCASE]; }
        }

        public StringField NSCHET
        {
            get { return (StringField)Fields[aNSCHET]; }
        }

        public DateTimeField DSCHET
        {
            get { return (DateTimeField)Fields[aDSCHET]; }
        }

        #endregion Getting field methods

        #region Getting parent methods

        public SMO_BANK_ITEM SmoBankItem
        {
            // Links back to SMO_BANK_ITEM, which declares the SmoBankSchetSluchs child list. Null
            // passes through the cast, and the setter writes Value unchecked.
            get { return (SMO_BANK_ITEM)Fields[pSmoBankItem].Value; }
            set { Fields[pSmoBankItem].Value = value; }
        }

        public SCHET_SLUCH SchetSluch
        {
            // Same cast rules as SmoBankItem, for the SCHET_SLUCH link.
            get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; }
            set { Fields[pSchetSluch].Value = value; }
        }

        #endregion Getting parent methods

        #region Getting child list methods


        #endregion Getting child list methods

        #region GetInstance methods

        /// <summary>
        /// With no apartment, calls the static base GetInstance; otherwise the given apartment.
        /// GetInstance() with no arguments binds here.
        /// </summary>
        public static SMO_BANK_SCHET_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (SMO_BANK_SCHET_SLUCH)GetInstance(_Entity, isNew);
            else
                return (SMO_BANK_SCHET_SLUCH)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Key lookup. A null literal binds here, and a bool argument binds to the overload above.
        /// </summary>
        public static SMO_BANK_SCHET_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (SMO_BANK_SCHET_SLUCH)GetInstance(_Entity, primaryKey);
            else
                return (SMO_BANK_SCHET_SLUCH)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion GetInstance methods

        #region Define commands

        /// <summary>
        /// Removes the new and delete commands after the base fills the collection, so the list
        /// offers neither. Removing them before the base call would leave any such commands the
        /// base adds.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(NewObjectCommandName);
            collection.RemoveByName(DeleteObjectCommandName);
        }

        #endregion Define commands

        #region Static steps

        /// <summary>
        /// Six step strings, one per field and parent constant, which must be renamed together with
        /// them.
        /// </summary>
        public static readonly StepString siaSmoBankSchetSluchID = new StepString("SmoBankSchetSluchID");
        public static readonly StepString siaIDCASE = new StepString("IDCASE");
        public static readonly StepString siaNSCHET = new StepString("NSCHET");
        public static readonly StepString siaDSCHET = new StepString("DSCHET");
        public static readonly StepString sipSmoBankItem = new StepString("SmoBankItem");
        public static readonly StepString sipSchetSluch = new StepString("SchetSluch");

        #endregion Static steps
    }
}
