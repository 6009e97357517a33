using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Прикрепление к медицинскому работнику
	/// </summary>
	[Serializable]
	public class DOCTOR_ATTACHMENT : IESDataObject
	{
		/// <summary>
		///  DoctorAttachmentID - GUID
		/// </summary>
		public const string aDoctorAttachmentID = "DoctorAttachmentID";
		/// <summary>
		///  ENP - GUID
		/// </summary>
		public const string aENP = "ENP";
		/// <summary>
		/// SNILS
		/// </summary>
		public const string aSNILS = "SNILS";
		/// <summary>
		/// Дата прикрепления
		/// </summary>
		public const string aAttachmentDate = "AttachmentDate";
        /// <summary>
        /// Медицинское учреждение
        /// </summary>
        public const string pMO = "MO";

        /// <summary>
        /// Описание компонента "Прикрепление к медицинскому работнику"
        /// </summary>
        public const string ObjectDescription = "Прикрепление к медицинскому работнику";

        /// <summary>
        /// Идентификатор компонента
        /// </summary>
        public const string _Entity = "IES.DOCTOR_ATTACHMENT";

		/// <summary>
		/// Конструктор по умолчанию (создает новый компонент, если для данного компонента не существует ни одного объекта,
		/// или возвращает существующий объект), если существуют). Используйте этот конструктор, если хотите получить ссылку на
		/// новый или существующий объект).
		/// </summary>
		public DOCTOR_ATTACHMENT() : base(_Entity)
        {
		}

		/// <summary>
		/// Конструктор используется, как правило, в ходе наследования, для создания нового объекта компонента "Прикрепление к медицинскому работнику" с другой версией описания.
		/// </summary>
		/// <param name="DataName">Идентификатор объекта в системе</param>
		protected DOCTOR_ATTACHMENT(string DataName) : base(DataName)
        {
		}

		/// <summary>
		/// Создает объект на основе имеющегося описания ObjectDescription, значения первичного ключа FieldPKValue
		/// </summary>
		/// <param name="od">Описание объекта. Может передаваться null, вместо него будет передана версия по умолчанию</param>
		/// <param name="apartment">Рабочая область</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected DOCTOR_ATTACHMENT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
		}

		/// <summary>
		/// Использумтся при остановке приложения или расчете итогов
		/// загружает значения из десериалайзера
		/// </summary>
		/// <param name="info">Десериалайзер</param>
		/// <param name="context">Контекст</param>
		protected DOCTOR_ATTACHMENT(SerializationInfo info, StreamingContext context) : base(info, context)
        {
		}

		/// <summary>
		/// Протокольный метод для создания объекта с заданным описанием и значением ключа
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns DOCTOR_ATTACHMENT so the typed factory casts succeed.
            return new DOCTOR_ATTACHMENT(od, apartment, pkValue);
        }

        /// <summary>
        /// Протокольный метод для создания объекта по умолчанию
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Keeps DataName so the description version survives default creation.
            return new DOCTOR_ATTACHMENT(this.DataName);
        }

        #region Свойства

        /// <summary>
        ///  DoctorAttachmentID - GUID
        /// </summary>
        public GuidField DoctorAttachmentID
		{
			get { return (GuidField) this.Fields[DOCTOR_ATTACHMENT.aDoctorAttachmentID]; }
		}
		/// <summary>
		///  ENP - GUID
		/// </summary>
		public StringField ENP
		{
			get { return (StringField) this.Fields[DOCTOR_ATTACHMENT.aENP]; }
		}
		/// <summary>
		/// SNILS
		/// </summary>
		public StringField SNILS
		{
			get { return (StringField) this.Fields[DOCTOR_ATTACHMENT.aSNILS]; }
		}
		/// <summary>
		/// Дата прикрепления
		/// </summary>
		public DateTimeField AttachmentDate
		{
			get { return (DateTimeField) this.Fields[DOCTOR_ATTACHMENT.aAttachmentDate]; }
		}
        /// <summary>
        /// Медицинское учреждение
        /// </summary>
        public F003_MO MO
        {
            // Null when no medical organisation is linked; the setter stores the reference in the
            // field's Value.
            get { return (F003_MO)this.Fields[DOCTOR_ATTACHMENT.pMO].Value; }
            set { this.Fields[DOCTOR_ATTACHMENT.pMO].Value = value; }
        }
        #endregion

        #region FACTORY_SUPPORT

        /// <summary>
        /// Возвращает новый экземпляр класса, если isNew = true, или первый найденный экземпляр, если он существует, иначе возвращает значение null
        /// </summary>
        /// <param name="isNew"></param>
        /// <param name="apartment"></param>
        /// <returns></returns>
        public static DOCTOR_ATTACHMENT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment falls back to the shared factory; otherwise the object lives in the
			// given apartment.
			if(apartment == null)
				return (DOCTOR_ATTACHMENT) BaseObject.GetInstance(_Entity, isNew);

			return (DOCTOR_ATTACHMENT) apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр класса по заданному значению первичного ключа
		/// </summary>
		/// <param name="primaryKey"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static DOCTOR_ATTACHMENT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (DOCTOR_ATTACHMENT) BaseObject.GetInstance(_Entity, primaryKey);

			return (DOCTOR_ATTACHMENT) apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region StepInfo

		/// <summary>
		/// StepString для свойства DoctorAttachmentID
		/// </summary>
		public static readonly StepString siaDoctorAttachmentID = new StepString("DoctorAttachmentID");
		/// <summary>
		/// StepString для свойства ENP
		/// </summary>
		public static readonly StepString siaENP = new StepString("ENP");
		/// <summary>
		/// StepString для свойства SNILS
		/// </summary>
		public static readonly StepString siaSNILS = new StepString("SNILS");
		/// <summary>
		/// StepString для свойства AttachmentDate
		/// </summary>
		public static readonly StepString siaAttachmentDate = new StepString("AttachmentDate");
        /// <summary>
        /// StepObject для свойства MO
        /// </summary>
        public static readonly StepString sipMO = new StepString("MO");

        #endregion
    }
}
