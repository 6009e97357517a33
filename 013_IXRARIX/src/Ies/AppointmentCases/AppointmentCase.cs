using System;
using System.Runtime.Serialization;
using Common.Data;
using EntityModels;
using Data2;
using Domain;
using Types;
using FieldNames;
using Runtime2;
using CodeTypes;
using TextTypes;
using DateTypes;
using Dictionaries.Destinations;
using Ies.MedSpecs;
using Profiles;
using MetIsslModels;
using Ies.BedProfiles;
using Insurance.Claims;
using Medical.OrgRegistry;



namespace Ies.AppointmentCases
{
  /// <summary>
  /// Объекты типа AppointmentCase
  /// </summary>
  [Serializable()]
  public class AppointmentCase : PersistentObjectBase
  {
    #region Конструкторы
    /// <summary>
    /// Конструктор AppointmentCase. Для объявления типа внутреннего свойства таблицы.
    /// </summary>
    public AppointmentCase() : base("IES.SCHET_SLUCH_NAZ")
    {
    }
    /// <summary>
    /// Конструктор для объявления типа  частного свойства объектов, ссылающихся на таблицу
    /// </summary>
    /// <param name="DataName"></param>
    protected AppointmentCase(string DataName) : base(DataName)
    {
    }
    /// <summary>
    /// Конструктор для выборки из пула AppointmentCase. Используется только в глубине системы, не в прикладном коде.
    /// </summary>
    /// <param name="od">Описание объекта</param>
    /// <param name="apartment">Сессия</param>
    /// <param name="pkValue">Идентификатор</param>
    protected AppointmentCase(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }
    /// <summary>
    /// Десериализация
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected AppointmentCase(SerializationInfo info, StreamingContext context) : base(info, context) {}
    #endregion

    #region Фабричные методы
    /// <summary>
    /// Создание объекта для выборки из пула
    /// </summary>
    protected override EntityInstance CreateFromSession(ObjectDefinition od, Session session, object pkValue)
    {
      // The pool rebuilds this type through this override, so a subclass must override it again or
      // the pool will hand back a plain AppointmentCase.
      return new AppointmentCase(od, session, pkValue);
    }

    /// <summary>
    /// Фабричный метод создания по умолчанию
    /// </summary>
    /// <param name="IntoPool">Класть (или не класть) в пул создаваемый объект</param>
    /// <param name="session">Сессия, если нетривиальная</param>
    /// <returns></returns>
    public static AppointmentCase Open(bool IntoPool = true, Session session = null)
    {
      // A null session goes through EntityFactory and any other goes through EntityLoader, so the
      // record lands in the default context unless a session is passed.
      if (session == null)
        return (AppointmentCase) EntityFactory.Create("IES.SCHET_SLUCH_NAZ", IntoPool);
      else
        return (AppointmentCase) EntityLoader.Create(session, "IES.SCHET_SLUCH_NAZ", IntoPool);
    } // public static AppointmentCase Open([bool IntoPool = true], [Session session = null])

    /// <summary>
    /// Фабричный метод загрузки по первичному ключу
    /// </summary>
    /// <param name="PkValue">Объект, однозначно идентифицирующий записи нужного типа или множества записей нужного типа</param>
    /// <param name="session">Сессия, если нетривиальная</param>
    /// <returns></returns>
    public static AppointmentCase OpenByKey(object PkValue, Session session = null)
    {
      // With no session the key is resolved by EntityCreator, otherwise by EntityFinder inside
      // that session. The result is cast to AppointmentCase.
      if (session == null)
        return (AppointmentCase) EntityCreator.Load("IES.SCHET_SLUCH_NAZ", PkValue);
      else
        return (AppointmentCase) EntityFinder.Load(session, "IES.SCHET_SLUCH_NAZ", PkValue);
    } // public static AppointmentCase OpenByKey(object PkValue, [Session session = null])
    #endregion

    #region Копирование
    /// <summary>
    /// Копия данного.
    /// </summary>
    /// <returns>Объект-копия.</returns>
    protected override EntityInstance CreateCopy()
    {
      // The copy keeps this instance's data name rather than the fixed "IES.SCHET_SLUCH_NAZ".
      return new AppointmentCase(EntityHelper.GetDataName(this));
    }
    #endregion

