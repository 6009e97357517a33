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



namespace Ies.LsCases
{
  /// <summary>
  /// Объекты типа LsCase
  /// </summary>
  [Serializable()]
  public class LsCase : PersistentObjectBase
  {
    #region Конструкторы
    /// <summary>
    /// Конструктор LsCase. Для объявления типа внутреннего свойства таблицы.
    /// </summary>
    public LsCase() : base("IES.SCHET_SLUCH_LS")
    {
    }
    /// <summary>
    /// Конструктор для объявления типа  частного свойства объектов, ссылающихся на таблицу
    /// </summary>
    /// <param name="DataName"></param>
    protected LsCase(string DataName) : base(DataName)
    {
    }
    /// <summary>
    /// Конструктор для выборки из пула LsCase. Используется только в глубине системы, не в прикладном коде.
    /// </summary>
    /// <param name="od">Описание объекта</param>
    /// <param name="apartment">Сессия</param>
    /// <param name="pkValue">Идентификатор</param>
    protected LsCase(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    /// <summary>
    /// Десериализация
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected LsCase(SerializationInfo info, StreamingContext context) : base(info, context) {}
    #endregion

    #region Фабричные методы
    /// <summary>
    /// Создание объекта для выборки из пула
    /// </summary>
    protected override EntityInstance CreateFromSession(ObjectDefinition od, Session session, object pkValue)
    {
      // The pool rebuilds this type through this override, so a subclass must override it again or
      // the pool will hand back a plain LsCase.
      return new LsCase(od, session, pkValue);
    }

    /// <summary>
    /// Фабричный метод создания по умолчанию
    /// </summary>
    /// <param name="IntoPool">Класть (или не класть) в пул создаваемый объект</param>
    /// <param name="session">Сессия, если нетривиальная</param>
    /// <returns></returns>
    public static LsCase Open(bool IntoPool = true, Session session = null)
    {
      // A null session goes through EntityFactory and any other goes through EntityLoader, so the
      // record lands in the default context unless a session is passed.
      if (session == null)
        return (LsCase) EntityFactory.Create("IES.SCHET_SLUCH_LS", IntoPool);
      else
        return (LsCase) EntityLoader.Create(session, "IES.SCHET_SLUCH_LS", IntoPool);
    } // public static LsCase Open([bool IntoPool = true], [Session session = null])

    /// <summary>
    /// Фабричный метод загрузки по первичному ключу
    /// </summary>
    /// <param name="PkValue">Объект, однозначно идентифицирующий записи нужного типа или множества записей нужного типа</param>
    /// <param name="session">Сессия, если нетривиальная</param>
    /// <returns></returns>
    public static LsCase OpenByKey(object PkValue, Session session = null)
    {
      // With no session the key is resolved by EntityCreator, otherwise by EntityFinder inside
      // that session. The result is cast to LsCase.
      if (session == null)
        return (LsCase) EntityCreator.Load("IES.SCHET_SLUCH_LS", PkValue);
      else
        return (LsCase) EntityFinder.Load(session, "IES.SCHET_SLUCH_LS", PkValue);
    } // public static LsCase OpenByKey(object PkValue, [Session session = null])
    #endregion

    #region Копирование
    /// <summary>
    /// Копия данного.
    /// </summary>
    /// <returns>Объект-копия.</returns>
    protected override EntityInstance CreateCopy()
    {
      // The copy keeps this instance's data name rather than the fixed "IES.SCHET_SLUCH_LS".
      return new LsCase(EntityHelper.GetDataName(this));
    }
    #endregion

    #region Свойства
    /// <summary>
    /// Идентификатор записи.
    /// </summary>
    public IdValue LsId
    {
      get
      {
        // The key is read-only here. "SchetSluchLsID" is duplicated in lsIdKey, so the two must
        // change together.
        return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchLsID");
      }
    } // public IdValue LsId
    /// <summary>
    /// Случай оказания МП или диспансерного наблюдения.
    /// </summary>
    public OmsCase Case
    {
      get
      {
        // The field is typed as OmsCase here, whereas the same column name in DiagnosisCase and
        // AppointmentCase is typed as AccountCase. Keep the cast matching the entity this table
        // actually references.
        return (OmsCase) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
      }
    } // public OmsCase Case
    #endregion

    #region Имена свойств
    /// <summary>
    ///Строковое представление имени свойства LsId.
    /// </summary>
    public static FieldName lsIdKey = new FieldName("SchetSluchLsID");
    /// <summary>
    /// Строковое представление имени свойства Case.
    /// </summary>
    public static FieldName caseKey = new FieldName("SchetSluch");
    #endregion
  } // public class LsCase : PersistentObjectBase
} // namespace Ies.LsCases
