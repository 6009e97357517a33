/*
 * Defines a serializable data object for a medical error, or violation, linked to a request,
 * request item, expert, user, deny reason and case records. Values live in the inherited Fields
 * collection: typed properties cast entries, pointers and the description link go through Value,
 * and the sanctions child list is the field itself. Static GetInstance overloads create or load
 * instances, through an Apartment when one is given. GetRequiredAttributes makes sure IsMainError
 * is loaded for style and command checks and lists the editable values for an "update" copy.
 * GetStyle uses IsMainError to pick a color style, and DefineCommands removes the generic new,
 * delete and open-form commands.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;
using GEst;
using System.Reflection;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	#region MEDICAL_ERROR

    /// <summary>
    /// Serializable; the protected SerializationInfo constructor below is the matching path for
    /// rebuilding an instance.
    /// </summary>
    [Serializable()]
    public class MEDICAL_ERROR : IESDataObject
    {
        #region Constructors

        /// <summary>
        /// Binds a plain `new MEDICAL_ERROR()` to the "IES.MEDICAL_ERROR" description through
        /// _Entity.
        /// </summary>
        public MEDICAL_ERROR() : base(_Entity)
		{
		} 
		/// <summary>
		/// Keeps an arbitrary data name; KernelGetObject() calls it with the current DataName.
		/// </summary>
		protected MEDICAL_ERROR(string DataName) : base(DataName)
		{
		} 
		/// <summary>
		/// Binds to a description, apartment and key; used only by the matching KernelGetObject
		/// override.
		/// </summary>
		protected MEDICAL_ERROR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

        /// <summary>
        /// Passes serialized state to the base so the object is restored as MEDICAL_ERROR.
        /// </summary>
        protected MEDICAL_ERROR(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
                
        /// <summary>
        /// Base factory hook overridden to return this concrete class, so loaded objects keep the
        /// typed members below.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_ERROR(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a sibling under this object's DataName rather than under _Entity.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_ERROR(this.DataName);
        }

        #endregion

        #region Attribute's const
        ///<summary>
        /// Имеет тип данных guid
        ///</summary>
        public const string aMedicalErrorID = "MedicalErrorID";

        ///<summary>
        /// Имеет тип данных bool
        ///</summary>
        public const string aIsMainError = "IsMainError";

        ///<summary>
        /// Имеет тип данных datetime
        ///</summary>
        public const string aEnterDate = "EnterDate";

        ///<summary>
        /// Имеет тип данных decimal
        ///</summary>
        public const string aSupposedStrafeSum = "SupposedStrafeSum";

        ///<summary>
        /// Имеет тип данных decimal
        ///</summary>
        public const string aSupposedSankPerc = "SupposedSankPerc";

        ///<summary>
        /// Имеет тип данных decimal
        ///</summary>
        public const string aSupposedStrafePerc = "SupposedStrafePerc";

        ///<summary>
        /// Имеет тип данных decimal
        ///</summary>
        public const string aSupposedSankSum = "SupposedSankSum";

        ///<summary>
        /// Имеет тип данных string
        ///</summary>
        public const string aDescription = "Description";

        ///<summary>
        /// Имеет тип данных bool
        ///</summary>
        public const string aIsManualCorrected = "IsManualCorrected";

        ///<summary>
        /// Имеет тип данных decimal
        ///</summary>
        public const string aSupposedSankKoef = "SupposedSankKoef";

        ///<summary>
        /// Имеет тип данных decimal
        ///</summary>
        public const string aSupposedStrafeKoef = "SupposedStrafeKoef";

        /// <summary>
        /// 0 – не санкционированный, 1 – рекомендованный к санкционированию, 2 – санкционированный
        /// </summary>
        public const string chSanctionType = "SanctionType";

		#endregion
		#region Pointer's const
		///<summary>
		/// Ссылка на объект MEDICAL_REQUEST_ITEM
		///</summary>
		public const string pMedicalRequestItem = "MedicalRequestItem";

		///<summary>
		/// Ссылка на объект MEDICAL_REQUEST
		///</summary>
		public const string pMedicalRequest = "MedicalRequest";

		///<summary>
		/// Ссылка на объект USERS
		///</summary>
		public const string pUsers = "Users";

		///<summary>
		/// Ссылка на объект F014_DENY_REASON
		///</summary>
		public const string pDenyReason = "DenyReason";

		///<summary>
		/// Ссылка на объект SCHET_SLUCH_ACCOMPLISHED
		///</summary>
		public const string pSchetSluchAccomplished = "SchetSluchAccomplished";

		///<summary>
		/// Ссылка на объект SCHET_SLUCH
		///</summary>
		public const string pSchetSluch = "SchetSluch";

		///<summary>
		/// Ссылка на объект MEDICAL_REQUEST_EXPERT
		///</summary>
		public const string pMedicalRequestExpert = "MedicalRequestExpert";
		#endregion
		#region Link's const
		///<summary>
		///Ссылка на объект MEDICAL_ERROR_DESCRIPTION
		///</summary>
		public const string lMedicalErrorDescription = "MedicalErrorDescription";
		#endregion
		#region Child's const
		///<summary>
		/// ChildList с объектами SCHET_SLUCH_SANK
		///</summary>
		public const string cSchetSluchSanks = "SchetSluchSanks";
		#endregion
        #region Entity's const
        ///<summary>
        ///Объект представляющий Нарушение
        ///</summary>
        public const string ObjectDescription = "Нарушение";

        /// <summary>
        /// Entity name shared by the public constructor and both GetInstance overloads.
        /// </summary>
        public const string _Entity = "IES.MEDICAL_ERROR";
        #endregion 

        /// <summary>
        /// Accessors cast Fields entries by constant name; a wrong field class throws
        /// InvalidCastException. SupposedSankKoef and SupposedStrafeKoef have constants and steps
        /// but no typed accessor here, so they are reached through Fields with their a-constants.
        /// </summary>
        public GuidField MedicalErrorID { get { return (GuidField)this.Fields[MEDICAL_ERROR.aMedicalErrorID]; } }
        public BoolField IsMainError { get { return (BoolField)this.Fields[MEDICAL_ERROR.aIsMainError]; } }
        public DateTimeField EnterDate { get { return (DateTimeField)this.Fields[MEDICAL_ERROR.aEnterDate]; } }
        public DecimalField SupposedStrafeSum { get { return (DecimalField)this.Fields[MEDICAL_ERROR.aSupposedStrafeSum]; } }
        public DecimalField SupposedSankPerc { get { return (DecimalField)this.Fields[MEDICAL_ERROR.aSupposedSankPerc]; } }
        public DecimalField SupposedStrafePerc { get { return (DecimalField)this.Fields[MEDICAL_ERROR.aSupposedStrafePerc]; } }
        public DecimalField SupposedSankSum { get { return (DecimalField)this.Fields[MEDICAL_ERROR.aSupposedSankSum]; } }
        public StringField Description { get { return (StringField)this.Fields[MEDICAL_ERROR.aDescription]; } }
        public BoolField IsManualCorrected { get { return (BoolField)this.Fields[MEDICAL_ERROR.aIsManualCorrected]; } }
        /// <summary>
        /// 0 – не санкционированный, 1 – рекомендованный к санкционированию, 2 – санкционированный
        /// </summary>
        public ChoiceField SanctionType { get { return (ChoiceField)this.Fields[MEDICAL_ERROR.chSanctionType]; } }

        #region Pointers

        /// <summary>
        /// Pointer properties read and write the field's Value with a cast, so an unset reference
        /// comes back as null.
        /// </summary>
        public MEDICAL_REQUEST_ITEM MedicalRequestItem
        {
            get { return (MEDICAL_REQUEST_ITEM)this.Fields[pMedicalRequestItem].Value; }
            set { this.Fields[pMedicalRequestItem].Value = value; }
        }

        public MEDICAL_REQUEST MedicalRequest
        {
            get { return (MEDICAL_REQUEST)this.Fields[pMedicalRequest].Value; }
            set { this.Fields[pMedicalRequest].Value = value; }
        }

        /// <summary>
        /// The Users pointer is one of the paths copied on "update" in GetRequiredAttributes; the
        /// other pointers are not.
        /// </summary>
        public USERS Users
        {
            get { return (USERS)this.Fields[pUsers].Value; }
            set { this.Fields[pUsers].Value = value; }
        }

        public F014_DENY_REASON DenyReason
        {
            get { return (F014_DENY_REASON)this.Fields[pDenyReason].Value; }
            set { this.Fields[pDenyReason].Value = value; }
        }

        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
        {
            get { return (SCHET_SLUCH_ACCOMPLISHED)this.Fields[pSchetSluchAccomplished].Value; }
            set { this.Fields[pSchetSluchAccomplished].Value = value; }
        }

        public SCHET_SLUCH SchetSluch
        {
            get { return (SCHET_SLUCH)this.Fields[pSchetSluch].Value; }
            set { this.Fields[pSchetSluch].Value = value; }
        }

        public MEDICAL_REQUEST_EXPERT MedicalRequestExpert
        {
            get { return (MEDICAL_REQUEST_EXPERT)this.Fields[pMedicalRequestExpert].Value; }
            set { this.Fields[pMedicalRequestExpert].Value = value; }
        }
        #endregion
        #region Links

        /// <summary>
        /// The description link is read and written through Value like a pointer, but under the
        /// l-prefixed constant. MEDICAL_ERROR_DESCRIPTION points back here through its own
        /// MedicalError pointer.
        /// </summary>
        public MEDICAL_ERROR_DESCRIPTION MedicalErrorDescription
        {
            get { return (MEDICAL_ERROR_DESCRIPTION)this.Fields[lMedicalErrorDescription].Value; }
            set { this.Fields[lMedicalErrorDescription].Value = value; }
        }
        #endregion
        #region Childs

        /// <summary>
        /// Unlike the pointers, this returns the field object itself cast to ChildList, not its
        /// Value. Callers work with the list of SCHET_SLUCH_SANK children directly.
        /// </summary>
        public ChildList SchetSluchSanks {
            get { return (ChildList)this.Fields[cSchetSluchSanks]; }
        }
        #endregion

        /// <summary>
        /// Goes to the apartment when one is given, otherwise to the inherited static lookup by
        /// _Entity; isNew is forwarded as is.
        /// </summary>
        public static new MEDICAL_ERROR GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_ERROR)GetInstance(_Entity, isNew);
            else
                return (MEDICAL_ERROR)apartment.GetInstance(_Entity, isNew);

        }

        /// <summary>
        /// Loads by primary key with the same apartment-or-inherited routing as the isNew overload.
        /// </summary>
        public static new MEDICAL_ERROR GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (MEDICAL_ERROR)GetInstance(_Entity, primaryKey);
            else
                return (MEDICAL_ERROR)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Static path steps mirroring every attribute, choice, pointer, link and child constant;
        /// each string must match its constant.
        /// </summary>
        public static readonly StepString siaMedicalErrorID = new StepString("MedicalErrorID");
        public static readonly StepString siaIsMainError = new StepString("IsMainError");
        public static readonly StepString siaEnterDate = new StepString("EnterDate");
        public static readonly StepString siaSupposedStrafeSum = new StepString("SupposedStrafeSum");
        public static readonly StepString siaSupposedSankPerc = new StepString("SupposedSankPerc");
        public static readonly StepString siaSupposedStrafePerc = new StepString("SupposedStrafePerc");
        public static readonly StepString siaSupposedSankSum = new StepString("SupposedSankSum");
        public static readonly StepString siaDescription = new StepString("Description");
        public static readonly StepString siaIsManualCorrected = new StepString("IsManualCorrected");
        public static readonly StepString siaSupposedSankKoef = new StepString("SupposedSankKoef");
        public static readonly StepString siaSupposedStrafeKoef = new StepString("SupposedStrafeKoef");
        /// <summary>
        /// The choice field gets its own sich prefix; it is one of the paths copied on "update".
        /// </summary>
        public static readonly StepString sichSanctionType = new StepString("SanctionType");
        public static readonly StepString sipMedicalRequestItem = new StepString("MedicalRequestItem");
        public static readonly StepString sipMedicalRequest = new StepString("MedicalRequest");
        public static readonly StepString sipUsers = new StepString("Users");
        public static readonly StepString sipDenyReason = new StepString("DenyReason");
        public static readonly StepString sipSchetSluchAccomplished = new StepString("SchetSluchAccomplished");
        public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
        public static readonly StepString sipMedicalRequestExpert = new StepString("MedicalRequestExpert");
        public static readonly StepString silMedicalErrorDescription = new StepString("MedicalErrorDescription");
        public static readonly StepString sicSchetSluchSanks = new StepString("SchetSluchSanks");

        /// <summary>
        /// Extends the base's paths in place. Contexts matching neither check below get the base
        /// result unchanged.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            var paths = base.GetRequiredAttributes(context);
            // GetStyle reads IsMainError.Value, so style requests and command validation need that
            // attribute loaded with the object.
            if (context is StyleContext || context is CommandValidationContext)
            {
                paths.Add(siaIsMainError);
            }
            // Only a copy whose Context is exactly "update" adds paths; any other copy context
            // gets nothing beyond the base. The ten listed paths are the values an update carries.
            // IsMainError, IsManualCorrected and every pointer except Users are not among them.
            if (context is CopyFieldsContext copyContext && copyContext.Context == "update")
            {
                paths.Add(siaEnterDate);
                paths.Add(siaSupposedStrafeSum);
                paths.Add(siaSupposedSankPerc);
                paths.Add(siaSupposedStrafePerc);
                paths.Add(siaSupposedSankSum);
                paths.Add(siaDescription);
                paths.Add(sipUsers);
                paths.Add(sichSanctionType);
                paths.Add(siaSupposedSankKoef);
                paths.Add(siaSupposedStrafeKoef);
            }
            return paths;
        }

        /// <summary>
        /// For the "COLOR_TYPE" style, IsMainError chooses the result: true gives "MED_ERROR_MAIN",
        /// false gives "MED_ERROR_SECONDARY". Every other style type goes to the base unchanged,
        /// along with its context.
        /// </summary>
        public override string GetStyle(string styleType, string context)
        {
            if (styleType == "COLOR_TYPE")
            {
                if (IsMainError.Value)
                    return "MED_ERROR_MAIN";
                else
                {
                    return "MED_ERROR_SECONDARY";
                }
            }
            else
                return base.GetStyle(styleType, context);
        }

        /// <summary>
        /// Runs the base first so the removals act on the commands it added. New, delete and
        /// open-form commands are then removed by name, so these errors offer no generic commands
        /// to create, delete or open them.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);
            collection.RemoveByName(BaseObject.NewObjectCommandName);
            collection.RemoveByName(BaseObject.DeleteObjectCommandName);
            collection.RemoveByName(BaseObject.OpenFormCommandName);
        }

        /// <summary>
        /// Integer values of the SanctionType choice, in the order given by its comment: _0 not
        /// sanctioned, _1 recommended for sanction, _2 sanctioned.
        /// </summary>
        public static class _SanctionType
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }
    }
	#endregion

}
