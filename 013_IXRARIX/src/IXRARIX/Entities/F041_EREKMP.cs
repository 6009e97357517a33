/*
 * Describes the F041 expert register record as a GEst data object. String constants name each
 * attribute, and the typed properties look those names up in Fields and cast the result. The
 * StepString statics wrap the same names for use as attribute paths. Callers get objects through
 * GetInstance, which resolves the entity name either globally or inside a given Apartment, while
 * the KernelGetObject overrides let the base class produce instances of this concrete type.
 * Initialize sets the two boolean flags to false after the base initialization.
 */
using System;

using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;

using IXRARIX.Common;



namespace IXRARIX.Entities
{
    #region [ F041_EREKMP ]

    /// <summary>
    /// Entity for F041, the unified register of medical care quality experts. Fields are reached by
    /// string name, so each constant must match the attribute name in the "IXRARIX.F041_EREKMP"
    /// description.
    /// </summary>
    [Serializable()]
    public class F041_EREKMP : IESDataObject, IFederalDictionary
    {
        #region [ Поля ]

        /// <summary>
        /// Each attribute constant is the key for the matching property's Fields lookup and for its
        /// StepString below, so renaming one without the other and without the object description
        /// leaves a lookup under a name that no longer matches.
        /// </summary>
        public const string aF041ErekmpID = "F041ErekmpID";
        public const string aIDEKMP = "IDEKMP";
        public const string aD_BEGIN = "D_BEGIN";
        public const string aFAM = "FAM";
        public const string aIM = "IM";
        public const string aOT = "OT";
        public const string aCER_NOM = "CER_NOM";
        public const string aCER_DATEBEG = "CER_DATEBEG";
        public const string aCER_DATEEND = "CER_DATEEND";
        public const string aCER_ORG = "CER_ORG";
        public const string aWORKPHONE = "WORKPHONE";
        public const string aMOBILEPHONE = "MOBILEPHONE";
        public const string aEMAIL = "EMAIL";
        public const string aMEE = "MEE";
        public const string aKMP = "KMP";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";

        #endregion

        #region [ Constructors ]

        public const string ObjectDescription = "F041 - Единый реестр экспертов качества медицинской помощи";

        /// <summary>
        /// _Entity repeats the name passed to the default constructor, and both GetInstance
        /// overloads pass it, so the two strings must stay equal or GetInstance would request a
        /// different entity than the one the cast to F041_EREKMP expects.
        /// </summary>
        public const string _Entity = "IXRARIX.F041_EREKMP";

        /// <summary>
        /// Создание объекта по умолчанию.
        /// </summary>
        public F041_EREKMP() : base("IXRARIX.F041_EREKMP")
        {
        }

        /// <summary>
        /// Создает новый объект с именем DataName
        /// </summary>
        protected F041_EREKMP(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор для чтения объекта из БД.
        /// </summary>
        protected F041_EREKMP(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,
            object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор, который позволяет системе сериализовать объект
        /// </summary>
        protected F041_EREKMP(System.Runtime.Serialization.SerializationInfo info,
                               System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
		}

		#endregion

		#region [ KernelGetObject ]

		/// <summary>
		/// Returns a new F041_EREKMP from the read-from-database constructor with the same
		/// description, apartment and key, so any object the base class obtains through this
		/// override has this concrete type and its typed properties.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,
			object pkValue)
		{
			return new F041_EREKMP(od, apartment, pkValue);
		}

		/// <summary>
		/// Builds an empty object under this instance's DataName rather than the fixed entity name,
		/// so the new object keeps whatever name the current one was created with.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new F041_EREKMP(this.DataName);
		}

		#endregion

		#region [ Свойства для доступа к полям ]

		/// <summary>
		/// ПЕРВИЧНЫЙ КЛЮЧ
		/// </summary>
		public GEst.Common.Fields.GuidField F041ErekmpID { get { return (GEst.Common.Fields.GuidField)Fields[aF041ErekmpID]; } }

		/// <summary>
		/// Идентификатор эксперта
		/// </summary>
		public GEst.Common.Fields.StringField IDEKMP { get { return (GEst.Common.Fields.StringField)Fields[aIDEKMP]; } }

		/// <summary>
		/// Дата регистрации в ЕРЕКМП
		/// </summary>
		public GEst.Common.Fields.DateTimeField D_BEGIN { get { return (GEst.Common.Fields.DateTimeField)Fields[aD_BEGIN]; } }

		/// <summary>
		/// FAM
		/// </summary>
		public GEst.Common.Fields.StringField FAM { get { return (GEst.Common.Fields.StringField)Fields[aFAM]; } }

		/// <summary>
		/// IM
		/// </summary>
		public GEst.Common.Fields.StringField IM { get { return (GEst.Common.Fields.StringField)Fields[aIM]; } }

		/// <summary>
		/// OT
		/// </summary>
		public GEst.Common.Fields.StringField OT { get { return (GEst.Common.Fields.StringField)Fields[aOT]; } }

