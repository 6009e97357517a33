/*
 * Defines eight serializable entity classes on IESDataObject, each bound to a storage entity named
 * "IES.<class>" and exposing its columns by name through the inherited Fields collection. The
 * constants prefixed a name scalar columns, which come back as typed field objects. Those prefixed
 * p name links, whose Value is cast to another entity class. Those prefixed c and ch name a child
 * list and a choice field. Code outside this file gets instances through the static GetInstance
 * pair, scoped to an Apartment when one is passed. The si-prefixed StepString fields repeat the
 * same names for GEst.Expression queries, and REESTR_CLOSE_INFO alone fills in its audit fields
 * when initialized.
 */
using System;
using RaldaVia.Entities;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
  /// <summary>
  /// Calculated KSG row attached to one SCHET_SLUCH, holding a KSG code, a closing priority and the
  /// computed sum. Its four constructors and the two KernelGetObject overrides repeat, with
  /// different type names, in every class in this file.
  /// </summary>
  [System.Serializable]
  public class KSG_CALC : IESDataObject
  {
    /// <summary>
    /// Public parameterless constructor passes the same entity name held in _Entity. The two
    /// literals must change together, or new objects and GetInstance lookups would point at
    /// different entities.
    /// </summary>
    public KSG_CALC(): base("IES.KSG_CALC") { }
    /// <summary>
    /// Lets the base pass through a data name other than the default. KernelGetObject() below uses
    /// it to build a new instance with the current object's DataName.
    /// </summary>
    protected KSG_CALC(string DataName): base(DataName) { }
    /// <summary>
    /// Used by the description-driven KernelGetObject overload, which binds the new object to an
    /// object description, an apartment and a primary key value.
    /// </summary>
    protected KSG_CALC (IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    /// <summary>
    /// Deserialization constructor required by the serializable pattern. It hands the
    /// SerializationInfo to the base so a stored object comes back as this type, not as
    /// IESDataObject.
    /// </summary>
    protected KSG_CALC(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

  // AUTO>>>Class

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public const string aKsgCalcID = "KsgCalcID";

    ///<summary>
    /// КСГ
    ///</summary>
    public const string aKSG = "KSG";

    ///<summary>
    /// Приоритет закрытия
    ///</summary>
    public const string aPriority = "Priority";

    ///<summary>
    /// Рассчитанная сумма КСГ при расчете по клинической группе
    ///</summary>
    public const string aKSG_SUMM = "KSG_SUMM";

    ///<summary>
    ///Счет "Старший"
    ///</summary>
    public const string pSchetSluch = "SchetSluch";
    ///<summary>
    /// Расчитываемый КСГ
    ///</summary>
    public const string ObjectDescription = "Расчитываемый КСГ";
    /// <summary>
    /// Entity name used by both GetInstance methods. It matches the literal in the public
    /// constructor.
    /// </summary>
    public const string _Entity = "IES.KSG_CALC";
    /// <summary>
    /// Override through which the base type creates objects from a description and key. It returns
    /// this concrete class, so loaded rows come back as KSG_CALC and the casts in GetInstance
    /// succeed.
    /// </summary>
    protected override BaseObject KernelGetObject (IObjectDescription od, Apartment apartment, object pkValue) {
      return new KSG_CALC(od, apartment, pkValue);
    }
    /// <summary>
    /// Parameterless factory override that keeps the DataName of the current instance instead of
    /// falling back to the constructor default.
    /// </summary>
    protected override BaseObject KernelGetObject() {
      return new KSG_CALC(DataName);
    }

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public GuidField KsgCalcID => (GuidField)Fields[aKsgCalcID];

    ///<summary>
    /// КСГ
    ///</summary>
    public StringField KSG => (StringField)Fields[aKSG];

    ///<summary>
    /// Приоритет закрытия
    ///</summary>
    public IntField Priority => (IntField)Fields[aPriority];

    ///<summary>
    /// Рассчитанная сумма КСГ при расчете по клинической группе
    ///</summary>
    public DecimalField KSG_SUMM => (DecimalField)Fields[aKSG_SUMM];
    /// <summary>
    /// Link to the owning record. The getter casts the stored Value, so an unset link reads as
    /// null, and a value of any other type throws InvalidCastException on read.
    /// </summary>
    public SCHET_SLUCH SchetSluch
    {
      get => (SCHET_SLUCH)Fields[pSchetSluch].Value;
      set => Fields[pSchetSluch].Value = value;
    }

    /// <summary>
    /// Hides the base static GetInstance to return a typed object. With no apartment it goes
    /// through BaseObject's global GetInstance; otherwise the apartment creates the object, so it
    /// belongs to that apartment. isNew defaults to true, which asks for a new object rather than
    /// an existing one.
    /// </summary>
    public static new KSG_CALC GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null) return (KSG_CALC)BaseObject.GetInstance(_Entity, isNew);
      return (KSG_CALC)apartment.GetInstance(_Entity, isNew);
    }
    /// <summary>
    /// Lookup by primary key, routed the same way as the overload above: globally when apartment is
    /// null, else within the given apartment. The result is cast to KSG_CALC, so an object of
    /// another type would throw.
    /// </summary>
    public static new KSG_CALC GetInstance (object primaryKey, Apartment apartment = null) {
      if (apartment == null) return (KSG_CALC)BaseObject.GetInstance(_Entity, primaryKey);
      return (KSG_CALC)apartment.GetInstance(_Entity, primaryKey);
    }

    /// <summary>
    /// Each StepString holds the same text as the matching name constant. Renaming a column means
    /// updating both the constant and this literal.
    /// </summary>
    public static readonly GEst.Expression.StepString siaKsgCalcID = new GEst.Expression.StepString("KsgCalcID");

    public static readonly GEst.Expression.StepString siaKSG = new GEst.Expression.StepString("KSG");

    public static readonly GEst.Expression.StepString siaPriority = new GEst.Expression.StepString("Priority");

    public static readonly GEst.Expression.StepString siaKSG_SUMM = new GEst.Expression.StepString("KSG_SUMM");

    public static readonly GEst.Expression.StepString sipSchetSluch = new GEst.Expression.StepString("SchetSluch");
    // <<<Class AUTO
  }

  /// <summary>
  /// Classification criterion row linking a KSG to a V024_DOP_KR entry. Apart from its GUID key it
  /// holds only these two links.
  /// </summary>
  [System.Serializable]
  public class KSG_CRIT : IESDataObject
  {
    public KSG_CRIT(): base("IES.KSG_CRIT") { }
    protected KSG_CRIT(string DataName): base(DataName) { }
    protected KSG_CRIT (IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    protected KSG_CRIT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

  // AUTO>>>Class

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public const string aKsgCritID = "KsgCritID";

    ///<summary>
    ///КСГ
    ///</summary>
    public const string pKsg = "Ksg";
    ///<summary>
    ///Классификационный критерий обязательный для указания в справочнике V024_DOP_KR (2024 год)
    ///</summary>
    public const string pV024DopKr = "V024DopKr";
    ///<summary>
    /// Классификационный критерий к КСГ
    ///</summary>
    public const string ObjectDescription = "Классификационный критерий к КСГ";
    public const string _Entity = "IES.KSG_CRIT";
    protected override BaseObject KernelGetObject (IObjectDescription od, Apartment apartment, object pkValue) {
      return new KSG_CRIT(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject() {
      return new KSG_CRIT(DataName);
    }

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public GuidField KsgCritID => (GuidField)Fields[aKsgCritID];
    /// <summary>
    /// Reference to the KSG entity itself, unlike KSG_CALC, which keeps the KSG as a plain string.
    /// Reading an unset link yields null through the cast.
    /// </summary>
    public KSG Ksg
    {
      get => (KSG)Fields[pKsg].Value;
      set => Fields[pKsg].Value = value;
    }
    /// <summary>
    /// Link into the V024_DOP_KR reference table. It is read and written as a whole object through
    /// Fields, not by key.
    /// </summary>
    public V024_DOP_KR V024DopKr
    {
      get => (V024_DOP_KR)Fields[pV024DopKr].Value;
      set => Fields[pV024DopKr].Value = value;
    }

    /// <summary>
    /// Same apartment-or-global routing as in KSG_CALC, typed to KSG_CRIT.
    /// </summary>
    public static new KSG_CRIT GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null) return (KSG_CRIT)BaseObject.GetInstance(_Entity, isNew);
      return (KSG_CRIT)apartment.GetInstance(_Entity, isNew);
    }
    public static new KSG_CRIT GetInstance (object primaryKey, Apartment apartment = null) {
      if (apartment == null) return (KSG_CRIT)BaseObject.GetInstance(_Entity, primaryKey);
      return (KSG_CRIT)apartment.GetInstance(_Entity, primaryKey);
    }

    /// <summary>
    /// Expression-step names for the key and both links. They must stay equal to aKsgCritID, pKsg
    /// and pV024DopKr.
    /// </summary>
    public static readonly GEst.Expression.StepString siaKsgCritID = new GEst.Expression.StepString("KsgCritID");

    public static readonly GEst.Expression.StepString sipKsg = new GEst.Expression.StepString("Ksg");

    public static readonly GEst.Expression.StepString sipV024DopKr = new GEst.Expression.StepString("V024DopKr");
    // <<<Class AUTO
  }

  /// <summary>
  /// Coefficient row: a decimal KOEF with a string type code, linked to a case, a KSG and a V041
  /// coefficient entry.
  /// </summary>
  [System.Serializable]
  public class KSLP : IESDataObject
  {
    public KSLP(): base("IES.KSLP") { }
    protected KSLP(string DataName): base(DataName) { }
    protected KSLP (IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    protected KSLP(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

  // AUTO>>>Class

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public const string aKslpID = "KslpID";

    ///<summary>
    /// Коэффициент
    ///</summary>
    public const string aKOEF = "KOEF";

    ///<summary>
    /// Тип коэффициента
    ///</summary>
    public const string aKOEF_TYPE = "KOEF_TYPE";

    ///<summary>
    ///Законченный случай
    ///</summary>
    public const string pOmsSchetSluch = "OmsSchetSluch";
    ///<summary>
    ///КСГ
    ///</summary>
    public const string pKsg = "Ksg";
    ///<summary>
    ///Коэффициенты, учитывающие сложность, длительность и интенсивность лечения
    ///</summary>
    public const string pIDSL = "IDSL";
    ///<summary>
    /// Коэффициент курации
    ///</summary>
    public const string ObjectDescription = "Коэффициент курации";
    public const string _Entity = "IES.KSLP";
    protected override BaseObject KernelGetObject (IObjectDescription od, Apartment apartment, object pkValue) {
      return new KSLP(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject() {
      return new KSLP(DataName);
    }

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public GuidField KslpID => (GuidField)Fields[aKslpID];

    ///<summary>
    /// Коэффициент
    ///</summary>
    public DecimalField KOEF => (DecimalField)Fields[aKOEF];

    ///<summary>
    /// Тип коэффициента
    ///</summary>
    public StringField KOEF_TYPE => (StringField)Fields[aKOEF_TYPE];
    /// <summary>
    /// Link typed as OMS_SCHET_SLUCH, a different class from the SCHET_SLUCH used by KSG_CALC and
    /// REFREASON. Assigning the other type here would fail at the cast on the next read.
    /// </summary>
    public OMS_SCHET_SLUCH OmsSchetSluch
    {
      get => (OMS_SCHET_SLUCH)Fields[pOmsSchetSluch].Value;
      set => Fields[pOmsSchetSluch].Value = value;
    }
    /// <summary>
    /// KSG link shared in form with KSG_CRIT.Ksg. Both store the KSG object under the field name
    /// "Ksg".
    /// </summary>
    public KSG Ksg
    {
      get => (KSG)Fields[pKsg].Value;
      set => Fields[pKsg].Value = value;
    }
    /// <summary>
    /// The property name IDSL differs from its target type V041_TREAT_COMPL_COEF. The field key is
    /// "IDSL", taken from pIDSL.
    /// </summary>
    public V041_TREAT_COMPL_COEF IDSL
    {
      get => (V041_TREAT_COMPL_COEF)Fields[pIDSL].Value;
      set => Fields[pIDSL].Value = value;
    }

    /// <summary>
    /// Typed factory for KSLP with the same null-apartment fallback to BaseObject.GetInstance.
    /// </summary>
    public static new KSLP GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null) return (KSLP)BaseObject.GetInstance(_Entity, isNew);
      return (KSLP)apartment.GetInstance(_Entity, isNew);
    }
    public static new KSLP GetInstance (object primaryKey, Apartment apartment = null) {
      if (apartment == null) return (KSLP)BaseObject.GetInstance(_Entity, primaryKey);
      return (KSLP)apartment.GetInstance(_Entity, primaryKey);
    }

    public static readonly GEst.Expression.StepString siaKslpID = new GEst.Expression.StepString("KslpID");

    public static readonly GEst.Expression.StepString siaKOEF = new GEst.Expression.StepString("KOEF");

    public static readonly GEst.Expression.StepString siaKOEF_TYPE = new GEst.Expression.StepString("KOEF_TYPE");

    /// <summary>
    /// Path steps for the three KSLP links, kept in step with the p constants above.
    /// </summary>
    public static readonly GEst.Expression.StepString sipOmsSchetSluch = new GEst.Expression.StepString("OmsSchetSluch");

    public static readonly GEst.Expression.StepString sipKsg = new GEst.Expression.StepString("Ksg");

    public static readonly GEst.Expression.StepString sipIDSL = new GEst.Expression.StepString("IDSL");
    // <<<Class AUTO
  }

  /// <summary>
  /// One medical worker on a service row. MR_N is a sequence number, CODE_MD the worker code and
  /// PRVS the specialty, and each row hangs off a SCHET_USL.
  /// </summary>
  [System.Serializable]
  public class MR_USL_N : IESDataObject
  {
    public MR_USL_N(): base("IES.MR_USL_N") { }
    protected MR_USL_N(string DataName): base(DataName) { }
    protected MR_USL_N (IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    protected MR_USL_N(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

  // AUTO>>>Class

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public const string aMrUslNID = "MrUslNID";

    ///<summary>
    /// Порядковый номер медицинского работника, выполнявшего услугу
    ///</summary>
    public const string aMR_N = "MR_N";

    ///<summary>
    /// Код медицинского работника, выполнившего услугу
    ///</summary>
    public const string aCODE_MD = "CODE_MD";

    ///<summary>
    ///Специальность медицинского работника (оказывается услуга)
    ///</summary>
    public const string pPRVS = "PRVS";
    ///<summary>
    ///Счет "Младший"
    ///</summary>
    public const string pSchetUsl = "SchetUsl";
    ///<summary>
    /// Сведения о медицинских работниках, выполнивших услугу
    ///</summary>
    public const string ObjectDescription = "Сведения о медицинских работниках, выполнивших услугу";
    public const string _Entity = "IES.MR_USL_N";
    protected override BaseObject KernelGetObject (IObjectDescription od, Apartment apartment, object pkValue) {
      return new MR_USL_N(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject() {
      return new MR_USL_N(DataName);
    }

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public GuidField MrUslNID => (GuidField)Fields[aMrUslNID];

    ///<summary>
    /// Порядковый номер медицинского работника, выполнявшего услугу
    ///</summary>
    public IntField MR_N => (IntField)Fields[aMR_N];

    ///<summary>
    /// Код медицинского работника, выполнившего услугу
    ///</summary>
    public StringField CODE_MD => (StringField)Fields[aCODE_MD];
    /// <summary>
    /// Specialty link into V021_MED_SPEC, stored as an object reference rather than a code string.
    /// </summary>
    public V021_MED_SPEC PRVS
    {
      get => (V021_MED_SPEC)Fields[pPRVS].Value;
      set => Fields[pPRVS].Value = value;
    }
    /// <summary>
    /// Parent service link. Unlike KSG_CALC and REFREASON, which point at SCHET_SLUCH, this entity
    /// sits under SCHET_USL.
    /// </summary>
    public SCHET_USL SchetUsl
    {
      get => (SCHET_USL)Fields[pSchetUsl].Value;
      set => Fields[pSchetUsl].Value = value;
    }

    /// <summary>
    /// Typed factory for MR_USL_N. Passing an apartment keeps the new or loaded object inside that
    /// apartment.
    /// </summary>
    public static new MR_USL_N GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null) return (MR_USL_N)BaseObject.GetInstance(_Entity, isNew);
      return (MR_USL_N)apartment.GetInstance(_Entity, isNew);
    }
    public static new MR_USL_N GetInstance (object primaryKey, Apartment apartment = null) {
      if (apartment == null) return (MR_USL_N)BaseObject.GetInstance(_Entity, primaryKey);
      return (MR_USL_N)apartment.GetInstance(_Entity, primaryKey);
    }

    public static readonly GEst.Expression.StepString siaMrUslNID = new GEst.Expression.StepString("MrUslNID");

    public static readonly GEst.Expression.StepString siaMR_N = new GEst.Expression.StepString("MR_N");

    public static readonly GEst.Expression.StepString siaCODE_MD = new GEst.Expression.StepString("CODE_MD");

    public static readonly GEst.Expression.StepString sipPRVS = new GEst.Expression.StepString("PRVS");

    public static readonly GEst.Expression.StepString sipSchetUsl = new GEst.Expression.StepString("SchetUsl");
    // <<<Class AUTO
  }

  /// <summary>
  /// Person record keyed by GUID, holding policy series and number, a link to INSURED and a child
  /// list of case records.
  /// </summary>
  [System.Serializable]
  public class PEOPLE : IESDataObject
  {
    public PEOPLE(): base("IES.PEOPLE") { }
    protected PEOPLE(string DataName): base(DataName) { }
    protected PEOPLE (IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    protected PEOPLE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

  // AUTO>>>Class

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public const string aPeopleID = "PeopleID";

    ///<summary>
    /// Серия полиса ОМС
    ///</summary>
    public const string aSPOLIS = "SPOLIS";

    ///<summary>
    /// Номер полиса ОМС
    ///</summary>
    public const string aNPOLIS = "NPOLIS";

    ///<summary>
    ///Застрахованное лицо (при создании должно быть заполнено полями SPOLIS и NPOLIS, на основании которых будет произведен поиск соответствующего застрахованного лица)
    ///</summary>
    public const string pInsuredID = "InsuredID";
    ///<summary>
    ///N_ZAP
    ///</summary>
    public const string cSchetSluchs = "SchetSluchs";
    ///<summary>
    /// Информация о персоне
    ///</summary>
    public const string ObjectDescription = "Человек";
    public const string _Entity = "IES.PEOPLE";
    protected override BaseObject KernelGetObject (IObjectDescription od, Apartment apartment, object pkValue) {
      return new PEOPLE(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject() {
      return new PEOPLE(DataName);
    }

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public GuidField PeopleID => (GuidField)Fields[aPeopleID];

    ///<summary>
    /// Серия полиса ОМС
    ///</summary>
    public StringField SPOLIS => (StringField)Fields[aSPOLIS];

    ///<summary>
    /// Номер полиса ОМС
    ///</summary>
    public StringField NPOLIS => (StringField)Fields[aNPOLIS];
    /// <summary>
    /// Although named like a key, this property holds the INSURED object itself, cast from the
    /// field Value.
    /// </summary>
    public INSURED InsuredID
    {
      get => (INSURED)Fields[pInsuredID].Value;
      set => Fields[pInsuredID].Value = value;
    }
    /// <summary>
    /// Child collection read straight from Fields under cSchetSluchs. It has no setter; callers
    /// change the returned ChildList instead of replacing it.
    /// </summary>
    public ChildList SchetSluchs => (ChildList)Fields[cSchetSluchs];

    /// <summary>
    /// Typed factory for PEOPLE. Callers expecting a fresh person rely on the default isNew = true.
    /// </summary>
    public static new PEOPLE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null) return (PEOPLE)BaseObject.GetInstance(_Entity, isNew);
      return (PEOPLE)apartment.GetInstance(_Entity, isNew);
    }
    public static new PEOPLE GetInstance (object primaryKey, Apartment apartment = null) {
      if (apartment == null) return (PEOPLE)BaseObject.GetInstance(_Entity, primaryKey);
      return (PEOPLE)apartment.GetInstance(_Entity, primaryKey);
    }

    public static readonly GEst.Expression.StepString siaPeopleID = new GEst.Expression.StepString("PeopleID");

    public static readonly GEst.Expression.StepString siaSPOLIS = new GEst.Expression.StepString("SPOLIS");

    public static readonly GEst.Expression.StepString siaNPOLIS = new GEst.Expression.StepString("NPOLIS");

    public static readonly GEst.Expression.StepString sipInsuredID = new GEst.Expression.StepString("InsuredID");

    /// <summary>
    /// The sic prefix marks the child-list step, matching the c prefix of cSchetSluchs.
    /// </summary>
    public static readonly GEst.Expression.StepString sicSchetSluchs = new GEst.Expression.StepString("SchetSluchs");
    // <<<Class AUTO
  }

  /// <summary>
  /// Record of a SCHET being closed, with close and creation timestamps and the user and worker
  /// responsible. New instances are pre-filled by Initialize.
  /// </summary>
  [System.Serializable]
  public class REESTR_CLOSE_INFO : IESDataObject
  {
    public REESTR_CLOSE_INFO(): base("IES.REESTR_CLOSE_INFO") { }
    protected REESTR_CLOSE_INFO(string DataName): base(DataName) { }
    protected REESTR_CLOSE_INFO (IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    protected REESTR_CLOSE_INFO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

  // AUTO>>>Class

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public const string aReestrCloseInfoID = "ReestrCloseInfoID";

    ///<summary>
    /// Дата закрытия счета
    ///</summary>
    public const string aCloseDate = "CloseDate";

    ///<summary>
    /// Дата создания
    ///</summary>
    public const string aDateCreation = "DateCreation";

    ///<summary>
    ///Счет
    ///</summary>
    public const string pSchet = "Schet";
    ///<summary>
    ///Пользователь
    ///</summary>
    public const string pUsers = "Users";
    ///<summary>
    ///Сотрудник
    ///</summary>
    public const string pWorker = "Worker";
    ///<summary>
    /// Информация о закрытии счетов реестров
    ///</summary>
    public const string ObjectDescription = "Информация о закрытии счетов реестров";
    public const string _Entity = "IES.REESTR_CLOSE_INFO";
    protected override BaseObject KernelGetObject (IObjectDescription od, Apartment apartment, object pkValue) {
      return new REESTR_CLOSE_INFO(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject() {
      return new REESTR_CLOSE_INFO(DataName);
    }

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public GuidField ReestrCloseInfoID => (GuidField)Fields[aReestrCloseInfoID];

    ///<summary>
    /// Дата закрытия счета
    ///</summary>
    public DateTimeField CloseDate => (DateTimeField)Fields[aCloseDate];

    ///<summary>
    /// Дата создания
    ///</summary>
    public DateTimeField DateCreation => (DateTimeField)Fields[aDateCreation];
    /// <summary>
    /// The closed SCHET. Initialize does not set it, so callers must assign it after obtaining an
    /// instance.
    /// </summary>
    public SCHET Schet
    {
      get => (SCHET)Fields[pSchet].Value;
      set => Fields[pSchet].Value = value;
    }
    /// <summary>
    /// User link, set by default from LocalConfiguration.CurrentUser during Initialize and
    /// overwritable afterwards.
    /// </summary>
    public USERS Users
    {
      get => (USERS)Fields[pUsers].Value;
      set => Fields[pUsers].Value = value;
    }
    public WORKER Worker
    {
      get => (WORKER)Fields[pWorker].Value;
      set => Fields[pWorker].Value = value;
    }

    public static new REESTR_CLOSE_INFO GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null) return (REESTR_CLOSE_INFO)BaseObject.GetInstance(_Entity, isNew);
      return (REESTR_CLOSE_INFO)apartment.GetInstance(_Entity, isNew);
    }
    public static new REESTR_CLOSE_INFO GetInstance (object primaryKey, Apartment apartment = null) {
      if (apartment == null) return (REESTR_CLOSE_INFO)BaseObject.GetInstance(_Entity, primaryKey);
      return (REESTR_CLOSE_INFO)apartment.GetInstance(_Entity, primaryKey);
    }

    /// <summary>
    /// Override that stamps audit data. It runs base initialization first, then sets both dates and
    /// the current user and worker, so these values replace any defaults the base may set.
    /// </summary>
    protected override void Initialize ()
    {
      // Must come first, so the later assignments are not overwritten by base defaults.
      base.Initialize();
      // CloseDate and DateCreation each get their own GetDateTime call rather than one shared
      // value. Edit CloseDate later if the real close time differs.
      CloseDate.Value = LocalConfiguration.GetDateTime();
      DateCreation.Value = LocalConfiguration.GetDateTime();
      // Users and Worker are read from LocalConfiguration at initialization time, so they reflect
      // whoever is current when the object is created, not when it is saved.
      Users = LocalConfiguration.CurrentUser;
      Worker = LocalConfiguration.CurrentWorker;
    }
    /// <summary>
    /// Expression steps for every column and link of REESTR_CLOSE_INFO, named as in the constants
    /// above.
    /// </summary>
    public static readonly GEst.Expression.StepString siaReestrCloseInfoID = new GEst.Expression.StepString("ReestrCloseInfoID");

    public static readonly GEst.Expression.StepString siaCloseDate = new GEst.Expression.StepString("CloseDate");

    public static readonly GEst.Expression.StepString siaDateCreation = new GEst.Expression.StepString("DateCreation");

    public static readonly GEst.Expression.StepString sipSchet = new GEst.Expression.StepString("Schet");

    public static readonly GEst.Expression.StepString sipUsers = new GEst.Expression.StepString("Users");

    public static readonly GEst.Expression.StepString sipWorker = new GEst.Expression.StepString("Worker");
    // <<<Class AUTO
  }

  /// <summary>
  /// History row for REESTR_CLOSE_INFO, with its own integer HistoryID and the closed-info GUID
  /// kept as a plain value. Change type, changeset, SCHET, user and worker are links. It has no
  /// Initialize override, so none of its fields are stamped automatically.
  /// </summary>
  [System.Serializable]
  public class REESTR_CLOSE_INFO_HISTORY : IESDataObject
  {
    public REESTR_CLOSE_INFO_HISTORY(): base("IES.REESTR_CLOSE_INFO_HISTORY") { }
    protected REESTR_CLOSE_INFO_HISTORY(string DataName): base(DataName) { }
    protected REESTR_CLOSE_INFO_HISTORY (IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    protected REESTR_CLOSE_INFO_HISTORY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

  // AUTO>>>Class

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public const string aHistoryID = "HistoryID";

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public const string aReestrCloseInfoID = "ReestrCloseInfoID";

    ///<summary>
    /// Дата закрытия счета
    ///</summary>
    public const string aCloseDate = "CloseDate";

    ///<summary>
    ///Тип изменения
    ///</summary>
    public const string pChangeType = "ChangeType";
    ///<summary>
    ///Набор изменений
    ///</summary>
    public const string pChangeset = "Changeset";
    ///<summary>
    ///Счет
    ///</summary>
    public const string pSchet = "Schet";
    ///<summary>
    ///Пользователь
    ///</summary>
    public const string pUsers = "Users";
    ///<summary>
    ///Сотрудник
    ///</summary>
    public const string pWorker = "Worker";
    ///<summary>
    /// Информация о закрытии счетов реестров - история изменений
    ///</summary>
    public const string ObjectDescription = "Информация о закрытии счетов реестров - история изменений";
    /// <summary>
    /// Separate entity from IES.REESTR_CLOSE_INFO. History rows are created and looked up under
    /// this name.
    /// </summary>
    public const string _Entity = "IES.REESTR_CLOSE_INFO_HISTORY";
    protected override BaseObject KernelGetObject (IObjectDescription od, Apartment apartment, object pkValue) {
      return new REESTR_CLOSE_INFO_HISTORY(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject() {
      return new REESTR_CLOSE_INFO_HISTORY(DataName);
    }

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public IntField HistoryID => (IntField)Fields[aHistoryID];

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public GuidField ReestrCloseInfoID => (GuidField)Fields[aReestrCloseInfoID];

    ///<summary>
    /// Дата закрытия счета
    ///</summary>
    public DateTimeField CloseDate => (DateTimeField)Fields[aCloseDate];
    /// <summary>
    /// Change kind held as a link to an ENUMS object. Reading it casts Value, so an unset field
    /// gives null.
    /// </summary>
    public ENUMS ChangeType
    {
      get => (ENUMS)Fields[pChangeType].Value;
      set => Fields[pChangeType].Value = value;
    }
    /// <summary>
    /// Groups this history row with others under one CHANGESET object.
    /// </summary>
    public CHANGESET Changeset
    {
      get => (CHANGESET)Fields[pChangeset].Value;
      set => Fields[pChangeset].Value = value;
    }
    public SCHET Schet
    {
      get => (SCHET)Fields[pSchet].Value;
      set => Fields[pSchet].Value = value;
    }
    public USERS Users
    {
      get => (USERS)Fields[pUsers].Value;
      set => Fields[pUsers].Value = value;
    }
    public WORKER Worker
    {
      get => (WORKER)Fields[pWorker].Value;
      set => Fields[pWorker].Value = value;
    }

    /// <summary>
    /// Typed factory for history rows. The primaryKey overload below takes the integer HistoryID
    /// value, not a GUID.
    /// </summary>
    public static new REESTR_CLOSE_INFO_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null) return (REESTR_CLOSE_INFO_HISTORY)BaseObject.GetInstance(_Entity, isNew);
      return (REESTR_CLOSE_INFO_HISTORY)apartment.GetInstance(_Entity, isNew);
    }
    public static new REESTR_CLOSE_INFO_HISTORY GetInstance (object primaryKey, Apartment apartment = null) {
      if (apartment == null) return (REESTR_CLOSE_INFO_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
      return (REESTR_CLOSE_INFO_HISTORY)apartment.GetInstance(_Entity, primaryKey);
    }

    public static readonly GEst.Expression.StepString siaHistoryID = new GEst.Expression.StepString("HistoryID");

    public static readonly GEst.Expression.StepString siaReestrCloseInfoID = new GEst.Expression.StepString("ReestrCloseInfoID");

    public static readonly GEst.Expression.StepString siaCloseDate = new GEst.Expression.StepString("CloseDate");

    public static readonly GEst.Expression.StepString sipChangeType = new GEst.Expression.StepString("ChangeType");

    public static readonly GEst.Expression.StepString sipChangeset = new GEst.Expression.StepString("Changeset");

    public static readonly GEst.Expression.StepString sipSchet = new GEst.Expression.StepString("Schet");

    public static readonly GEst.Expression.StepString sipUsers = new GEst.Expression.StepString("Users");

    public static readonly GEst.Expression.StepString sipWorker = new GEst.Expression.StepString("Worker");
    // <<<Class AUTO
  }

  /// <summary>
  /// Payment refusal reason for a SCHET_SLUCH. It combines a service id string, a sanction flag, a
  /// comment and a sanction-type choice with links to a F014 deny reason and a SMO_ACT_ITEM.
  /// </summary>
  [System.Serializable]
  public class REFREASON : IESDataObject
  {
    public REFREASON(): base("IES.REFREASON") { }
    protected REFREASON(string DataName): base(DataName) { }
    protected REFREASON (IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    protected REFREASON(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

  // AUTO>>>Class

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public const string aRefreasonID = "RefreasonID";

    ///<summary>
    /// Код услуги или её порядковый номер в счете
    ///</summary>
    public const string aIDSERV = "IDSERV";

    ///<summary>
    /// Признак экспертного заключения об оказании медпомощи ненадлежащего качества
    ///</summary>
    public const string aIS_SANK = "IS_SANK";

    ///<summary>
    /// Комментарий
    ///</summary>
    public const string aCOMMENT = "COMMENT";
    ///<summary>
    /// Штрафные санкции (Тип)
    ///F006_SANCTION_TYPE
    ///</summary>
    public const string chSanctionType = "SanctionType";
    ///<summary>
    ///Счет "Старший"
    ///</summary>
    public const string pSchetSluch = "SchetSluch";
    ///<summary>
    ///Причина отказа в оплате мед.помощи
    ///</summary>
    public const string pDenyReason = "DenyReason";
    ///<summary>
    ///Выявленное нарушение
    ///</summary>
    public const string pSmoActItem = "SmoActItem";
    ///<summary>
    /// Причина отказа в оплате медицинской помощи
    ///</summary>
    public const string ObjectDescription = "Причина отказа в оплате медицинской помощи";
    public const string _Entity = "IES.REFREASON";
    protected override BaseObject KernelGetObject (IObjectDescription od, Apartment apartment, object pkValue) {
      return new REFREASON(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject() {
      return new REFREASON(DataName);
    }

    ///<summary>
    /// Ключ сущности
    ///</summary>
    public GuidField RefreasonID => (GuidField)Fields[aRefreasonID];

    ///<summary>
    /// Код услуги или её порядковый номер в счете
    ///</summary>
    public StringField IDSERV => (StringField)Fields[aIDSERV];

    ///<summary>
    /// Признак экспертного заключения об оказании медпомощи ненадлежащего качества
    ///</summary>
    public BoolField IS_SANK => (BoolField)Fields[aIS_SANK];

    ///<summary>
    /// Комментарий
    ///</summary>
    public StringField COMMENT => (StringField)Fields[aCOMMENT];

    ///<summary>
    /// Штрафные санкции (Тип)
    ///F006_SANCTION_TYPE
    ///</summary>
    public ChoiceField SanctionType => (ChoiceField)Fields[chSanctionType];
    /// <summary>
    /// Case being refused. The field name "SchetSluch" and type SCHET_SLUCH match KSG_CALC's link.
    /// </summary>
    public SCHET_SLUCH SchetSluch
    {
      get => (SCHET_SLUCH)Fields[pSchetSluch].Value;
      set => Fields[pSchetSluch].Value = value;
    }
    /// <summary>
    /// Reason link into F014_DENY_REASON, one per REFREASON row, since the field holds a single
    /// object.
    /// </summary>
    public F014_DENY_REASON DenyReason
    {
      get => (F014_DENY_REASON)Fields[pDenyReason].Value;
      set => Fields[pDenyReason].Value = value;
    }
    /// <summary>
    /// Optional-looking link to the act item the refusal came from. Like the other links, an empty
    /// field reads as null.
    /// </summary>
    public SMO_ACT_ITEM SmoActItem
    {
      get => (SMO_ACT_ITEM)Fields[pSmoActItem].Value;
      set => Fields[pSmoActItem].Value = value;
    }

    /// <summary>
    /// Typed factory for REFREASON with the usual apartment-or-global routing.
    /// </summary>
    public static new REFREASON GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null) return (REFREASON)BaseObject.GetInstance(_Entity, isNew);
      return (REFREASON)apartment.GetInstance(_Entity, isNew);
    }
    public static new REFREASON GetInstance (object primaryKey, Apartment apartment = null) {
      if (apartment == null) return (REFREASON)BaseObject.GetInstance(_Entity, primaryKey);
      return (REFREASON)apartment.GetInstance(_Entity, primaryKey);
    }

    public static readonly GEst.Expression.StepString siaRefreasonID = new GEst.Expression.StepString("RefreasonID");

    public static readonly GEst.Expression.StepString siaIDSERV = new GEst.Expression.StepString("IDSERV");

    public static readonly GEst.Expression.StepString siaIS_SANK = new GEst.Expression.StepString("IS_SANK");

    public static readonly GEst.Expression.StepString siaCOMMENT = new GEst.Expression.StepString("COMMENT");

    /// <summary>
    /// The sich prefix marks the choice-field step for SanctionType, distinct from the sia and sip
    /// steps.
    /// </summary>
    public static readonly GEst.Expression.StepString sichSanctionType = new GEst.Expression.StepString("SanctionType");

    public static readonly GEst.Expression.StepString sipSchetSluch = new GEst.Expression.StepString("SchetSluch");

    public static readonly GEst.Expression.StepString sipDenyReason = new GEst.Expression.StepString("DenyReason");

    public static readonly GEst.Expression.StepString sipSmoActItem = new GEst.Expression.StepString("SmoActItem");

    /// <summary>
    /// Integer codes for the SanctionType choice, named only by their values 0, 1 and 2. Compare
    /// against these constants instead of bare literals so uses can be found.
    /// </summary>
    public static class _SanctionType {
      public const int _0 = 0;
      public const int _1 = 1;
      public const int _2 = 2;
    }
    // <<<Class AUTO
  }
}
