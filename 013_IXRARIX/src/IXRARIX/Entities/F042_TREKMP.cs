/*
 * Describes the F042 territorial expert register record as a GEst data object, built like the
 * other dictionary entities. Name constants key the Fields lookups, typed properties cast those
 * fields, and StepString statics carry the same names as paths. Besides plain fields, it holds two
 * object links: N_EXPERT to an F004_EXPERT and NAME_E to an R010_ISKEX, both read and written
 * through the field's Value. GetRequiredAttributes uses the N_EXPERT path to mark that link as
 * required for any non-null context, and Initialize starts Actual as false.
 */
using System;

using GEst.Description;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;

using IXRARIX.Common;



namespace IXRARIX.Entities
{
    #region [ F042_TREKMP ]

    /// <summary>
    /// Entity for F042, the territorial register of medical care quality experts. Each record ties
    /// an expert to a territory through OKTMO_P, with D_BEGIN and D_END dates. Fields are reached
    /// by string name, so the constants must match the "IXRARIX.F042_TREKMP" description.
    /// </summary>
    [Serializable()]
    public class F042_TREKMP : IESDataObject, IFederalDictionary
    {
        #region [ Поля ]

        /// <summary>
        /// The "a" constants name plain attributes whose properties return the field wrapper
        /// itself, so callers read and write through that wrapper's Value.
        /// </summary>
        public const string aF042TrekmpID = "F042TrekmpID";
        public const string aUIDEKMP = "UIDEKMP";
        public const string aIDEKMP = "IDEKMP";
        public const string aOKTMO_P = "OKTMO_P";
        public const string aSUBJ = "SUBJ";
        public const string aD_BEGIN = "D_BEGIN";
        public const string aD_END = "D_END";
        public const string aEKS = "EKS";
        public const string aZSL = "ZSL";
        public const string aKMO = "KMO";
        public const string aZAK = "ZAK";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        public const string aComment = "Comment";
        public const string aActual = "Actual";
        public const string aHash = "Hash";

        /// <summary>
        /// The "p" constants name object-link attributes, and their properties unwrap
        /// Fields[name].Value into the linked entity instead of returning the field wrapper.
        /// </summary>
        public const string pN_EXPERT = "N_EXPERT";
        public const string pNAME_E = "NAME_E";

        #endregion

        #region [ Constructors ]

        public const string ObjectDescription = "F042 Реестр экспертов качества МП, оказанной МО, осуществляющих деятельность в сфере ОМС по территориальным программам ОМС";

        /// <summary>
        /// _Entity must equal the name passed to the default constructor, because both GetInstance
        /// overloads resolve objects by this string and then cast them to F042_TREKMP.
        /// </summary>
        public const string _Entity = "IXRARIX.F042_TREKMP";

        /// <summary>
        /// Создание объекта по умолчанию.
        /// </summary>
        public F042_TREKMP() : base("IXRARIX.F042_TREKMP")
        {
        }

