using System;
using System.Runtime.Serialization;
using Common.Data;
using EntityModels;
using Data2;
using Domain;
using Types;
using FieldNames;
using Runtime2;
using Billing.OmsCases;
using Dictionaries.DestinationSurveys;



namespace Ies.SurveyCases
{
  /// <summary>
  /// Объекты типа DestinationSurveyCase
  /// </summary>
  [Serializable()]
  public class DestinationSurveyCase : PersistentObjectBase
  {
    #region Конструкторы
    /// <summary>
    /// Конструктор DestinationSurveyCase. Для объявления типа внутреннего свойства таблицы.
    /// </summary>
    public DestinationSurveyCase() : base("IES.SCHET_SLUCH_DEST_SUR")
    {
    }
    /// <summary>
    /// Конструктор для объявления типа  частного свойства объектов, ссылающихся на таблицу
    /// </summary>
    /// <param name="DataName"></param>
    protected DestinationSurveyCase(string DataName) : base(DataName)
    {
    }
    /// <summary>
    /// Конструктор для выборки из пула DestinationSurveyCase. Используется только в глубине системы, не в прикладном коде.
    /// </summary>
    /// <param name="od">Описание объекта</param>
    /// <param name="apartment">Сессия</param>
    /// <param name="pkValue">Идентификатор</param>
    protected DestinationSurveyCase(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    /// <summary>
    /// Десериализация
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected DestinationSurveyCase(SerializationInfo info, StreamingContext context) : base(info, context) {}
    #endregion

    #region Фабричные методы
    /// <summary>
    /// Создание объекта для выборки из пула
    /// </summary>
    protected override EntityInstance CreateFromSession(ObjectDefinition od, Session session, object pkValue)
    {
      // The pool rebuilds this type through this override, so a subclass must override it again or
      // the pool will hand back a plain DestinationSurveyCase.
      return new DestinationSurveyCase(od, session, pkValue);
    }

    /// <summary>
    /// Фабричный метод создания по умолчанию
    /// </summary>
    /// <param name="IntoPool">Класть (или не класть) в пул создаваемый объект</param>
    /// <param name="session">Сессия, если нетривиальная</param>
    /// <returns></returns>
    public static DestinationSurveyCase Open(bool IntoPool = true, Session session = null)
    {
      // A null session goes through EntityFactory and any other goes through EntityLoader, so the
      // new record lands in the default context unless a session is passed.
      if (session == null)
        return (DestinationSurveyCase) EntityFactory.Create("IES.SCHET_SLUCH_DEST_SUR", IntoPool);
      else
        return (DestinationSurveyCase) EntityLoader.Create(session, "IES.SCHET_SLUCH_DEST_SUR", IntoPool);
    } // public static DestinationSurveyCase Open([bool IntoPool = true], [Session session = null])

    /// <summary>
    /// Фабричный метод загрузки по первичному ключу
    /// </summary>
    /// <param name="PkValue">Объект, однозначно идентифицирующий записи нужного типа или множества записей нужного типа</param>
    /// <param name="session">Сессия, если нетривиальная</param>
    /// <returns></returns>
    public static DestinationSurveyCase OpenByKey(object PkValue, Session session = null)
    {
      // With no session the key is resolved by EntityCreator, otherwise by EntityFinder inside
      // that session. The result is cast straight to DestinationSurveyCase, so a key from another
      // table fails at the cast.
      if (session == null)
        return (DestinationSurveyCase) EntityCreator.Load("IES.SCHET_SLUCH_DEST_SUR", PkValue);
      else
        return (DestinationSurveyCase) EntityFinder.Load(session, "IES.SCHET_SLUCH_DEST_SUR", PkValue);
    } // public static DestinationSurveyCase OpenByKey(object PkValue, [Session session = null])
    #endregion

    #region Копирование
    /// <summary>
    /// Копия данного.
    /// </summary>
    /// <returns>Объект-копия.</returns>
    protected override EntityInstance CreateCopy()
    {
      // The copy is built from this instance's data name, not the fixed table name, so a copy of
      // an object made through the protected string constructor keeps that same data name.
      return new DestinationSurveyCase(EntityHelper.GetDataName(this));
    }
    #endregion

    #region Свойства
    /// <summary>
    /// Идентификатор записи.
    /// </summary>
    public IdValue DestSurveyId
    {
      get
      {
        // The key is read-only here because there is no setter. The field name must match
        // destSurveyIdKey, since both spell "SchetSluchDestSurID" separately.
        return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchDestSurID");
      }
    } // public IdValue DestSurveyId
    /// <summary>
    /// Случай оказания МП.
    /// </summary>
    public OmsCase OmsCase
    {
      get
      {
        // The stored field is converted to an entity and then cast, so a value of another entity
        // type fails at the cast rather than returning null.
        return (OmsCase) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "OmsSchetSluch"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OmsSchetSluch"), value);
      }
    } // public OmsCase OmsCase
    /// <summary>
    /// Признак типа диспансерного наблюдения
    /// </summary>
    public DestinationSurveyType SurveyType
    {
      get
      {
        // This reads the same "DestinationSurveyType" field that surveyTypeKey names, so renaming
        // one without the other splits them.
        return (DestinationSurveyType) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "DestinationSurveyType"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DestinationSurveyType"), value);
      }
    } // public DestinationSurveyType SurveyType
    #endregion

    #region Имена свойств
    /// <summary>
    ///Строковое представление имени свойства DestSurveyId.
    /// </summary>
    public static FieldName destSurveyIdKey = new FieldName("SchetSluchDestSurID");
    /// <summary>
    /// Строковое представление имени свойства OmsCase.
    /// </summary>
    public static FieldName omsCaseKey = new FieldName("OmsSchetSluch");
    /// <summary>
    /// Строковое представление имени свойства SurveyType.
    /// </summary>
    public static FieldName surveyTypeKey = new FieldName("DestinationSurveyType");
    #endregion
  } // public class DestinationSurveyCase : PersistentObjectBase
} // namespace Ies.SurveyCases
