using System;
using System.Runtime.Serialization;

using __n3bc8671d28339bdca1440b46;
using __nc5b769568b2452f55dc268ed;
using __ne48c0643124cfecc19c98cff;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Medical.Billing;
using Runtime2;

namespace FmoClaims
{
    #region РАЗДЕЛ ГЕНЕРИРУЕМЫЙ КОДОГЕНЕРАТОРОМ! РЕДАКТИРОВАТЬ ЗАПРЕЩЕНО!

    #region IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED(Удовлетворение)

    [Serializable]
    public class AccomplishedClaimCase : AccomplishedCaseInvoice
    {
        public static readonly FieldName IdCaseLinkField;
        public static readonly FieldName IdCaseMisField;
        public static readonly FieldName AdrGarField;
        public static readonly FieldName AdrNameField;
        public static readonly FieldName IsPrervField;
        public static readonly FieldName KoefPrervField;
        public static readonly FieldName KoefPrivField;
        public static readonly FieldName KoefSpecField;
        public static readonly FieldName SredNfzField;
        public static readonly FieldName KoefDField;

        public AccomplishedClaimCase() : base("IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED") { }

        protected AccomplishedClaimCase(string DataName) : base(DataName) { }

        protected AccomplishedClaimCase(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected AccomplishedClaimCase(SerializationInfo info, StreamingContext context) : base(info, context) { }

        protected override EntityInstance CreateWithKey(ObjectDefinition f, Session s, object ap)
        {
            return new AccomplishedClaimCase(f, s, ap);
        }

        protected override EntityInstance CloneRecord()
        {
            return new AccomplishedClaimCase(EntityHelper.osj(this));
        }

        #region Объявление доступа к свойствам и методам объекта

        /// <summary>
        /// Ссылка на поле: "Ссылка на законченный случай" (IDCASE_LINK). 
        /// </summary>
        public TextValue IdCaseLink()
        {
            return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDCASE_LINK");
        }

        /// <summary>
        /// Ссылка на поле: "Ссылка на случай в МИС" (IDCASE_MIS). 
        /// </summary>
        public TextValue IdCaseMis()
        {
            return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDCASE_MIS");
        }

        /// <summary>
        /// Ссылка на поле: "Код щади" (ADR_GAR). 
        /// </summary>
        public TextValue AdrGar()
        {
            return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ADR_GAR");
        }

        /// <summary>
        /// Ссылка на поле: "Адрес" (ADR_NAME). 
        /// </summary>
        public TextValue AdrName()
        {
            return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ADR_NAME");
        }

        /// <summary>
        /// Ссылка на поле: "Признак прерванного случая" (IS_PRERV). 
        /// </summary>
        public FlagValue IsPrerv()
        {
            return (FlagValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IS_PRERV");
        }

        /// <summary>
        /// Ссылка на поле: "Коэф. за прерванный случай" (KOEF_PRERV). 
        /// </summary>
        public MoneyValue KoefPrerv()
        {
            return (MoneyValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "KOEF_PRERV");
        }

        /// <summary>
        /// Ссылка на поле: "Коэф. за повышеную трудоемкость" (KOEF_PRIV). 
        /// </summary>
        public MoneyValue KoefPriv()
        {
            return (MoneyValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "KOEF_PRIV");
        }

        /// <summary>
        /// Ссылка на поле: "Коэф. за специфику, применима для стоматологии" (KOEF_SPEC). 
        /// </summary>
        public MoneyValue KoefSpec()
        {
            return (MoneyValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "KOEF_SPEC");
        }

        /// <summary>
        /// Ссылка на поле: "Ссылка на среднедушевые нормативы финансирования" (SRED_NFZ). 
        /// </summary>
        public MoneyValue SredNfz()
        {
            return (MoneyValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SRED_NFZ");
        }

        /// <summary>
        /// Ссылка на поле: "Коэф.дифференциации" (KOEF_D). 
        /// </summary>
        public MoneyValue KoefD()
        {
            return (MoneyValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "KOEF_D");
        }

		#endregion

        #region Статические методы

		/// <summary>
		/// Создает новый объект с типом данных IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED
		/// </summary>
		/// <param name="fromBase">True - если надо создать связанные объекты в базе данных, иначе false</param>
		/// <param name="apartment">Подразделение</param>
		/// <returns>Новый объект с типом данных IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED</returns>
		public static AccomplishedClaimCase Create16(bool fromBase = true, Session apartment = null)
		{
		    if (apartment == null)
		        return (AccomplishedClaimCase)
					EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED", fromBase);
			return (AccomplishedClaimCase)
				EntityLoader.a3d150697eda48e7a22563eaa05ab009(apartment, "IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED", fromBase);
		}

        /// <summary>
        /// Создает ссылку на тип типа данных IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED
        /// </summary>
        /// <param name="pkValue">Первичный ключ</param>
        /// <param name="apartment">Подразделение</param>
        /// <returns>Ссылка на тип данных IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED</returns>
        public static AccomplishedClaimCase FromObject(object pkValue, Session apartment = null)
        {
            if (apartment == null)
				return (AccomplishedClaimCase)
					EntityCreator.osz("IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED", pkValue);
		    return (AccomplishedClaimCase)
		            EntityFinder.ffbfc478bcc8460195cfd426f769bd60(apartment, "IXRARIX.FMO_SCHET_SLUCH_ACCOMPLISHED", pkValue);
		}

        #endregion

        static AccomplishedClaimCase()
        {
            IdCaseLinkField = new FieldName("IDCASE_LINK");
            IdCaseMisField = new FieldName("IDCASE_MIS");
            AdrGarField = new FieldName("ADR_GAR");
            AdrNameField = new FieldName("ADR_NAME");
            IsPrervField = new FieldName("IS_PRERV");
            KoefPrervField = new FieldName("KOEF_PRERV");
            KoefPrivField = new FieldName("KOEF_PRIV");
            KoefSpecField = new FieldName("KOEF_SPEC");
            SredNfzField = new FieldName("SRED_NFZ");
            KoefDField = new FieldName("KOEF_D");
        }
    }

    #endregion

    #endregion
}
