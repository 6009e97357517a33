using System;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using System.Runtime.Serialization;
using GEst.Common.Collections;
using GEst.Common.Fields;


namespace IXRARIX.Entities
{
	/// <summary>
	/// Запись файла о преостановке полисов
	/// </summary>
	[Serializable]
	public class STOP_LIST_ITEM : IESDataObject
	{
		/// <summary>
		///  StopListItemID - GUID
		/// </summary>
		public const string aStopListItemID = "StopListItemID";
		/// <summary>
		/// ID
		/// </summary>
		public const string aID = "ID";
		/// <summary>
		/// ENP - GUID
		/// </summary>
		public const string aENP = "ENP";
		/// <summary>
		/// VPOLIC - GUID
		/// </summary>
		public const string aVPOLIC = "VPOLIC";
		/// <summary>
		/// NPOLIC
		/// </summary>
		public const string aNPOLIC = "NPOLIC";
		/// <summary>
		/// SPOLIC
		/// </summary>
		public const string aSPOLIC = "SPOLIC";
		/// <summary>
		/// DBEG
		/// </summary>
		public const string aDBEG = "DBEG";
		/// <summary>
		/// DEND
		/// </summary>
		public const string aDEND = "DEND";
		/// <summary>
		/// DSTOP
		/// </summary>
		public const string aDSTOP = "DSTOP";
		/// <summary>
		/// DDEATH
		/// </summary>
		public const string aDDEATH = "DDEATH";
        /// <summary>
        /// StopListResult
        /// </summary>
        public const string chStopListResult = "StopListResult";
        /// <summary>
        /// Файл о передаче
        /// </summary>
        public const string pStopList = "StopList";
        /// <summary>
        /// Полис
        /// </summary>
        public const string pInsuredPolicy = "InsuredPolicy";
        /// <summary>
        /// Статус записи
        /// </summary>
        public const string pReason = "Reason";

		/// <summary>
		/// Описание компонента "Запись файла о преостановке полисов"
		/// </summary>
		public const string ObjectDescription = "Запись файла о преостановке полисов";

		/// <summary>
		/// Идентификатор компонента
		/// </summary>
		public const string _Entity = "IES.STOP_LIST_ITEM";

		/// <summary>
		/// Конструктор по умолчанию (создает новый компонент, если для данного компонента не существует ни одного объекта,
		/// или возвращает существующий объект), если существуют). Используйте этот конструктор, если хотите получить ссылку на
		/// новый или существующий объект).
		/// </summary>
		public STOP_LIST_ITEM() : base(_Entity)
        {
		}

		/// <summary>
		/// Конструктор используется, как правило, в ходе наследования, для создания нового объекта компонента "Запись файла о преостановке полисов" с другой версией описания.
		/// </summary>
		/// <param name="DataName">Идентификатор объекта в системе</param>
		protected STOP_LIST_ITEM(string DataName) : base(DataName)
        {
		}

		/// <summary>
		/// Создает объект на основе имеющегося описания ObjectDescription, значения первичного ключа FieldPKValue
		/// </summary>
		/// <param name="od">Описание объекта. Может передаваться null, вместо него будет передана версия по умолчанию</param>
		/// <param name="apartment">Рабочая область</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected STOP_LIST_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
		}