        /// <summary>
        /// Создает новый объект с именем DataName
        /// </summary>
        protected F042_TREKMP(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Конструктор для чтения объекта из БД.
        /// </summary>
        protected F042_TREKMP(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,
            object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор, который позволяет системе сериализовать объект
        /// </summary>
        protected F042_TREKMP(System.Runtime.Serialization.SerializationInfo info,
                               System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
		}

		#endregion

		#region [ KernelGetObject ]

		/// <summary>
		/// Returns a new F042_TREKMP from the read-from-database constructor with the same
		/// description, apartment and key, so objects the base class obtains here have this type
		/// and its properties.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,
			object pkValue)
		{
			return new F042_TREKMP(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates an empty object under the current DataName, so it carries the same name this
		/// instance was built with rather than the fixed entity name.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new F042_TREKMP(this.DataName);
		}

		#endregion

		#region [ Свойства для доступа к полям ]

		/// <summary>
		/// ПЕРВИЧНЫЙ КЛЮЧ
		/// </summary>
		public GEst.Common.Fields.GuidField F042TrekmpID { get { return (GEst.Common.Fields.GuidField)Fields[aF042TrekmpID]; } }

		/// <summary>
		/// UIDEKMP
		/// </summary>
		public GEst.Common.Fields.StringField UIDEKMP { get { return (GEst.Common.Fields.StringField)Fields[aUIDEKMP]; } }

		/// <summary>
		/// Идентификатор эксперта
		/// </summary>
		public GEst.Common.Fields.StringField IDEKMP { get { return (GEst.Common.Fields.StringField)Fields[aIDEKMP]; } }

		/// <summary>
		/// Код ОКТМО территории ТП ОМС, на которой эксперт имеет право проводить экспертизу
		/// </summary>
		public GEst.Common.Fields.StringField OKTMO_P { get { return (GEst.Common.Fields.StringField)Fields[aOKTMO_P]; } }

		/// <summary>
		/// SUBJ
		/// </summary>
		public GEst.Common.Fields.StringField SUBJ { get { return (GEst.Common.Fields.StringField)Fields[aSUBJ]; } }

		/// <summary>
		/// Дата регистрации в ТРЕКМП
		/// </summary>
		public GEst.Common.Fields.DateTimeField D_BEGIN { get { return (GEst.Common.Fields.DateTimeField)Fields[aD_BEGIN]; } }

		/// <summary>
		/// Дата закрытия статуса эксперта на территории ТП ОМС Пустое значение - статус действует
		/// </summary>
		public GEst.Common.Fields.DateTimeField D_END { get { return (GEst.Common.Fields.DateTimeField)Fields[aD_END]; } }

		/// <summary>
		/// EKS
		/// </summary>
		public GEst.Common.Fields.IntField EKS { get { return (GEst.Common.Fields.IntField)Fields[aEKS]; } }

		/// <summary>
		/// ZSL
		/// </summary>
		public GEst.Common.Fields.IntField ZSL { get { return (GEst.Common.Fields.IntField)Fields[aZSL]; } }

		/// <summary>
		/// KMO
		/// </summary>
		public GEst.Common.Fields.IntField KMO { get { return (GEst.Common.Fields.IntField)Fields[aKMO]; } }

		/// <summary>
		/// ZAK
		/// </summary>
		public GEst.Common.Fields.IntField ZAK { get { return (GEst.Common.Fields.IntField)Fields[aZAK]; } }

		/// <summary>
		/// DATEBEG
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEBEG { get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEBEG]; } }

		/// <summary>
		/// DATEEND
		/// </summary>
		public GEst.Common.Fields.DateTimeField DATEEND { get { return (GEst.Common.Fields.DateTimeField)Fields[aDATEEND]; } }

		/// <summary>
		/// Comment
		/// </summary>
		public GEst.Common.Fields.StringField Comment { get { return (GEst.Common.Fields.StringField)Fields[aComment]; } }

		/// <summary>
		/// Запись актуальна?
		/// </summary>
		public GEst.Common.Fields.BoolField Actual { get { return (GEst.Common.Fields.BoolField)Fields[aActual]; } }

		/// <summary>
		/// hash
		/// </summary>
		public GEst.Common.Fields.StringField Hash { get { return (GEst.Common.Fields.StringField)Fields[aHash]; } }

		/// <summary>
		/// Данные в таблице ФОМС
		/// </summary>
		public F004_EXPERT N_EXPERT
		{
			// A null Value passes through the cast as null, so a record with no linked expert
			// returns null here, while a Value of another type raises InvalidCastException.
			get { return (F004_EXPERT)Fields[pN_EXPERT].Value; }
			// The setter stores the F004_EXPERT object itself in the field, and null is accepted
			// by the language.
			set { Fields[pN_EXPERT].Value = value; }
		}

		/// <summary>
		/// Данные в таблице ФОМС
		/// </summary>
		public R010_ISKEX NAME_E
		{
			// Follows the same unwrap-and-cast pattern as N_EXPERT, with R010_ISKEX as the linked
			// type.
			get { return (R010_ISKEX)Fields[pNAME_E].Value; }
			set { Fields[pNAME_E].Value = value; }
		}

