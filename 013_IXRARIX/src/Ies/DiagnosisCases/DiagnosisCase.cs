using System;
using System.Runtime.Serialization;
using Common.Data;
using EntityModels;
using Data2;
using Domain;
using Types;
using FieldNames;
using Runtime2;
using TextTypes;
using FlagTypes;
using ClassifierTypes;
using Insurance.Claims;



namespace Ies.DiagnosisCases
{
  /// <summary>
  /// Объекты типа DiagnosisCase
  /// </summary>
  [Serializable()]
  public class DiagnosisCase : PersistentObjectBase
  {
    #region Конструкторы
    /// <summary>
    /// Конструктор DiagnosisCase. Для объявления типа внутреннего свойства таблицы.
    /// </summary>
    public DiagnosisCase() : base("IES.SCHET_SLUCH_DS")
    {
    }
    /// <summary>
    /// Конструктор для объявления типа  частного свойства объектов, ссылающихся на таблицу
    /// </summary>
    /// <param name="DataName"></param>
    protected DiagnosisCase(string DataName) : base(DataName)
    {
    }
    /// <summary>
    /// Конструктор для выборки из пула DiagnosisCase. Используется только в глубине системы, не в прикладном коде.
    /// </summary>
    /// <param name="od">Описание объекта</param>
    /// <param name="apartment">Сессия</param>
    /// <param name="pkValue">Идентификатор</param>
    protected DiagnosisCase(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    /// <summary>
    /// Десериализация
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected DiagnosisCase(SerializationInfo info, StreamingContext context) : base(info, context) {}
    #endregion

    #region Фабричные методы
    /// <summary>
    /// Создание объекта для выборки из пула
    /// </summary>
    protected override EntityInstance CreateFromSession(ObjectDefinition od, Session session, object pkValue)
    {
      // The pool rebuilds this type through this override, so a subclass must override it again or
      // the pool will hand back a plain DiagnosisCase.
      return new DiagnosisCase(od, session, pkValue);
    }

    /// <summary>
    /// Фабричный метод создания по умолчанию
    /// </summary>
    /// <param name="IntoPool">Класть (или не класть) в пул создаваемый объект</param>
    /// <param name="session">Сессия, если нетривиальная</param>
    /// <returns></returns>
    public static DiagnosisCase Open(bool IntoPool = true, Session session = null)
    {
      // A null session goes through EntityFactory and any other goes through EntityLoader, so the
      // new record lands in the default context unless a session is passed.
      if (session == null)
        return (DiagnosisCase) EntityFactory.Create("IES.SCHET_SLUCH_DS", IntoPool);
      else
        return (DiagnosisCase) EntityLoader.Create(session, "IES.SCHET_SLUCH_DS", IntoPool);
    } // public static DiagnosisCase Open([bool IntoPool = true], [Session session = null])

    /// <summary>
    /// Фабричный метод загрузки по первичному ключу
    /// </summary>
    /// <param name="PkValue">Объект, однозначно идентифицирующий записи нужного типа или множества записей нужного типа</param>
    /// <param name="session">Сессия, если нетривиальная</param>
    /// <returns></returns>
    public static DiagnosisCase OpenByKey(object PkValue, Session session = null)
    {
      // With no session the key is resolved by EntityCreator, otherwise by EntityFinder inside
      // that session. The result is cast to DiagnosisCase.
      if (session == null)
        return (DiagnosisCase) EntityCreator.Load("IES.SCHET_SLUCH_DS", PkValue);
      else
        return (DiagnosisCase) EntityFinder.Load(session, "IES.SCHET_SLUCH_DS", PkValue);
    } // public static DiagnosisCase OpenByKey(object PkValue, [Session session = null])
    #endregion

    #region Копирование
    /// <summary>
    /// Копия данного.
    /// </summary>
    /// <returns>Объект-копия.</returns>
    protected override EntityInstance CreateCopy()
    {
      // The copy is built from this instance's data name, not the fixed table name, so a copy
      // keeps whatever data name this object was created with.
      return new DiagnosisCase(EntityHelper.GetDataName(this));
    }
    #endregion

    #region Свойства
    /// <summary>
    /// Идентификатор записи.
    /// </summary>
    public IdValue DiagnosisId
    {
      get
      {
        // The key is read-only here because there is no setter. "SchetSluchDsID" is repeated in
        // diagnosisIdKey, so the two must change together.
        return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchDsID");
      }
    } // public IdValue DiagnosisId
    /// <summary>
    /// Код по МКБ-10
    /// </summary>
    public TextValue Mkb
    {
      get
      {
        // This property has only a getter, so callers change the code through the returned
        // TextValue object, not by assigning a new one.
        return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "MKB");
      }
    } // public TextValue Mkb
    /// <summary>
    /// Признак диагноза по МКБ-10, являющегося основным, УТОЧНЯЮЩИМ ОСНОВНОЙ или СОПУТСТВУЮЩИM заболеванием и мешающим проведению диспансерного наблюдения.
    /// </summary>
    public FlagValue Ds2Pr
    {
      get
      {
        // This property is read-only, like Mkb; the flag is changed through the returned
        // FlagValue.
        return (FlagValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DS2_PR");
      }
    } // public FlagValue Ds2Pr
    /// <summary>
    /// Тип МКБ
    /// </summary>
    public CodeValue MkbType
    {
      get
      {
        // This property is read-only; the classifier value is changed through the returned
        // CodeValue.
        return (CodeValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "MKBType");
      }
    } // public CodeValue MkbType
    /// <summary>
    /// Признак новообразования (для кода С00-D09)
    /// </summary>
    public CodeValue PrDs2N
    {
      get
      {
        // This property is read-only. It uses a separate column, "PR_DS2_N", that is distinct from
        // "DS2_PR" despite the similar name.
        return (CodeValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "PR_DS2_N");
      }
    } // public CodeValue PrDs2N
    /// <summary>
    /// Случай оказания МП или диспансерного наблюдения.
    /// </summary>
    public AccountCase CaseRef
    {
      get
      {
        // This links to AccountCase, not OmsCase as in LsCase, even though both use the column
        // "SchetSluch".
        return (AccountCase) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
      }
    } // public AccountCase CaseRef
    #endregion

    #region Имена свойств
    /// <summary>
    ///Строковое представление имени свойства DiagnosisId.
    /// </summary>
    public static FieldName diagnosisIdKey = new FieldName("SchetSluchDsID");
    /// <summary>
    /// Строковое представление имени свойства Mkb.
    /// </summary>
    public static FieldName mkbKey = new FieldName("MKB");
    /// <summary>
    /// Строковое представление имени свойства Ds2Pr.
    /// </summary>
    public static FieldName ds2PrKey = new FieldName("DS2_PR");
    /// <summary>
    /// Строковое представление имени свойства MkbType.
    /// </summary>
    public static FieldName mkbTypeKey = new FieldName("MKBType");
    /// <summary>
    /// Строковое представление имени свойства PrDs2N.
    /// </summary>
    public static FieldName prDs2NKey = new FieldName("PR_DS2_N");
    /// <summary>
    /// Строковое представление имени свойства CaseRef.
    /// </summary>
    public static FieldName caseKey = new FieldName("SchetSluch");
    #endregion
  } // public class DiagnosisCase : PersistentObjectBase
} // namespace Ies.DiagnosisCases