    #region Свойства
    /// <summary>
    /// Идентификатор записи.
    /// </summary>
    public IdValue AppointmentId
    {
      get
      {
        // The key is read-only here. "SchetSluchNazID" is duplicated in appointmentIdKey, so the
        // two must change together.
        return (IdValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchNazID");
      }
    } // public IdValue AppointmentId
    /// <summary>
    /// Номер назначения.
    /// </summary>
    public CodeValue NazN
    {
      get
      {
        // This property is read-only and is typed as a code, not a number, so its value is changed
        // through the returned CodeValue.
        return (CodeValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_N");
      }
    } // public CodeValue NazN
    /// <summary>
    /// Код лабораторной, функциональной, инструментальной или консультативной услуги.
    /// </summary>
    public TextValue NazUsl
    {
      get
      {
        // This property is read-only; the service code is edited through the returned TextValue.
        return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_USL");
      }
    } // public TextValue NazUsl
    /// <summary>
    /// Дата направления.
    /// </summary>
    public DateValue NaprDate
    {
      get
      {
        // This property is read-only; the date is edited through the returned DateValue.
        return (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "NAPR_DATE");
      }
    } // public DateValue NaprDate
    /// <summary>
    /// Код врача, выдавшего направление (СНИЛС в формате 999-999-999 ZZ).
    /// </summary>
    public TextValue IdDokt
    {
      get
      {
        // The column is "NAZ_IDDOKT" while the property is IdDokt, so keep iddoktKey in step with
        // this string. The text format stated above is not checked here.
        return (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_IDDOKT");
      }
    } // public TextValue IdDokt
    /// <summary>
    /// Вид назначения.
    /// </summary>
    public DestinationType Nazr
    {
      get
      {
        // This and the other reference setters below pass the value straight to ValueWriter, so
        // any check on the assigned value happens there, not in this class.
        return (DestinationType) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZR"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZR"), value);
      }
    } // public DestinationType Nazr
    /// <summary>
    /// Специальность врача.
    /// </summary>
    public MedSpec NazSp
    {
      get
      {
        // The specialty column "NAZ_SP" sits beside "NAZ_PMP" and "NAZ_PK". Each reference
        // property reads and writes only its own column.
        return (MedSpec) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_SP"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_SP"), value);
      }
    } // public MedSpec NazSp
    /// <summary>
    /// Профиль медицинской помощи.
    /// </summary>
    public Profile NazPmp
    {
      get
      {
        return (Profile) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_PMP"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_PMP"), value);
      }
    } // public Profile NazPmp
    /// <summary>
    /// Метод обследования.
    /// </summary>
    public MetIsslRecord NazV
    {
      get
      {
        return (MetIsslRecord) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_V"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_V"), value);
      }
    } // public MetIsslRecord NazV
    /// <summary>
    /// Профиль койки.
    /// </summary>
    public BedProfile NazPk
    {
      get
      {
        return (BedProfile) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_PK"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAZ_PK"), value);
      }
    } // public BedProfile NazPk
    /// <summary>
    /// Случай оказания МП или диспансерного наблюдения.
    /// </summary>
    public AccountCase Case
    {
      get
      {
        // This links to AccountCase, matching DiagnosisCase, through the shared column name
        // "SchetSluch".
        return (AccountCase) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
      }
    } // public AccountCase Case
    /// <summary>
    /// Код МО, в которую направлен больной.
    /// </summary>
    public MedicalOrgForm NaprMo
    {
      get
      {
        // The target organization is stored as a MedicalOrgForm reference. The conversion is cast,
        // so a stored entity of another type fails here.
        return (MedicalOrgForm) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAPR_MO"));
      }
      set
      {
        ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "NAPR_MO"), value);
      }
    } // public MedicalOrgForm NaprMo
    #endregion

    #region Имена свойств
    /// <summary>
    ///Строковое представление имени свойства AppointmentId.
    /// </summary>
    public static FieldName appointmentIdKey = new FieldName("SchetSluchNazID");
    /// <summary>
    /// Строковое представление имени свойства NazN.
    /// </summary>
    public static FieldName nazNKey = new FieldName("NAZ_N");
    /// <summary>
    /// Строковое представление имени свойства NazUsl.
    /// </summary>
    public static FieldName nazUslKey = new FieldName("NAZ_USL");
    /// <summary>
    /// Строковое представление имени свойства NaprDate.
    /// </summary>
    public static FieldName naprDateKey = new FieldName("NAPR_DATE");
    /// <summary>
    /// Строковое представление имени свойства IdDokt.
    /// </summary>
    public static FieldName iddoktKey = new FieldName("NAZ_IDDOKT");
    /// <summary>
    /// Строковое представление имени свойства Nazr.
    /// </summary>
    public static FieldName nazrKey = new FieldName("NAZR");
    /// <summary>
    /// Строковое представление имени свойства NazSp.
    /// </summary>
    public static FieldName nazSpKey = new FieldName("NAZ_SP");
    /// <summary>
    /// Строковое представление имени свойства NazPmp.
    /// </summary>
    public static FieldName nazPmpKey = new FieldName("NAZ_PMP");
    /// <summary>
    /// Строковое представление имени свойства NazV.
    /// </summary>
    public static FieldName nazVKey = new FieldName("NAZ_V");
    /// <summary>
    /// Строковое представление имени свойства NazPk.
    /// </summary>
    public static FieldName nazPkKey = new FieldName("NAZ_PK");
    /// <summary>
    /// Строковое представление имени свойства Case.
    /// </summary>
    public static FieldName caseKey = new FieldName("SchetSluch");
    /// <summary>
    /// Строковое представление имени свойства NaprMo.
    /// </summary>
    public static FieldName naprMoKey = new FieldName("NAPR_MO");
    #endregion
  } // public class AppointmentCase : PersistentObjectBase
} // namespace Ies.AppointmentCases
