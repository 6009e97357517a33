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
   /// Группа тарифов - история изменений
   /// </summary>
   [Serializable]
   public class TARIFF_GROUP_HISTORY : IESDataObject
   {
      #region Метаданные

       // Статические переменные для имен полей
       /// <summary>
       /// Уникальный идентификатор
       /// </summary>
       public const string aTariffGroupID = "TariffGroupID";
       /// <summary>
       /// Наименование
       /// </summary>
       public const string aName = "Name";
       /// <summary>
       /// Приоритет
       /// </summary>
       public const string aPriority = "Priority";
       /// <summary>
       /// Условие
       /// </summary>
       public const string aCondition = "Condition";
       /// <summary>
       /// Базовое условие
       /// </summary>
       public const string aBaseCondition = "BaseCondition";
       /// <summary>
       /// Путь к данным
       /// </summary>
       public const string aEntPath = "EntPath";
       /// <summary>
       /// Номер записи
       /// </summary>
       public const string aHistoryID = "HistoryID";
       /// <summary>
       /// Тарифное соглашение
       /// </summary>
       public const string pTariffAgreement = "TariffAgreement";
       /// <summary>
       /// Reference key for the ENTITIES record this group applies to.
       /// </summary>
       public const string pEntities = "Entities";
       /// <summary>
       /// Вид изменения
       /// </summary>
       public const string pChangeType = "ChangeType";
       /// <summary>
       /// Change-set reference key shared by all the history entities here.
       /// </summary>
       public const string pChangeset = "Changeset";

      /// <summary>
      /// Caption of the entity, equal to the class summary.
      /// </summary>
      public const string ObjectDescription = "Группа тарифов - история изменений";
      /// <summary>
      /// Metadata class name, repeated as a literal in the public constructor. Keep both equal.
      /// </summary>
      public const string _Entity = "IES.TARIFF_GROUP_HISTORY";

      #endregion

      #region Конструкторы

      /// <summary>Создает новый объект класса TARIFF_GROUP_HISTORY</summary>
      public TARIFF_GROUP_HISTORY()
         : base("IES.TARIFF_GROUP_HISTORY") { }
      ///<summary>
      /// Создает объект по мета-классу dataName
      ///</summary>
      ///<param name="dataName">Мета-класс создаваемого объекта</param>
      protected TARIFF_GROUP_HISTORY(string dataName)
         : base(dataName) { }
      ///<summary>
      /// Создает объект структуры objectDescription, с данными из строки таблицы, 
      /// которая идентифицируется первичным ключом pkValue
      ///</summary>
      ///<param name="objectDescription">Структура объекта</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data</param>
      ///<param name="pkValue">первичный ключ таблицы в базе данных</param>
      protected TARIFF_GROUP_HISTORY(IObjectDescription objectDescription, Apartment apartment, object pkValue)
         : base(objectDescription, apartment, pkValue) { }
      /// <summary>
      /// Создает объект по мета-классу dataName и структуре таблицы соответствующей ему
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected TARIFF_GROUP_HISTORY(SerializationInfo info, StreamingContext context)
         : base(info, context) { }

      /// <summary>
      /// Factory hook used by the base class to materialise rows of this type.
      /// </summary>
      protected override BaseObject KernelGetObject(IObjectDescription objectDescription, Apartment apartment, object pkValue)
      {
         return new TARIFF_GROUP_HISTORY(objectDescription, apartment, pkValue);
      }
      /// <summary>
      /// Blank object under this instance's DataName.
      /// </summary>
      protected override BaseObject KernelGetObject()
      {
         return new TARIFF_GROUP_HISTORY(this.DataName);
      }
      #endregion Конструкторы
      #region Поля

       /// <summary>
       /// Уникальный идентификатор
       /// </summary>
       public GuidField TariffGroupID
       {
           // Guid of the tariff group. History rows for one group share it and differ by
           // HistoryID.
           get { return (GuidField)this.Fields[aTariffGroupID]; }
       }
       /// <summary>
       /// Наименование
       /// </summary>
       public StringField Name
       {
           get { return (StringField)this.Fields[aName]; }
       }
       /// <summary>
       /// Приоритет
       /// </summary>
       public IntField Priority
       {
           // Integer priority of the group. It is stored only; this class does not order anything
           // by it.
           get { return (IntField)this.Fields[aPriority]; }
       }
       /// <summary>
       /// Условие
       /// </summary>
       public StringField Condition
       {
           // The condition is stored as plain text. Its syntax is not checked here.
           get { return (StringField)this.Fields[aCondition]; }
       }
       /// <summary>
       /// Базовое условие
       /// </summary>
       public StringField BaseCondition
       {
           // Base condition, also stored as text, separately from Condition.
           get { return (StringField)this.Fields[aBaseCondition]; }
       }
       /// <summary>
       /// Путь к данным
       /// </summary>
       public StringField EntPath
       {
           // Data path string that goes with EntPath. It is stored as text.
           get { return (StringField)this.Fields[aEntPath]; }
       }
       /// <summary>
       /// Номер записи
       /// </summary>
       public IntField HistoryID
       {
           get { return (IntField)this.Fields[aHistoryID]; }
       }
       /// <summary>
       /// Тарифное соглашение
       /// </summary>
      public TARIFF_AGREEMENT TariffAgreement
       {
           // Reference to the owning tariff agreement.
           get { return (TARIFF_AGREEMENT)Fields[pTariffAgreement].Value; }
           set{ Fields[pTariffAgreement].Value = value; }
       }
       /// <summary>
       /// Reference to an ENTITIES record. The setter writes straight to the field.
       /// </summary>
       public ENTITIES Entities
       {
           get { return (ENTITIES)Fields[pEntities].Value; }
           set{ Fields[pEntities].Value = value; }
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
       /// Change set this history row belongs to.
       /// </summary>
       public CHANGESET Changeset
       {
           get { return (CHANGESET)Fields[pChangeset].Value; }
           set{ Fields[pChangeset].Value = value; }
       }
      #endregion Поля
      #region Статические методы

      ///<summary>
      /// Создает новый объект TARIFF_GROUP_HISTORY
      ///</summary>
      ///<param name="isNew">Устанавливает статус создаваемого объекта.</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static TARIFF_GROUP_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
      {
          // A null apartment uses the base class default. Otherwise the given apartment creates
          // the object.
          if (apartment==null)
              return (TARIFF_GROUP_HISTORY)BaseObject.GetInstance(_Entity, isNew);
          else
              return (TARIFF_GROUP_HISTORY)apartment.GetInstance(_Entity, isNew);
      }
      ///<summary>
      /// Создает экземпляр TARIFF_GROUP_HISTORY
      ///</summary>
      ///<param name="primaryKey">первичный ключ объекта, idField - имя поля первичного ключа, idField тип = int</param>      
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static TARIFF_GROUP_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
      {
          // Loads by primary key. A bool argument binds to the isNew overload.
          if (apartment==null)
              return (TARIFF_GROUP_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
          else
              return (TARIFF_GROUP_HISTORY)apartment.GetInstance(_Entity, primaryKey);
      }
      #endregion Статические методы
      #region StepInfo

      /// <summary>
      /// Step strings built from the field constants.
      /// </summary>
      public static readonly StepString siaTariffGroupID = new StepString(aTariffGroupID);
      public static readonly StepString siaName = new StepString(aName);
      public static readonly StepString siaPriority = new StepString(aPriority);
      public static readonly StepString siaCondition = new StepString(aCondition);
      public static readonly StepString siaBaseCondition = new StepString(aBaseCondition);
      public static readonly StepString siaEntPath = new StepString(aEntPath);
      public static readonly StepString siaHistoryID = new StepString(aHistoryID);
      /// <summary>
      /// Step through the TariffAgreement reference.
      /// </summary>
      public static readonly StepString sipTariffAgreement = new StepString(pTariffAgreement);
      /// <summary>
      /// Step through the Entities reference.
      /// </summary>
      public static readonly StepString sipEntities = new StepString(pEntities);
      public static readonly StepString sipChangeType = new StepString(pChangeType);
      public static readonly StepString sipChangeset = new StepString(pChangeset);

      #endregion StepInfo
    }
}
