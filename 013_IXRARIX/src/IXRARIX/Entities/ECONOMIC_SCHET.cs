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
   /// Экономический счет на оплату 
   /// </summary>
   [Serializable]
   public class ECONOMIC_SCHET : IESDataObject
   {
      #region Метаданные

       // Статические переменные для имен полей
       /// <summary>
       /// Уникальный идентификатор
       /// </summary>       
      public const string aEconomicSchetID="EconomicSchetID";
       /// <summary>
       /// Номер экономического счета на оплату
       /// </summary>       
      public const string aNumber="Number";
       /// <summary>
       /// Дата формирования экономического счета на оплату
       /// </summary>       
      public const string aSchetDate="SchetDate";
       /// <summary>
       /// Отчетный год
       /// </summary>       
      public const string aSchetYear="SchetYear";
       /// <summary>
       /// Сумма к оплате
       /// </summary>       
      public const string aSchetSum="SchetSum";
       /// <summary>
       /// Отчетный месяц
       /// </summary>    
      public const string chSchetMonth="SchetMonth";
       /// <summary>
       /// Медицинская организация
       /// </summary>       
      public const string pF003Mo="F003Mo";
       /// <summary>
       /// Состав счета по переченю видов оказанной медицинской помощи
       /// </summary>       
      public const string cPayItems="PayItems";

      /// <summary>
      /// Caption of the entity. Unlike the class summary, it has no trailing space.
      /// </summary>
      public const string ObjectDescription="Экономический счет на оплату";
      /// <summary>
      /// Allowed values of the SchetMonth choice field, 1 through 12. Use them instead of integer
      /// literals.
      /// </summary>
      public static class _SchetMonth
      {        
         /// <summary>
         /// Names are the values with a leading underscore, because an identifier cannot start with
         /// a digit. For example, _3 is 3.
         /// </summary>
         public const int _1 = 1;
         public const int _2 = 2;
         public const int _3 = 3;
         public const int _4 = 4;
         public const int _5 = 5;
         public const int _6 = 6;
         public const int _7 = 7;
         public const int _8 = 8;
         public const int _9 = 9;
         public const int _10 = 10;
         public const int _11 = 11;
         public const int _12 = 12;
      }
      /// <summary>
      /// Metadata class name. GetInstance and the public constructor must use the same string.
      /// </summary>
      public const string _Entity="IES.ECONOMIC_SCHET";

      #endregion

      #region Конструкторы

      /// <summary>Создает новый объект класса ECONOMIC_SCHET</summary>
      public ECONOMIC_SCHET()
         : base("IES.ECONOMIC_SCHET") { }
      ///<summary>
      /// Создает объект по мета-классу dataName
      ///</summary>
      ///<param name="dataName">Мета-класс создаваемого объекта</param>
      protected ECONOMIC_SCHET(string dataName)
         : base(dataName) { }
      ///<summary>
      /// Создает объект структуры objectDescription, с данными из строки таблицы, 
      /// которая идентифицируется первичным ключом pkValue
      ///</summary>
      ///<param name="objectDescription">Структура объекта</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data</param>
      ///<param name="pkValue">первичный ключ таблицы в базе данных</param>
      protected ECONOMIC_SCHET(IObjectDescription objectDescription, Apartment apartment, object pkValue)
         : base(objectDescription, apartment, pkValue) { }
      /// <summary>
      /// Создает объект по мета-классу dataName и структуре таблицы соответствующей ему
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected ECONOMIC_SCHET(SerializationInfo info, StreamingContext context)
         : base(info, context) { }

      /// <summary>
      /// Factory hook. It must return ECONOMIC_SCHET so the casts in GetInstance succeed.
      /// </summary>
      protected override BaseObject KernelGetObject(IObjectDescription objectDescription, Apartment apartment, object pkValue)
      {
         return new ECONOMIC_SCHET(objectDescription, apartment, pkValue);
      }
      /// <summary>
      /// Blank object under this instance's DataName.
      /// </summary>
      protected override BaseObject KernelGetObject()
      {
         return new ECONOMIC_SCHET(this.DataName);
      }
      #endregion Конструкторы
      #region Поля

       /// <summary>
       /// Уникальный идентификатор
       /// </summary>
      public GuidField EconomicSchetID
      {
          // Guid primary identity of the invoice. Number is the separate integer invoice number.
          get { return (GuidField)this.Fields[aEconomicSchetID]; }
      }
       /// <summary>
       /// Номер экономического счета на оплату
       /// </summary>
      public IntField Number
      {
          // Integer invoice number. Nothing here enforces uniqueness.
          get { return (IntField)this.Fields[aNumber]; }
      }
       /// <summary>
       /// Дата формирования экономического счета на оплату
       /// </summary>
      public DateTimeField SchetDate
      {
          // Invoice creation date. The reporting period lives separately in SchetYear and
          // SchetMonth.
          get { return (DateTimeField)this.Fields[aSchetDate]; }
      }
       /// <summary>
       /// Отчетный год
       /// </summary>
      public IntField SchetYear
      {
          // Reporting year as a plain integer, paired with the SchetMonth choice.
          get { return (IntField)this.Fields[aSchetYear]; }
      }
       /// <summary>
       /// Сумма к оплате
       /// </summary>
      public DecimalField SchetSum
      {
          // Amount to pay as a decimal. This class does not derive it from PayItems.
          get { return (DecimalField)this.Fields[aSchetSum]; }
      }
       /// <summary>
       /// Отчетный месяц
       /// </summary>
      public ChoiceField SchetMonth
      {
          // Returns the choice field object. Compare its value with the _SchetMonth constants.
          get { return (ChoiceField)this.Fields[chSchetMonth]; }
      }
       /// <summary>
       /// Медицинская организация
       /// </summary>
      public F003_MO F003Mo
      {
          // Reference to the medical organisation, cast from the field Value.
          get { return (F003_MO)Fields[pF003Mo].Value; }
          set{ Fields[pF003Mo].Value = value; }
      }
       /// <summary>
       /// Состав счета по переченю видов оказанной пациенту медицинской помощи
       /// </summary>
      public ChildList PayItems
      {
          // Child collection of invoice lines. Modify its items; the list itself has no setter.
          get { return (ChildList)this.Fields[cPayItems]; }
      }
      #endregion Поля
      #region Статические методы

      ///<summary>
      /// Создает новый объект ECONOMIC_SCHET
      ///</summary>
      ///<param name="isNew">Устанавливает статус создаваемого объекта.</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static ECONOMIC_SCHET GetInstance(bool isNew = true, Apartment apartment = null)
      {
          // A null apartment uses the base class default. Otherwise the given apartment creates
          // the invoice.
          if (apartment==null)
              return (ECONOMIC_SCHET)BaseObject.GetInstance(_Entity, isNew);
          else
              return (ECONOMIC_SCHET)apartment.GetInstance(_Entity, isNew);
      }
      ///<summary>
      /// Создает экземпляр ECONOMIC_SCHET
      ///</summary>
      ///<param name="primaryKey">первичный ключ объекта, idField - имя поля первичного ключа, idField тип = int</param>      
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static ECONOMIC_SCHET GetInstance(object primaryKey, Apartment apartment = null)
      {
          // Loads an existing invoice by primary key. A bool argument binds to the isNew overload.
          if (apartment==null)
              return (ECONOMIC_SCHET)BaseObject.GetInstance(_Entity, primaryKey);
          else
              return (ECONOMIC_SCHET)apartment.GetInstance(_Entity, primaryKey);
      }
      #endregion Статические методы
      #region StepInfo

      /// <summary>
      /// Step strings built from the field constants for query paths.
      /// </summary>
      public static readonly StepString siaEconomicSchetID=new StepString(aEconomicSchetID);
      public static readonly StepString siaNumber=new StepString(aNumber);
      public static readonly StepString siaSchetDate=new StepString(aSchetDate);
      public static readonly StepString siaSchetYear=new StepString(aSchetYear);
      public static readonly StepString siaSchetSum=new StepString(aSchetSum);
      /// <summary>
      /// Step for the month choice field.
      /// </summary>
      public static readonly StepString sichSchetMonth=new StepString(chSchetMonth);
      public static readonly StepString sipF003Mo=new StepString(pF003Mo);
      /// <summary>
      /// Step into the PayItems child collection.
      /// </summary>
      public static readonly StepString sicPayItems=new StepString(cPayItems);

      #endregion StepInfo
    }
}