		/// <summary>
		/// Номер сертификата
		/// </summary>
		public GEst.Common.Fields.StringField CER_NOM { get { return (GEst.Common.Fields.StringField)Fields[aCER_NOM]; } }

		/// <summary>
		/// CER_DATEBEG
		/// </summary>
		public GEst.Common.Fields.DateTimeField CER_DATEBEG { get { return (GEst.Common.Fields.DateTimeField)Fields[aCER_DATEBEG]; } }

		/// <summary>
		/// CER_DATEEND
		/// </summary>
		public GEst.Common.Fields.DateTimeField CER_DATEEND { get { return (GEst.Common.Fields.DateTimeField)Fields[aCER_DATEEND]; } }

		/// <summary>
		/// Орган выдавший сертификат
		/// </summary>
		public GEst.Common.Fields.StringField CER_ORG { get { return (GEst.Common.Fields.StringField)Fields[aCER_ORG]; } }

		/// <summary>
		/// WORKPHONE
		/// </summary>
		public GEst.Common.Fields.StringField WORKPHONE { get { return (GEst.Common.Fields.StringField)Fields[aWORKPHONE]; } }

		/// <summary>
		/// MOBILEPHONE
		/// </summary>
		public GEst.Common.Fields.StringField MOBILEPHONE { get { return (GEst.Common.Fields.StringField)Fields[aMOBILEPHONE]; } }

		/// <summary>
		/// EMAIL
		/// </summary>
		public GEst.Common.Fields.StringField EMAIL { get { return (GEst.Common.Fields.StringField)Fields[aEMAIL]; } }

		/// <summary>
		/// MEE
		/// </summary>
		public GEst.Common.Fields.BoolField MEE { get { return (GEst.Common.Fields.BoolField)Fields[aMEE]; } }

		/// <summary>
		/// KMP
		/// </summary>
		public GEst.Common.Fields.BoolField KMP { get { return (GEst.Common.Fields.BoolField)Fields[aKMP]; } }

		/// <summary>
		/// DATEBEG
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG { get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEBEG]; } }

		/// <summary>
		/// DATEEND
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND { get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEEND]; } }

		#endregion

		#region [ Get Instance ]

		/// <summary>
		/// Создает экземпляр объекта
		/// </summary>
		public static F041_EREKMP GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// With no Apartment the lookup goes through the static BaseObject.GetInstance, and
			// otherwise the apartment resolves it; for example GetInstance(false) becomes
			// BaseObject.GetInstance("IXRARIX.F041_EREKMP", false).
			if (apartment == null)
			{
				return (F041_EREKMP)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (F041_EREKMP)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр объекта
		/// </summary>
		public static F041_EREKMP GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// The key overload splits the same way; a null result passes through the cast as null,
			// while an object of another type raises InvalidCastException.
			if (apartment == null)
			{
				return (F041_EREKMP)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (F041_EREKMP)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		#endregion

		#region [ Инициализация атрибутов ]

		protected override void Initialize()
        {
            // The base initialization runs first, so the flag assignments below come after
            // whatever it sets.
            base.Initialize();

			// MEE and KMP both start as false, so a newly initialised expert record has explicit
			// values for the two flags before any caller assigns them.
			this.MEE.Value = false;

			this.KMP.Value = false;
		}

        #endregion

        #region [ StepInfo ]

        /// <summary>
        /// These StepString wrappers carry the same names as the constants and serve as attribute
        /// paths, the way F042_TREKMP adds one of its StepStrings to a PathsCollection of required
        /// attributes.
        /// </summary>
        public static readonly StepString siaF041ErekmpID = new StepString(aF041ErekmpID);

        public static readonly StepString siaIDEKMP = new StepString(aIDEKMP);

        public static readonly StepString siaD_BEGIN = new StepString(aD_BEGIN);

        public static readonly StepString siaFAM = new StepString(aFAM);

        public static readonly StepString siaIM = new StepString(aIM);

        public static readonly StepString siaOT = new StepString(aOT);

        public static readonly StepString siaCER_NOM = new StepString(aCER_NOM);

        public static readonly StepString siaCER_DATEBEG = new StepString(aCER_DATEBEG);

        public static readonly StepString siaCER_DATEEND = new StepString(aCER_DATEEND);

        public static readonly StepString siaCER_ORG = new StepString(aCER_ORG);

        public static readonly StepString siaWORKPHONE = new StepString(aWORKPHONE);

        public static readonly StepString siaMOBILEPHONE = new StepString(aMOBILEPHONE);

        public static readonly StepString siaEMAIL = new StepString(aEMAIL);

        public static readonly StepString siaMEE = new StepString(aMEE);

        public static readonly StepString siaKMP = new StepString(aKMP);

        public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);

        public static readonly StepString siaDATEEND = new StepString(aDATEEND);

        #endregion
    }

    #endregion
}