		/// <summary>
		/// Использумтся при остановке приложения или расчете итогов
		/// загружает значения из десериалайзера
		/// </summary>
		/// <param name="info">Десериалайзер</param>
		/// <param name="context">Контекст</param>
		protected STOP_LIST_ITEM(SerializationInfo info, StreamingContext context) : base(info, context)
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
            // Must construct STOP_LIST_ITEM and not a base type, because GetInstance casts the
            // factory result straight to STOP_LIST_ITEM.
            return new STOP_LIST_ITEM(od, apartment, pkValue);
        }

        /// <summary>
        /// Протокольный метод для создания объекта по умолчанию
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Keeps the current DataName so the description version is carried over to the default
            // object.
            return new STOP_LIST_ITEM(this.DataName);
        }

        #region Свойства

        /// <summary>
        ///  StopListItemID - GUID
        /// </summary>
        public GuidField StopListItemID
		{
			get { return (GuidField) this.Fields[STOP_LIST_ITEM.aStopListItemID]; }
		}
		/// <summary>
		/// ID
		/// </summary>
		public StringField ID
		{
			get { return (StringField) this.Fields[STOP_LIST_ITEM.aID]; }
		}
		/// <summary>
		/// ENP - GUID
		/// </summary>
		public StringField ENP
		{
			get { return (StringField) this.Fields[STOP_LIST_ITEM.aENP]; }
		}
		/// <summary>
		/// VPOLIC - GUID
		/// </summary>
		public ByteField VPOLIC
		{
			get { return (ByteField) this.Fields[STOP_LIST_ITEM.aVPOLIC]; }
		}
		/// <summary>
		/// NPOLIC
		/// </summary>
		public StringField NPOLIC
		{
			get { return (StringField) this.Fields[STOP_LIST_ITEM.aNPOLIC]; }
		}
		/// <summary>
		/// SPOLIC
		/// </summary>
		public StringField SPOLIC
		{
			get { return (StringField) this.Fields[STOP_LIST_ITEM.aSPOLIC]; }
		}
		/// <summary>
		/// DBEG
		/// </summary>
		public DateTimeField DBEG
		{
			get { return (DateTimeField) this.Fields[STOP_LIST_ITEM.aDBEG]; }
		}
		/// <summary>
		/// DEND
		/// </summary>
		public DateTimeField DEND
		{
			get { return (DateTimeField) this.Fields[STOP_LIST_ITEM.aDEND]; }
		}
		/// <summary>
		/// DSTOP
		/// </summary>
		public DateTimeField DSTOP
		{
			get { return (DateTimeField) this.Fields[STOP_LIST_ITEM.aDSTOP]; }
		}
		/// <summary>
		/// DDEATH
		/// </summary>
		public DateTimeField DDEATH
		{
			get { return (DateTimeField) this.Fields[STOP_LIST_ITEM.aDDEATH]; }
		}
        /// <summary>
        /// StopListResult
        /// </summary>
        public ChoiceField StopListResult
        {
            // Unlike the other getters this one uses the constant without the class prefix; it
            // refers to the same name.
            get { return (ChoiceField) this.Fields[chStopListResult]; }
        }
        /// <summary>
        /// Файл о передаче
        /// </summary>
        public STOP_LIST StopList
        {
            // Getter is null when the item has not been linked to a file.
            get { return (STOP_LIST)this.Fields[STOP_LIST_ITEM.pStopList].Value; }
            set { this.Fields[STOP_LIST_ITEM.pStopList].Value = value; }
        }
        /// <summary>
        /// Полис
        /// </summary>
        public INSURED_POLICY InsuredPolicy
        {
            get { return (INSURED_POLICY)this.Fields[STOP_LIST_ITEM.pInsuredPolicy].Value; }
            set { this.Fields[STOP_LIST_ITEM.pInsuredPolicy].Value = value; }
        }
        /// <summary>
        /// Статус записи
        /// </summary>
        public STOP_LIST_ERROR Reason
        {
            // Reason may be null; GetStyle checks for null before reading Reason.Number in its
            // last branch.
            get { return (STOP_LIST_ERROR)this.Fields[STOP_LIST_ITEM.pReason].Value; }
            set { this.Fields[STOP_LIST_ITEM.pReason].Value = value; }
        }
		#endregion

		#region FACTORY_SUPPORT

		/// <summary>
		/// Возвращает новый экземпляр класса, если isNew = true, или первый найденный экземпляр, если он существует, иначе возвращает значение null
		/// </summary>
		/// <param name="isNew"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static STOP_LIST_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (STOP_LIST_ITEM) BaseObject.GetInstance(_Entity, isNew);

			return (STOP_LIST_ITEM) apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр класса по заданному значению первичного ключа
		/// </summary>
		/// <param name="primaryKey"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static STOP_LIST_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (STOP_LIST_ITEM) BaseObject.GetInstance(_Entity, primaryKey);

			return (STOP_LIST_ITEM) apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region StepInfo

		/// <summary>
		/// StepString для свойства StopListItemID
		/// </summary>
		public static readonly StepString siaStopListItemID = new StepString("StopListItemID");
		/// <summary>
		/// StepString для свойства ID
		/// </summary>
		public static readonly StepString siaID = new StepString("ID");
		/// <summary>
		/// StepString для свойства ENP
		/// </summary>
		public static readonly StepString siaENP = new StepString("ENP");
		/// <summary>
		/// StepString для свойства VPOLIC
		/// </summary>
		public static readonly StepString siaVPOLIC = new StepString("VPOLIC");
		/// <summary>
		/// StepString для свойства NPOLIC
		/// </summary>
		public static readonly StepString siaNPOLIC = new StepString("NPOLIC");
		/// <summary>
		/// StepString для свойства SPOLIC
		/// </summary>
		public static readonly StepString siaSPOLIC = new StepString("SPOLIC");
		/// <summary>
		/// StepString для свойства DBEG
		/// </summary>
		public static readonly StepString siaDBEG = new StepString("DBEG");
		/// <summary>
		/// StepString для свойства DEND
		/// </summary>
		public static readonly StepString siaDEND = new StepString("DEND");
		/// <summary>
		/// StepString для свойства DSTOP
		/// </summary>
		public static readonly StepString siaDSTOP = new StepString("DSTOP");
		/// <summary>
		/// StepString для свойства DDEATH
		/// </summary>
		public static readonly StepString siaDDEATH = new StepString("DDEATH");
        /// <summary>
        /// StepChoice для свойства StopListResult
        /// </summary>
        public static readonly StepString sichStopListResult = new StepString("StopListResult");
        /// <summary>
        /// StepObject для свойства StopList
        /// </summary>
        public static readonly StepString sipStopList = new StepString("StopList");
        /// <summary>
        /// StepObject для свойства InsuredPolicy
        /// </summary>
        public static readonly StepString sipInsuredPolicy = new StepString("InsuredPolicy");
        /// <summary>
        /// StepObject для свойства Reason
        /// </summary>
        public static readonly StepString sipReason = new StepString("Reason");

        #endregion

        #region CHOICES

        /// <summary>
        /// Allowed StopListResult codes; GetStyle treats 0 as cancelled, 1 as suspended and 2 as
        /// resumed.
        /// </summary>
        public static class _StopListResult
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }

        #endregion

        /// <summary>
        /// Asks for the fields GetStyle reads to be loaded along with the object when styles are
        /// computed, so the colour can be chosen without extra loading.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            var result = base.GetRequiredAttributes(context);

            if(context is StyleContext)
            {
                result.Add(STOP_LIST_ITEM.sipInsuredPolicy);
                result.Add(STOP_LIST_ITEM.sichStopListResult);
                // A path through Reason to its Number, since GetStyle looks up
                // Reason.Number.Value.
                result.Add(new Path(STOP_LIST_ITEM.sipReason, STOP_LIST_ERROR.siaNumber));
            }

            return result;
        }

        #region STYLES

        public override string GetStyle(string styleType, string context)
        {
            // Order matters: a missing policy gives red before the result is looked at, a set
            // result decides next, and only when the result is empty is the Reason number checked
            // against the settings.
            if(styleType == "COLOR_TYPE")
                if(InsuredPolicy == null)
                {
                    return "BGRED";
                }
                else if(StopListResult.IsNull == false)
                {   //1 - Приостановлен, 2 - Возобновлен, 0 - отменен
                    // Result 0 means cancelled and is shown dark gray; results 1 and 2 are green.
                    // Any other value gives no colour here and falls through to the base style.
                    if(StopListResult.Value == 0) //отменен
                        return "DARKGRAY";

                    if(StopListResult.Value == 1 || StopListResult.Value == 2)
                        return "BGGREEN";
                }
                else
                {
                    // Light blue only when the Reason number is a key in the company settings for
                    // the direction from the RSP to the company; otherwise the base style applies.
                    if (Reason != null && LocalConfiguration.GetCompanyStopListSettings(StopListDirectionEnum.FromRspToCompany).ContainsKey(Reason.Number.Value))
                        return "BGLIGHTBLUE";
                }

            // Reached for any other style type and for every case above that did not return.
            return base.GetStyle(styleType, context);
        }
        #endregion
    }
}
