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
   /// Санкция по случаю - история изменений
   /// </summary>
   [Serializable]
   public class SCHET_SLUCH_SANK_HISTORY : IESDataObject
   {
      #region Метаданные

       // Статические переменные для имен полей
       /// <summary>
       /// Номер записи
       /// </summary>
       public const string aHistoryID = "HistoryID";
       /// <summary>
       /// Код санкции
       /// </summary>
       public const string aS_CODE = "S_CODE";
       /// <summary>
       /// Сумма санкции
       /// </summary>
       public const string aS_SUM = "S_SUM";
       /// <summary>
       /// Field-name key for S_COM. Renaming the string breaks the S_COM accessor, which looks it
       /// up in Fields, and the siaS_COM step string, which is built from it.
       /// </summary>
       public const string aS_COM = "S_COM";
       /// <summary>
       /// Личный код сотрудника ТФОМС
       /// </summary>
       public const string aS_PER_F = "S_PER_F";
       /// <summary>
       /// Личный код эксперта качества МП
       /// </summary>
       public const string aEXPERT = "EXPERT";
       /// <summary>
       /// Дата составления акта МЭЭ/ЭКМП
       /// </summary>
       public const string aDATE_ACT = "DATE_ACT";
       /// <summary>
       /// Номер акта МЭЭ/ЭКМП
       /// </summary>
       public const string aNUM_ACT = "NUM_ACT";
       /// <summary>
       /// Признак «Является санкцией»
       /// </summary>
       public const string aIS_SANK = "IS_SANK";
       /// <summary>
       /// Field-name key for Fine, read as a DecimalField. The string must match the field name in
       /// the entity metadata, or the cast at lookup fails.
       /// </summary>
       public const string aFine = "Fine";
       /// <summary>
       /// The "ch" prefix marks a choice field. Its stored values are the integers listed in _S_IST
       /// below.
       /// </summary>
       public const string chS_IST = "S_IST";
       /// <summary>
       /// По санкции
       /// </summary>
       public const string pSchetSluchSankID = "SchetSluchSankID";
       /// <summary>
       /// В случае
       /// </summary>
      public const string pSchetSluch = "SchetSluch";
       /// <summary>
       /// Основание отказа в оплате МП по реестру счету (F014)
       /// </summary>
       public const string pS_OSN = "S_OSN";
       /// <summary>
       /// Тип контроля качества МП (акт МЭЭ, ЭКМП) (F006)
       /// </summary>
      public const string pSmoActItem = "SmoActItem";
       /// <summary>
       /// Нарушение с стандартами медицинской помощи
       /// </summary>
       public const string pMedicalError = "MedicalError";
       /// <summary>
       /// Reference key for the F006 control-type record. It sits beside pSmoActItem, which also
       /// carries an F006 control type according to its own comment.
       /// </summary>
       public const string pS_TIP_F006 = "S_TIP_F006";
       /// <summary>
       /// Reference key for the accomplished case record behind this sanction history entry.
       /// </summary>
       public const string pSchetSluchAccomplished = "SchetSluchAccomplished";
       /// <summary>
       /// Санкция по случаю
       /// </summary>
       public const string pSchetSluchSank = "SchetSluchSank";
       /// <summary>
       /// Reference key for the medical act linked to this sanction version.
       /// </summary>
       public const string pMedicalAct = "MedicalAct";
       /// <summary>
       /// Вид изменения
       /// </summary>
       public const string pChangeType = "ChangeType";
       /// <summary>
       /// Every history class in this set carries a Changeset reference, so the rows written in one
       /// change can be grouped together.
       /// </summary>
       public const string pChangeset = "Changeset";
       /// <summary>
       /// Исходная санкция
       /// </summary>
       public const string lSchetSluchSankLink = "SchetSluchSankLink";
       /// <summary>
       /// Расчет экономических санкций
       /// </summary>
       public const string cSchetSluchSankExps = "SchetSluchSankExps";

      /// <summary>
      /// Human-readable caption of the entity. It repeats the class summary text.
      /// </summary>
      public const string ObjectDescription = "Санкция по случаю - история изменений";
      /// <summary>
      /// Allowed integer values of the S_IST choice field. Code that compares S_IST should use
      /// these constants, not literals.
      /// </summary>
      public static class _S_IST
      {        
         /// <summary>
         /// Member names are the values themselves with a leading underscore, because an identifier
         /// cannot start with a digit.
         /// </summary>
         public const int _1 = 1;
         public const int _2 = 2;
         public const int _3 = 3;
         public const int _4 = 4;
      }
      /// <summary>
      /// Metadata class name. Both GetInstance overloads and the public constructor resolve the
      /// entity by this exact string, which the public constructor repeats as a literal, so the two
      /// must stay equal.
      /// </summary>
      public const string _Entity = "IES.SCHET_SLUCH_SANK_HISTORY";

      #endregion

      #region Конструкторы

      /// <summary>Создает новый объект класса SCHET_SLUCH_SANK_HISTORY</summary>
      public SCHET_SLUCH_SANK_HISTORY()
         : base("IES.SCHET_SLUCH_SANK_HISTORY") { }
      ///<summary>
      /// Создает объект по мета-классу dataName
      ///</summary>
      ///<param name="dataName">Мета-класс создаваемого объекта</param>
      protected SCHET_SLUCH_SANK_HISTORY(string dataName)
         : base(dataName) { }
      ///<summary>
      /// Создает объект структуры objectDescription, с данными из строки таблицы, 
      /// которая идентифицируется первичным ключом pkValue
      ///</summary>
      ///<param name="objectDescription">Структура объекта</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data</param>
      ///<param name="pkValue">первичный ключ таблицы в базе данных</param>
      protected SCHET_SLUCH_SANK_HISTORY(IObjectDescription objectDescription, Apartment apartment, object pkValue)
         : base(objectDescription, apartment, pkValue) { }
      /// <summary>
      /// Создает объект по мета-классу dataName и структуре таблицы соответствующей ему
      /// </summary>
      /// <param name="info"></param>
      /// <param name="context"></param>
      protected SCHET_SLUCH_SANK_HISTORY(SerializationInfo info, StreamingContext context)
         : base(info, context) { }

      /// <summary>
      /// Factory hook the base class calls to materialise a row. It must return this concrete type,
      /// or the casts in GetInstance fail.
      /// </summary>
      protected override BaseObject KernelGetObject(IObjectDescription objectDescription, Apartment apartment, object pkValue)
      {
         return new SCHET_SLUCH_SANK_HISTORY(objectDescription, apartment, pkValue);
      }
      /// <summary>
      /// Makes a blank object of the same metadata class as this one. It passes DataName on, so a
      /// subclass keeps its own meta-class.
      /// </summary>
      protected override BaseObject KernelGetObject()
      {
         return new SCHET_SLUCH_SANK_HISTORY(this.DataName);
      }
      #endregion Конструкторы
      #region Поля

       /// <summary>
       /// Номер записи
       /// </summary>
       public IntField HistoryID
       {
           // A missing key or a field of another type throws at this cast, not at compile time.
           get { return (IntField)this.Fields[aHistoryID]; }
       }
       /// <summary>
       /// Код санкции
       /// </summary>
       public StringField S_CODE
       {
           get { return (StringField)this.Fields[aS_CODE]; }
       }
       /// <summary>
       /// Сумма санкции
       /// </summary>
       public DecimalField S_SUM
       {
           get { return (DecimalField)this.Fields[aS_SUM]; }
       }
       /// <summary>
       /// Raw string field with no documented meaning. It is read through the same keyed lookup as
       /// the others.
       /// </summary>
       public StringField S_COM
       {
           get { return (StringField)this.Fields[aS_COM]; }
       }
       /// <summary>
       /// Личный код сотрудника ТФОМС
       /// </summary>
       public StringField S_PER_F
       {
           get { return (StringField)this.Fields[aS_PER_F]; }
       }
       /// <summary>
       /// Личный код эксперта качества МП
       /// </summary>
       public StringField EXPERT
       {
           get { return (StringField)this.Fields[aEXPERT]; }
       }
       /// <summary>
       /// Дата составления акта МЭЭ/ЭКМП
       /// </summary>
       public DateTimeField DATE_ACT
       {
           get { return (DateTimeField)this.Fields[aDATE_ACT]; }
       }
       /// <summary>
       /// Номер акта МЭЭ/ЭКМП
       /// </summary>
       public StringField NUM_ACT
       {
           get { return (StringField)this.Fields[aNUM_ACT]; }
       }
       /// <summary>
       /// Признак «Является санкцией»
       /// </summary>
       public BoolField IS_SANK
       {
           get { return (BoolField)this.Fields[aIS_SANK]; }
       }
       /// <summary>
       /// Decimal value stored alongside S_SUM, which holds the sanction sum.
       /// </summary>
       public DecimalField Fine
       {
           get { return (DecimalField)this.Fields[aFine]; }
       }
       /// <summary>
       /// Returns the field object, not its value. Read the chosen integer and compare it with the
       /// _S_IST constants.
       /// </summary>
       public ChoiceField S_IST
       {
           get { return (ChoiceField)this.Fields[chS_IST]; }
       }
       /// <summary>
       /// По санкции
       /// </summary>
      public SCHET_SLUCH_SANK SchetSluchSankID
       {
           // Reference accessors unwrap Value and cast it. When the reference is unset the result
           // depends on the Value stored by the field.
           get { return (SCHET_SLUCH_SANK)Fields[pSchetSluchSankID].Value; }
           set{ Fields[pSchetSluchSankID].Value = value; }
       }
       /// <summary>
       /// В случае
       /// </summary>
      public SCHET_SLUCH SchetSluch
       {
           get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; }
           set{ Fields[pSchetSluch].Value = value; }
       }
       /// <summary>
       /// Основание отказа в оплате МП по реестру счету (F014)
       /// </summary>
       public F014_DENY_REASON S_OSN
       {
           get { return (F014_DENY_REASON)Fields[pS_OSN].Value; }
           set{ Fields[pS_OSN].Value = value; }
       }
       /// <summary>
       /// Тип контроля качества МП (акт МЭЭ, ЭКМП) (F006)
       /// </summary>
      public SMO_ACT_ITEM SmoActItem
       {
           get { return (SMO_ACT_ITEM)Fields[pSmoActItem].Value; }
           set{ Fields[pSmoActItem].Value = value; }
       }
       /// <summary>
       /// Нарушение с стандартами медицинской помощи
       /// </summary>
       public MEDICAL_ERROR MedicalError
       {
           get { return (MEDICAL_ERROR)Fields[pMedicalError].Value; }
           set{ Fields[pMedicalError].Value = value; }
       }
       /// <summary>
       /// F006 control-type reference. It is a separate field from SmoActItem, and the two are set
       /// independently.
       /// </summary>
       public F006_CONTROL_TYPE S_TIP_F006
       {
           get { return (F006_CONTROL_TYPE)Fields[pS_TIP_F006].Value; }
           set{ Fields[pS_TIP_F006].Value = value; }
       }
      /// <summary>
      /// The setter writes straight to the underlying field. Nothing here validates the value.
      /// </summary>
      public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
       {
           get { return (SCHET_SLUCH_ACCOMPLISHED)Fields[pSchetSluchAccomplished].Value; }
           set{ Fields[pSchetSluchAccomplished].Value = value; }
       }
       /// <summary>
       /// Санкция по случаю
       /// </summary>
      public SCHET_SLUCH_SANK SchetSluchSank
       {
           get { return (SCHET_SLUCH_SANK)Fields[pSchetSluchSank].Value; }
           set{ Fields[pSchetSluchSank].Value = value; }
       }
       /// <summary>
       /// Setting this reference does not touch MedicalError or SmoActItem.
       /// </summary>
       public MEDICAL_ACT MedicalAct
       {
           get { return (MEDICAL_ACT)Fields[pMedicalAct].Value; }
           set{ Fields[pMedicalAct].Value = value; }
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
       /// Changeset this history row belongs to.
       /// </summary>
       public CHANGESET Changeset
       {
           get { return (CHANGESET)Fields[pChangeset].Value; }
           set{ Fields[pChangeset].Value = value; }
       }
       /// <summary>
       /// Исходная санкция
       /// </summary>
      public SCHET_SLUCH_SANK SchetSluchSankLink
       {
           // Link to the original sanction. It is a third reference of type SCHET_SLUCH_SANK, next
           // to SchetSluchSankID and SchetSluchSank.
           get { return (SCHET_SLUCH_SANK)Fields[lSchetSluchSankLink].Value; }
           set{ Fields[lSchetSluchSankLink].Value = value; }
       }
       /// <summary>
       /// Расчет экономических санкций
       /// </summary>
      public ChildList SchetSluchSankExps
      {
          // Child collection of economic sanction calculations. It is read-only here; change its
          // items rather than replacing the list.
          get { return (ChildList)this.Fields[cSchetSluchSankExps]; }
      }
      #endregion Поля
      #region Статические методы

      ///<summary>
      /// Создает новый объект SCHET_SLUCH_SANK_HISTORY
      ///</summary>
      ///<param name="isNew">Устанавливает статус создаваемого объекта.</param>
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static SCHET_SLUCH_SANK_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
      {
          // A null apartment means the base class's own default apartment. Otherwise the object is
          // created in the given apartment.
          if (apartment==null)
              return (SCHET_SLUCH_SANK_HISTORY)BaseObject.GetInstance(_Entity, isNew);
          else
              return (SCHET_SLUCH_SANK_HISTORY)apartment.GetInstance(_Entity, isNew);
      }
      ///<summary>
      /// Создает экземпляр SCHET_SLUCH_SANK_HISTORY
      ///</summary>
      ///<param name="primaryKey">первичный ключ объекта, idField - имя поля первичного ключа, idField тип = int</param>      
      ///<param name="apartment">Подразделение, объекты которого формирует Data. Если равно null, то объект 
      ///создается в "своем" подразделении - GetApartment()</param>
      public static SCHET_SLUCH_SANK_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
      {
          // Picks this overload when any non-bool key is passed. A bool argument binds to the
          // isNew overload instead.
          if (apartment==null)
              return (SCHET_SLUCH_SANK_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
          else
              return (SCHET_SLUCH_SANK_HISTORY)apartment.GetInstance(_Entity, primaryKey);
      }
      #endregion Статические методы
      #region StepInfo

      /// <summary>
      /// Each StepString wraps the matching field-name constant for query path building. Keep it in
      /// step with the constant's name.
      /// </summary>
      public static readonly StepString siaHistoryID = new StepString(aHistoryID);
      public static readonly StepString siaS_CODE = new StepString(aS_CODE);
      public static readonly StepString siaS_SUM = new StepString(aS_SUM);
      public static readonly StepString siaS_COM = new StepString(aS_COM);
      public static readonly StepString siaS_PER_F = new StepString(aS_PER_F);
      public static readonly StepString siaEXPERT = new StepString(aEXPERT);
      public static readonly StepString siaDATE_ACT = new StepString(aDATE_ACT);
      public static readonly StepString siaNUM_ACT = new StepString(aNUM_ACT);
      public static readonly StepString siaIS_SANK = new StepString(aIS_SANK);
      public static readonly StepString siaFine = new StepString(aFine);
      /// <summary>
      /// Step for the choice field. The "ch" marker in the name follows the constant's prefix.
      /// </summary>
      public static readonly StepString sichS_IST = new StepString(chS_IST);
      public static readonly StepString sipSchetSluchSankID = new StepString(pSchetSluchSankID);
      public static readonly StepString sipSchetSluch = new StepString(pSchetSluch);
      public static readonly StepString sipS_OSN = new StepString(pS_OSN);
      public static readonly StepString sipSmoActItem = new StepString(pSmoActItem);
      public static readonly StepString sipMedicalError = new StepString(pMedicalError);
      public static readonly StepString sipS_TIP_F006 = new StepString(pS_TIP_F006);
      public static readonly StepString sipSchetSluchAccomplished = new StepString(pSchetSluchAccomplished);
      public static readonly StepString sipSchetSluchSank = new StepString(pSchetSluchSank);
      public static readonly StepString sipMedicalAct = new StepString(pMedicalAct);
      public static readonly StepString sipChangeType = new StepString(pChangeType);
      public static readonly StepString sipChangeset = new StepString(pChangeset);
      /// <summary>
      /// The "l" prefix marks the link field, separate from the "p" reference fields.
      /// </summary>
      public static readonly StepString silSchetSluchSankLink = new StepString(lSchetSluchSankLink);
      /// <summary>
      /// The "c" prefix marks the child-collection step.
      /// </summary>
      public static readonly StepString sicSchetSluchSankExps = new StepString(cSchetSluchSankExps);

      #endregion StepInfo
    }
}
