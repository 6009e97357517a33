using System;
using System.Runtime.Serialization;
using RaldaVia.Entities;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
   /// <summary>
   /// Тарифное соглашение - история изменений
   /// </summary>
   [Serializable]
   public class TARIFF_AGREEMENT_HISTORY : IESDataObject
   {
      #region Метаданные

       // Статические переменные для имен полей
       /// <summary>
       /// Внутренний идентификатор
       /// </summary>
       public const string aTariffAgreementID = "TariffAgreementID";
       /// <summary>
       /// Номер тарифного соглашения
       /// </summary>
       public const string aCode = "Code";
       /// <summary>
       /// Наименование
       /// </summary>
       public const string aName = "Name";
       /// <summary>
       /// Дата начала действия
       /// </summary>
       public const string aDateBegin = "DateBegin";
       /// <summary>
       /// Номер записи
       /// </summary>
       public const string aHistoryID = "HistoryID";
       /// <summary>
       /// Reference key for the tariff section tied to this agreement version.
       /// </summary>
       public const string pTariffSection = "TariffSection";
       /// <summary>
       /// Вид изменения
       /// </summary>
       public const string pChangeType = "ChangeType";
       /// <summary>
       /// Reference key for the change set this history row belongs to.
       /// </summary>
       public const string pChangeset = "Changeset";

      /// <summary>
      /// Caption of the entity, equal to the class summary text.
      /// </summary>
      public const string ObjectDescription = "Тарифное соглашение - история изменений";
      /// <summary>
      /// Metadata class name. GetInstance and the public constructor both depend on this string.
      /// </summary>
      public const string _Entity = "IES.TARIFF_AGREEMENT_HISTORY";

      #endregion

      #region Конструкторы

      /// <summary>Создает новый объект класса TARIFF_AGREEMENT_HISTORY</summary>
      public TARIFF_AGREEMENT_HISTORY()
         : base("IES.TARIFF_AGREEMENT_HISTORY") { }
      ///<summary>
      /// Создает объект по мета-классу dataName
      ///</summary>
      ///<param name="dataName">Мета-класс создаваемого объекта</param>
      protected TARIFF_AGREEMENT_HISTORY(string dataName)
         : base(dataName) { }
      ///<summary>
      /// Создает объект структуры objectDescription, с данными из строки таблицы, 
      /// которая идентифицируется первичным ключом pkValue
      ///</summary>
      ///<param name="objectDescription">Структура объекта</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data</param>
      ///<param name="pkValue">первичный ключ таблицы в базе данных</param>
      protected TARIFF_AGREEMENT_HISTORY(IObjectDescription objectDescription, Apartment apartment, object pkValue)
         : base(objectDescription, apartment, pkValue) { }
      /// <summary>
      /// Создает объект по мета-классу dataName и структуре таблицы соответствующей ему
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected TARIFF_AGREEMENT_HISTORY(SerializationInfo info, StreamingContext context)
         : base(info, context) { }

      /// <summary>
      /// Factory hook the base class calls. It must construct this concrete type.
      /// </summary>
      protected override BaseObject KernelGetObject(IObjectDescription objectDescription, Apartment apartment, object pkValue)
      {
         return new TARIFF_AGREEMENT_HISTORY(objectDescription, apartment, pkValue);
      }
      /// <summary>
      /// Makes an empty instance under the current DataName, which keeps the meta-class of a
      /// subclass.
      /// </summary>
      protected override BaseObject KernelGetObject()
      {
         return new TARIFF_AGREEMENT_HISTORY(this.DataName);
      }
      #endregion Конструкторы
      #region Поля

       /// <summary>
       /// Внутренний идентификатор
       /// </summary>
       public GuidField TariffAgreementID
       {
           // Guid of the agreement. The same agreement can appear on several history rows, told
           // apart by HistoryID.
           get { return (GuidField)this.Fields[aTariffAgreementID]; }
       }
       /// <summary>
       /// Номер тарифного соглашения
       /// </summary>
       public StringField Code
       {
           // Agreement number, stored as a string, so any leading zeros or letters are kept.
           get { return (StringField)this.Fields[aCode]; }
       }
       /// <summary>
       /// Наименование
       /// </summary>
       public StringField Name
       {
           get { return (StringField)this.Fields[aName]; }
       }
       /// <summary>
       /// Дата начала действия
       /// </summary>
       public DateTimeField DateBegin
       {
           get { return (DateTimeField)this.Fields[aDateBegin]; }
       }
       /// <summary>
       /// Номер записи
       /// </summary>
       public IntField HistoryID
       {
           get { return (IntField)this.Fields[aHistoryID]; }
       }
      /// <summary>
      /// Reference to the tariff section. The setter writes straight to the field.
      /// </summary>
      public TARIFF_SECTION TariffSection
       {
           get { return (TARIFF_SECTION)Fields[pTariffSection].Value; }
           set{ Fields[pTariffSection].Value = value; }
       }
       /// <summary>
       /// Вид изменения
       /// </summary>
       public ENUMS ChangeType
       {
           get { return (ENUMS)Fields[pChangeType].Value; }
           set{ Fields[pChangeType].Value = value; }
       }
       /// <summary>
       /// The Changeset reference groups this row with others saved in the same change.
       /// </summary>
       public CHANGESET Changeset
       {
           get { return (CHANGESET)Fields[pChangeset].Value; }
           set{ Fields[pChangeset].Value = value; }
       }
      #endregion Поля
      #region Статические методы

      ///<summary>
      /// Создает новый объект TARIFF_AGREEMENT_HISTORY
      ///</summary>
      ///<param name="isNew">Устанавливает статус создаваемого объекта.</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static TARIFF_AGREEMENT_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
      {
          // A null apartment uses the base class default. Otherwise the object is created in the
          // given apartment.
          if (apartment==null)
              return (TARIFF_AGREEMENT_HISTORY)BaseObject.GetInstance(_Entity, isNew);
          else
              return (TARIFF_AGREEMENT_HISTORY)apartment.GetInstance(_Entity, isNew);
      }
      ///<summary>
      /// Создает экземпляр TARIFF_AGREEMENT_HISTORY
      ///</summary>
      ///<param name="primaryKey">первичный ключ объекта, idField - имя поля первичного ключа, idField тип = int</param>      
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static TARIFF_AGREEMENT_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
      {
          // Loads by primary key. A bool key binds to the isNew overload instead.
          if (apartment==null)
              return (TARIFF_AGREEMENT_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
          else
              return (TARIFF_AGREEMENT_HISTORY)apartment.GetInstance(_Entity, primaryKey);
      }
      #endregion Статические методы
      #region StepInfo

      /// <summary>
      /// Step strings built from the field constants for query paths.
      /// </summary>
      public static readonly StepString siaTariffAgreementID = new StepString(aTariffAgreementID);
      public static readonly StepString siaCode = new StepString(aCode);
      public static readonly StepString siaName = new StepString(aName);
      public static readonly StepString siaDateBegin = new StepString(aDateBegin);
      public static readonly StepString siaHistoryID = new StepString(aHistoryID);
      /// <summary>
      /// Step through the TariffSection reference.
      /// </summary>
      public static readonly StepString sipTariffSection = new StepString(pTariffSection);
      public static readonly StepString sipChangeType = new StepString(pChangeType);
      public static readonly StepString sipChangeset = new StepString(pChangeset);

      #endregion StepInfo
    }
}
