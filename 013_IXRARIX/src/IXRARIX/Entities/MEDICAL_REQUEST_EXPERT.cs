namespace IXRARIX.Entities
{
    using System;
    using System.ComponentModel;
    using System.Data.Common;
    using System.Runtime.Serialization;
    using GEst;
    using GEst.Description;
    using GEst.Expression;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Common.Collections;

    /// <summary>
    /// A member of a request's expert group: an expert with a specialty and a main-expert flag, and
    /// the violations, facts and descriptions recorded by that member.
    /// </summary>
    [Serializable]
    public class MEDICAL_REQUEST_EXPERT : IESDataObject
    {
		/// <summary>
		/// Идентификатор участника экспертной группы
		/// </summary>
        public const string aMedicalRequestExpertID = @"MedicalRequestExpertID";
		/// <summary>
		/// Признак основного эксперта
		/// </summary>
        public const string aIsMainExpert = @"IsMainExpert";

		/// <summary>
		/// Медицинская заявка
		/// </summary>
        public const string pMedicalRequest = @"MedicalRequest";
		/// <summary>
		/// Экспертная специальность
		/// </summary>
        public const string pExpertSpeciality = @"ExpertSpeciality";
		/// <summary>
		/// Эксперт, связанный со специальностью эксперта
		/// </summary>
        public const string pF042Trekmp = @"F042Trekmp";
		/// <summary>
		/// Эксперт
		/// </summary>
        public const string pF004Expert = @"F004Expert";
		/// <summary>
		/// Коллекция нарушений, в заявках созданных членом экспертной группы
		/// </summary>
        public const string cMedicalErrors = @"MedicalErrors";
		/// <summary>
		/// Фактическая обработка заявки
		/// </summary>
        public const string cMedicalRequestItemFacts = @"MedicalRequestItemFacts";
		/// <summary>
		/// Описание заявки
		/// </summary>
        public const string cMedicalDescriptions = @"MedicalDescriptions";
        /// <summary>
        /// Display name of the entity.
        /// </summary>
        public const string ObjectDescription = @"Эксперт экспертной группы";

        public MEDICAL_REQUEST_EXPERT() : this("IES.MEDICAL_REQUEST_EXPERT")
        {
        }

        protected MEDICAL_REQUEST_EXPERT(string DataName) : base(DataName)
        {
        }

        protected MEDICAL_REQUEST_EXPERT(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected MEDICAL_REQUEST_EXPERT(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory hooks let the framework create this subtype instead of the base class.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new MEDICAL_REQUEST_EXPERT(od, apartment, pkValue);
        }
        protected override BaseObject KernelGetObject()
        {
            return new MEDICAL_REQUEST_EXPERT(this.DataName);
        }
		/// <summary>
		/// Идентификатор участника экспертной группы
		/// </summary>
		public GuidField MedicalRequestExpertID { get { return (GuidField)Fields[aMedicalRequestExpertID]; } }
		/// <summary>
		/// Признак основного эксперта
		/// </summary>
		public BoolField IsMainExpert { get { return (BoolField)Fields[aIsMainExpert]; } }

		/// <summary>
		/// Медицинская заявка
		/// </summary>
		public MEDICAL_REQUEST MedicalRequest
		{
			get { return (MEDICAL_REQUEST)Fields[pMedicalRequest].Value; }
			set { Fields[pMedicalRequest].Value = value; }
		}
		/// <summary>
		/// Экспертная специальность
		/// </summary>
		public EXPERT_SPECIALITY ExpertSpeciality
		{
			get { return (EXPERT_SPECIALITY)Fields[pExpertSpeciality].Value; }
			set { Fields[pExpertSpeciality].Value = value; }
		}
		/// <summary>
		/// Эксперт, связанный со специальностью эксперта
		/// </summary>
		public F042_TREKMP F042Trekmp
		{
			get { return (F042_TREKMP)Fields[pF042Trekmp].Value; }
			set { Fields[pF042Trekmp].Value = value; }
		}
		/// <summary>
		/// Коллекция нарушений, в заявках созданных членом экспертной группы
		/// </summary>
		public ChildList MedicalErrors { get { return (ChildList)Fields[cMedicalErrors]; } }

		/// <summary>
		/// Фактическая обработка заявки
		/// </summary>
		public ChildList MedicalRequestItemFacts { get { return (ChildList)Fields[cMedicalRequestItemFacts]; } }
		/// <summary>
		/// Описание заявки
		/// </summary>
		public ChildList MedicalDescriptions { get { return (ChildList)Fields[cMedicalDescriptions]; } }

        public static MEDICAL_REQUEST_EXPERT GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
				return (MEDICAL_REQUEST_EXPERT)GetInstance(_Entity, isNew);
            return (MEDICAL_REQUEST_EXPERT)apartment.GetInstance(_Entity, isNew);
        }
        public static MEDICAL_REQUEST_EXPERT GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
				return (MEDICAL_REQUEST_EXPERT)GetInstance(_Entity, primaryKey);
            return (MEDICAL_REQUEST_EXPERT)apartment.GetInstance(_Entity, primaryKey);
        }
        #region Атрибуты, пути
		/// <summary>
		/// Идентификатор участника экспертной группы
		/// </summary>
		public static readonly StepString siaMedicalRequestExpertID = new StepString(aMedicalRequestExpertID);
		/// <summary>
		/// Признак основного эксперта
		/// </summary>
		public static readonly StepString siaIsMainExpert = new StepString(aIsMainExpert);

		/// <summary>
		/// Медицинская заявка
		/// </summary>
		public static readonly StepString sipMedicalRequest = new StepString(pMedicalRequest);
		/// <summary>
		/// Экспертная специальность
		/// </summary>
		public static readonly StepString sipExpertSpeciality = new StepString(pExpertSpeciality);
		/// <summary>
		/// Эксперт, связанный со специальностью эксперта
		/// </summary>
		public static readonly StepString sipF042Trekmp = new StepString(pF042Trekmp);
		/// <summary>
		/// Эксперт
		/// </summary>
		public static readonly StepString sipF004Expert = new StepString(pF004Expert);
		/// <summary>
		/// Коллекция нарушений, в заявках созданных членом экспертной группы
		/// </summary>
		public static readonly StepString sicMedicalErrors = new StepString(cMedicalErrors);

		/// <summary>
		/// Фактическая обработка заявки
		/// </summary>
		public static readonly StepString sicMedicalRequestItemFacts = new StepString(cMedicalRequestItemFacts);
		/// <summary>
		/// Описание заявки
		/// </summary>
        public static readonly StepString sicMedicalDescriptions = new StepString(cMedicalDescriptions);
        public const string _Entity = "IES.MEDICAL_REQUEST_EXPERT";
        #endregion

        #region Функция, возвращающая список требуемых атрибутов объекта в определённом контексте
        /// <summary>
        /// In validation, loads the four references that InternalValidate reads. F004Expert is
        /// reached through GetAttribute after a reset, so it must be listed too.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            PathsCollection coll = base.GetRequiredAttributes(context);
            if (context is ValidationContext)
            {
                coll.Add(sipF042Trekmp);
                coll.Add(sipF004Expert);
                coll.Add(sipMedicalRequest);
                coll.Add(sipExpertSpeciality);
            }
            return coll;
        }
        #endregion Функция, возвращающая список требуемых атрибутов объекта в определённом контексте

		/// <summary>
		/// Validation context name that lets a member be saved without a specialty.
		/// </summary>
		public const string CanExistExpertsWithoutSpecialityContext = "CanExistExpertsWithoutSpecialityContext";

        /// <summary>
        /// The default is set before base.Initialize; any value the base assigns to IsMainExpert
        /// then overrides it.
        /// </summary>
        protected override void Initialize()
        {
            this.IsMainExpert.Value = false;
            base.Initialize();
        }

        /// <summary>
        /// Requires an expert, a linked F004 record, a specialty unless the exemption context is
        /// used, and no other member with the same F042 expert.
        /// </summary>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            ValidateErrorsCollection errors = base.InternalValidate(context);

            // Resets F004Expert so it is read fresh from the current F042Trekmp and does not keep
            // a stale value after the expert changed.
            this.ResetField(this.Fields[sipF004Expert].Description);
            if (this.F042Trekmp == null)
            {
                errors[this, sipF042Trekmp] = "Обязательное поле";
            }
            else if (this.GetAttribute(sipF004Expert) == null)
            {
                errors[this, sipF004Expert] = string.Format("У объекта {0} нет связанных записей в {1}", F042Trekmp, sipF004Expert);
            }
            // Compares the exact context string; any other context requires a specialty.
            if (context.Context != CanExistExpertsWithoutSpecialityContext && this.ExpertSpeciality == null)
            {
                errors[this, sipExpertSpeciality] = "Обязательное поле";
            }
            // A missing MedicalRequest is reported as a field error. The error goes on
            // F004Expert, and a duplicate marks only this member, not every matching one.
            if (this.MedicalRequest == null)
            {
                errors[this, sipMedicalRequest] = "Обязательное поле";
            }
            else foreach (MEDICAL_REQUEST_EXPERT me in this.MedicalRequest.MedicalRequestExperts)
            {
                // Equals skips the member itself, so only a second member with the same expert is
                // rejected. Two members with no expert both null and would match.
                if (!BaseObject.Equals(this, me) && BaseObject.Equals(F042Trekmp, me.F042Trekmp))
                {
                    errors[this, sipF004Expert] = "Нельзя повторно добавить эксперта";
                }
            }
            return errors;
        }
    }
}
