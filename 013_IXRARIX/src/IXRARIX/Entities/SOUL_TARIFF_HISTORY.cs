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
   /// Размер годового подушевого финансирования - история изменений
   /// </summary>
   [Serializable]
   public class SOUL_TARIFF_HISTORY : IESDataObject
   {
      #region Метаданные

       // Статические переменные для имен полей
       /// <summary>
       /// Уникальный идентификатор
       /// </summary>
       public const string aSoulTariffID = "SoulTariffID";
       /// <summary>
       /// Значение тарифа
       /// </summary>
       public const string aTariff = "Tariff";
       /// <summary>
       /// Дата начала действия
       /// </summary>
       public const string aDateBegin = "DateBegin";
       /// <summary>
       /// Номер записи
       /// </summary>
       public const string aHistoryID = "HistoryID";
       /// <summary>
       /// Вид изменения
       /// </summary>
       public const string pChangeType = "ChangeType";
       /// <summary>
       /// Reference key for the Changeset record that groups this tariff change with others.
       /// </summary>
       public const string pChangeset = "Changeset";

      /// <summary>
      /// Caption of the entity. It matches the class summary text.
      /// </summary>
      public const string ObjectDescription = "Размер годового подушевого финансирования - история изменений";
      /// <summary>
      /// Metadata class name used by GetInstance. It must equal the literal passed to the base in
      /// the public constructor.
      /// </summary>
      public const string _Entity = "IES.SOUL_TARIFF_HISTORY";

      #endregion

      #region Конструкторы

      /// <summary>Создает новый объект класса SOUL_TARIFF_HISTORY</summary>
      public SOUL_TARIFF_HISTORY()
         : base("IES.SOUL_TARIFF_HISTORY") { }
      ///<summary>
      /// Создает объект по мета-классу dataName
      ///</summary>
      ///<param name="dataName">Мета-класс создаваемого объекта</param>
      protected SOUL_TARIFF_HISTORY(string dataName)
         : base(dataName) { }
      ///<summary>
      /// Создает объект структуры objectDescription, с данными из строки таблицы, 
      /// которая идентифицируется первичным ключом pkValue
      ///</summary>
      ///<param name="objectDescription">Структура объекта</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data</param>
      ///<param name="pkValue">первичный ключ таблицы в базе данных</param>
      protected SOUL_TARIFF_HISTORY(IObjectDescription objectDescription, Apartment apartment, object pkValue)
         : base(objectDescription, apartment, pkValue) { }
      /// <summary>
      /// Создает объект по мета-классу dataName и структуре таблицы соответствующей ему
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected SOUL_TARIFF_HISTORY(SerializationInfo info, StreamingContext context)
         : base(info, context) { }

      /// <summary>
      /// Base-class factory hook. It returns this concrete type so the casts in GetInstance
      /// succeed.
      /// </summary>
      protected override BaseObject KernelGetObject(IObjectDescription objectDescription, Apartment apartment, object pkValue)
      {
         return new SOUL_TARIFF_HISTORY(objectDescription, apartment, pkValue);
      }
      /// <summary>
      /// Blank object that keeps this instance's DataName rather than the fixed entity name.
      /// </summary>
      protected override BaseObject KernelGetObject()
      {
         return new SOUL_TARIFF_HISTORY(this.DataName);
      }
      #endregion Конструкторы
      #region Поля

       /// <summary>
       /// Уникальный идентификатор
       /// </summary>
       public GuidField SoulTariffID
       {
           // Guid identifier of the tariff record. HistoryID numbers the individual history rows.
           get { return (GuidField)this.Fields[aSoulTariffID]; }
       }
       /// <summary>
       /// Значение тарифа
       /// </summary>
       public DecimalField Tariff
       {
           // Tariff amount as a decimal field. No range is enforced here.
           get { return (DecimalField)this.Fields[aTariff]; }
       }
       /// <summary>
       /// Дата начала действия
       /// </summary>
       public DateTimeField DateBegin
       {
           // Start date from which this tariff value applies.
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
       /// Вид изменения
       /// </summary>
       public ENUMS ChangeType
       {
           get { return (ENUMS)Fields[pChangeType].Value; }
           set{ Fields[pChangeType].Value = value; }
       }
       /// <summary>
       /// Setting this reference assigns the row to a change set. Nothing here validates it.
       /// </summary>
       public CHANGESET Changeset
       {
           get { return (CHANGESET)Fields[pChangeset].Value; }
           set{ Fields[pChangeset].Value = value; }
       }
      #endregion Поля
      #region Статические методы

      ///<summary>
      /// Создает новый объект SOUL_TARIFF_HISTORY
      ///</summary>
      ///<param name="isNew">Устанавливает статус создаваемого объекта.</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static SOUL_TARIFF_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
      {
          // A null apartment sends creation to the base class default. Otherwise the given
          // apartment builds the object.
          if (apartment==null)
              return (SOUL_TARIFF_HISTORY)BaseObject.GetInstance(_Entity, isNew);
          else
              return (SOUL_TARIFF_HISTORY)apartment.GetInstance(_Entity, isNew);
      }
      ///<summary>
      /// Создает экземпляр SOUL_TARIFF_HISTORY
      ///</summary>
      ///<param name="primaryKey">первичный ключ объекта, idField - имя поля первичного ключа, idField тип = int</param>      
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static SOUL_TARIFF_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
      {
          // The primary key is passed untyped to the apartment or base lookup. A bool argument
          // binds to the other overload.
          if (apartment==null)
              return (SOUL_TARIFF_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
          else
              return (SOUL_TARIFF_HISTORY)apartment.GetInstance(_Entity, primaryKey);
      }
      #endregion Статические методы
      #region StepInfo

      /// <summary>
      /// Query step strings, one per field constant. Renaming a constant changes the path these
      /// steps produce.
      /// </summary>
      public static readonly StepString siaSoulTariffID = new StepString(aSoulTariffID);
      public static readonly StepString siaTariff = new StepString(aTariff);
      public static readonly StepString siaDateBegin = new StepString(aDateBegin);
      public static readonly StepString siaHistoryID = new StepString(aHistoryID);
      public static readonly StepString sipChangeType = new StepString(pChangeType);
      public static readonly StepString sipChangeset = new StepString(pChangeset);

      #endregion StepInfo
    }
}
