using System;
using System.Runtime.Serialization;

using __ne48c0643124cfecc19c98cff;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Invoicing.Accounts;
using Records;
using Runtime2;

namespace FmoClaimEntries
{
    #region РАЗДЕЛ ГЕНЕРИРУЕМЫЙ КОДОГЕНЕРАТОРОМ! РЕДАКТИРОВАТЬ ЗАПРЕЩЕНО!

    #region IXRARIX.FMO_SCHET_ZAP(Данные о законченном случае)

    [Serializable]
    public class ClaimEntry : InvoiceRecord
    {
        public static readonly FieldName FmoTypeField;
        public static readonly FieldName SnPolisField;
        public static readonly FieldName FmoNprField;

        public ClaimEntry() : base("IXRARIX.FMO_SCHET_ZAP") { }

        protected ClaimEntry(string DataName) : base(DataName) { }

        protected ClaimEntry(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected ClaimEntry(SerializationInfo info, StreamingContext context) : base(info, context) { }

        protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap)
        {
            return new ClaimEntry(f, s, ap);
        }

        protected override EntityInstance CreateCopy()
        {
            return new ClaimEntry(EntityHelper.osj(this));
        }

        #region Объявление доступа к свойствам и методам объекта

        /// <summary>
        /// Ссылка на поле: "Код типа ФМО" (FMO_TYPE). 
        /// </summary>
        public TextValue FmoType()
        {
            return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FMO_TYPE");
        }

        /// <summary>
        /// Ссылка на поле: "Номер ФМО" (SNPOLIS). 
        /// </summary>
        public TextValue SnPolis()
        {
            return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SNPOLIS");
        }

        /// <summary>
        /// Ссылка на объект, указанный в поле FmoNpr.
        /// </summary>
        public FmoNpr GetFmoNpr()
        {
            return (FmoNpr)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FmoNpr"));
        }

        /// <summary>
        /// Присваивает ссылку на объект в поле FmoNpr. 
        /// </summary>
        /// <param name="value">Ссылка на объект</param>
        public void SetFmoNpr(FmoNpr value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FmoNpr"), value);
        }

		#endregion

        #region Статические методы

		/// <summary>
		/// Создает новый объект с типом данных IXRARIX.FMO_SCHET_ZAP
		/// </summary>
		/// <param name="fromBase">True - если надо создать связанные объекты в базе данных, иначе false</param>
		/// <param name="apartment">Подразделение</param>
		/// <returns>Новый объект с типом данных IXRARIX.FMO_SCHET_ZAP</returns>
		public static ClaimEntry Create8(bool fromBase = true, Session apartment = null)
		{
		    if (apartment == null)
		        return (ClaimEntry)
					EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.FMO_SCHET_ZAP", fromBase);
			return (ClaimEntry)
				EntityLoader.a3d150697eda48e7a22563eaa05ab009(apartment, "IXRARIX.FMO_SCHET_ZAP", fromBase);
		}

        /// <summary>
        /// Создает ссылку на тип типа данных IXRARIX.FMO_SCHET_ZAP
        /// </summary>
        /// <param name="pkValue">Первичный ключ</param>
        /// <param name="apartment">Подразделение</param>
        /// <returns>Ссылка на тип данных IXRARIX.FMO_SCHET_ZAP</returns>
        public static ClaimEntry FromObject(object pkValue, Session apartment = null)
        {
            if (apartment == null)
				return (ClaimEntry)
					EntityCreator.osz("IXRARIX.FMO_SCHET_ZAP", pkValue);
		    return (ClaimEntry)
		            EntityFinder.ffbfc478bcc8460195cfd426f769bd60(apartment, "IXRARIX.FMO_SCHET_ZAP", pkValue);
		}

        #endregion

        static ClaimEntry()
        {
            FmoTypeField = new FieldName("FMO_TYPE");
            SnPolisField = new FieldName("SNPOLIS");
            FmoNprField = new FieldName("FmoNpr");
        }
    }

    #endregion

    #endregion
}