		#endregion

		#region [ Get Instance ]

		/// <summary>
		/// Создает экземпляр объекта
		/// </summary>
		public static F042_TREKMP GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// With no Apartment the static BaseObject.GetInstance resolves "IXRARIX.F042_TREKMP",
			// and otherwise the given apartment does; for example GetInstance(true, ap) becomes
			// ap.GetInstance("IXRARIX.F042_TREKMP", true).
			if (apartment == null)
			{
				return (F042_TREKMP)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (F042_TREKMP)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр объекта
		/// </summary>
		public static F042_TREKMP GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// The key overload makes the same choice between the global lookup and the apartment,
			// and casts whatever comes back.
			if (apartment == null)
			{
				return (F042_TREKMP)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (F042_TREKMP)apartment.GetInstance(_Entity, primaryKey);
			}
		}

		#endregion

		#region [ Required Attributes ]

		/// <summary>
		/// Builds a fresh PathsCollection on each call, so callers never share or accumulate paths
		/// between calls.
		/// </summary>
		public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
                {
                    GEst.Expression.PathsCollection pc = new GEst.Expression.PathsCollection();
                    // A CommandValidationContext gets the N_EXPERT path; the is-test is false for
                    // null, so null falls through to the next check.
                    if (context is GEst.CommandValidationContext)
                    {
                        pc.Add(IXRARIX.Entities.F042_TREKMP.sipN_EXPERT);
                    }
                    else if(context != null)
                    {
                        // Any other non-null context also gets N_EXPERT, so the link is required
                        // for every non-null context.
                        pc.Add(IXRARIX.Entities.F042_TREKMP.sipN_EXPERT);
                    }
                    // When context is null, neither branch runs and the returned collection is
                    // empty, so nothing is required.
                    return pc;
                }

        #endregion

        #region [ Инициализация атрибутов ]

        /// <summary>
        /// The base initialization runs before Actual is set, so the false value is assigned after
        /// whatever the base sets.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

			// A new record starts with Actual false, and code that reads Actual sees false until
			// something sets it.
			this.Actual.Value = false;
		}

        #endregion

        #region [ StepInfo ]

        /// <summary>
        /// Each StepString wraps the matching constant so it can go into path collections, as
        /// GetRequiredAttributes does with sipN_EXPERT.
        /// </summary>
        public static readonly StepString siaF042TrekmpID = new StepString(aF042TrekmpID);

        public static readonly StepString siaUIDEKMP = new StepString(aUIDEKMP);

        public static readonly StepString siaIDEKMP = new StepString(aIDEKMP);

        public static readonly StepString siaOKTMO_P = new StepString(aOKTMO_P);

        public static readonly StepString siaSUBJ = new StepString(aSUBJ);

        public static readonly StepString siaD_BEGIN = new StepString(aD_BEGIN);

        public static readonly StepString siaD_END = new StepString(aD_END);

        public static readonly StepString siaEKS = new StepString(aEKS);

        public static readonly StepString siaZSL = new StepString(aZSL);

        public static readonly StepString siaKMO = new StepString(aKMO);

        public static readonly StepString siaZAK = new StepString(aZAK);

        public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);

        public static readonly StepString siaDATEEND = new StepString(aDATEEND);

        public static readonly StepString siaComment = new StepString(aComment);

        public static readonly StepString siaActual = new StepString(aActual);

        public static readonly StepString siaHash = new StepString(aHash);

        /// <summary>
        /// sipN_EXPERT is the path GetRequiredAttributes returns, so renaming pN_EXPERT changes the
        /// required attribute as well as the property lookup.
        /// </summary>
        public static readonly StepString sipN_EXPERT = new StepString(pN_EXPERT);

        public static readonly StepString sipNAME_E = new StepString(pNAME_E);

        #endregion
    }

    #endregion
}
