using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using Runtime2;
using ExpertRecords;
using Medical.OrgRegistry;
using Dictionaries.Vnesht;
using Expert;
using MedicalExpert;
using Validation;
using ValidationContexts;
using FieldContexts;
using TextValues;
using EntityCollections;
using CodeValues;
using DateValues;

namespace SpecialityExperts
{
    /// <summary>
    /// Serializable, with a serialization constructor, so instances can be passed between sessions
    /// or processes.
    /// </summary>
    [Serializable]
    public class ExpertSpeciality : PersistentObjectBase
    {
#region Конструкторы
/// <summary>
        /// Конструктор без параметров
        /// </summary>
        public ExpertSpeciality() : base("IES.EXPERT_SPECIALITY") { }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="DataName">Данные хранимые в, конструкторе</param>
        protected ExpertSpeciality(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="od">Интерфейс конструктора объектов сущностей</param>
        /// <param name="apartment">Квартира для конструктора, если нет, то квартира хранищая текущий объект</param>
        /// <param name="pkValue">Значение ключа для нового объекта</param>
        protected ExpertSpeciality(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="info">Контейнер сериализации</param>
        /// <param name="context">Контекст сериализации</param>
        protected ExpertSpeciality(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context) { }

        /// <summary>
        /// Создание нового объекта с теми же параметрами конструктора
        /// </summary>
        /// <param name="f">Интерфейс конструктора объектов сущностей</param>
        /// <param name="s">Квартира</param>
        /// <param name="ap">Значение ключа для нового объекта</param>
        /// <returns>Новый объект сущности</returns>
        protected override EntityInstance CreateFromRecord(ObjectDefinition f, Session s, object ap)
        {
            // Used by the base class when it builds an instance from a stored record, so this has
            // to return this exact type.
            return new ExpertSpeciality(f, s, ap);
        }

        /// <summary>
        /// Создание копии объекта
        /// </summary>
        /// <returns>Новый объект сущности</returns>
        protected override EntityInstance CreateCopy()
        {
            // The copy keeps the same data name, so a copy of a derived entity built through the
            // protected string constructor keeps its own storage name.
            return new ExpertSpeciality(EntityHelper.GetDataName(this));
        }
#endregion

#region Основные свойства сущности
                        /// <summary>Уникальный глобальный идентификатор эксперта</summary>
        public IdValue GetExpertSpecialityId() { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertSpecialityID"); }
        
        /// <summary>
        /// Returns the stored field object, not a plain string; read its Value for the text itself.
        /// </summary>
        public TextValue GetOrganCode() { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ORGAN_COD"); }
        
        /// <summary>Телефон рабочий</summary>
        public TextValue GetPhone() { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PHONE"); }
        
        /// <summary>e-mail</summary>
        public TextValue GetEmail() { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "E_MAIL"); }
        
        public TextValue GetSpecialityNames() { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SPEC_NAMES"); }
        
        /// <summary>
        /// Date field stored under "DATA_K".
        /// </summary>
        public DateValue GetDataKind() { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATA_K"); }
        
        public TextValue GetOrganizationName() { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ORG_NAME"); }
        
        public TextValue GetPosition() { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOLGNOST"); }
        
        /// <summary>Стаж работы по специальности</summary>
        public CodeValue GetExperience() { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "STAZH"); }
        
        /// <summary>Дата назначения экспертом</summary>
        public DateValue GetBeginDate() { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_B"); }
        
        /// <summary>Дата увольнения экспертом</summary>
        public DateValue GetEndDate() { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_E"); }
        
        /// <summary>Причина увольнения</summary>
        public TextValue GetNameEnd() { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NAME_E"); }
        
        /// <summary>
        /// Date field stored under "DATE_RED".
        /// </summary>
        public DateValue GetRedactionDate() { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_RED"); }
        
        public TextValue GetAlternatePhone() { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PHONE2"); }
        
        public TextValue GetAlternateEmail() { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EMAIL2"); }
        
        /// <summary>
        /// Code field stored under "EKS_G"; the one stored under "EKS_RE" follows below.
        /// </summary>
        public CodeValue GetGrantedStatus() { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EKS_G"); }
        
        public CodeValue GetRevokedStatus() { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EKS_RE"); }
        
        /// <summary>Ид этой справочной таблицы, тип эксперта</summary>
        public ExpertEntity GetF004Expert()
        {
            // Reference fields are read and written through the field accessor, so a change made
            // through the setter shows up in the next call to the getter.
            return (ExpertEntity)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "F004Expert"));
        }
        public void SetF004Expert(ExpertEntity value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F004Expert"), value);
        }
        
        /// <summary>Ид этой справочной таблицы, учреждение направившее эксперта</summary>
        public MedicalOrgForm GetF003Mo()
        {
            return (MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "F003Mo"));
        }
        public void SetF003Mo(MedicalOrgForm value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F003Mo"), value);
        }
        
        /// <summary>Ид этой справочной таблицы</summary>
        public VneshtEntity GetR013Vnesht()
        {
            return (VneshtEntity)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "R013Vnesht"));
        }
        public void SetR013Vnesht(VneshtEntity value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "R013Vnesht"), value);
        }

        /// <summary>Список текстовых причин включения эксперта</summary>
        public EntityCollection GetExpertIncludes() { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertIncludes"); }
        
        /// <summary>Список текстовых причин исключения эксперта</summary>
        public EntityCollection GetExpertExcludes() { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertExcludes"); }
        
        /// <summary>Список дипломов выданных для  эксперта</summary>
        public EntityCollection GetExpertDiploms() { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertDiploms"); }
        
        /// <summary>Список категорий для эксперта</summary>
        public EntityCollection GetExpertCategories() { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertKategorys"); }
        
        /// <summary>Список сертификатов для эксперта</summary>
        public EntityCollection GetExpertCertificates() { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertCertificates"); }
        
        /// <summary>Список учебных заведений</summary>
        public EntityCollection GetExpertUchSts() { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertUchSts"); }
        
        /// <summary>Список выписанных удостоверений по подготовке экспертов</summary>
        public EntityCollection GetExpertPrepares() { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertPrepares"); }
        
        public static ExpertSpeciality FetchExpert(bool f = true, Session s = null)
        {
            // Without a session the object is made by the global factory; with a session it is
            // loaded in that session, so it belongs to the caller's unit of work.
            return s == null ? (ExpertSpeciality)EntityFactory.Create("IES.EXPERT_SPECIALITY", f) : (ExpertSpeciality)EntityLoader.Load(s, "IES.EXPERT_SPECIALITY", f);
        }
        ///<summary>Получить объект по индентификатору</summary>
        public static ExpertSpeciality FetchExpertByKey(object f, Session s = null)
        {
            // The key is passed as given; with no session the lookup is global, otherwise it runs
            // in the given session.
            return s == null ? (ExpertSpeciality)EntityCreator.GetObjectBy("IES.EXPERT_SPECIALITY", f) : (ExpertSpeciality)EntityFinder.Find(s, "IES.EXPERT_SPECIALITY", f);
        }
#endregion

#region Основные методы
        /// <summary>
        /// Метод вызывается при инициализации объекта
        /// </summary>
        protected override void InitializeDefaults()
        {
                        //Инициализация автоматических атрибутов
            ATTRIBUTE_DEFAULT_VALUES.Default(this);
            // New objects get the change date from the fixed current date as soon as they are
            // initialised, after the automatic attribute defaults have been applied.
            DATE_CHANGED.Value = FixCurrentDateChange.Date;
        }
        /// <summary>
        /// Метод вызывается при проверки данных объекта на корректность перед сохранением
        /// </summary>
        /// <param name="f">Контекст проверки</param>
        /// <returns>Коллекция сообщений об ошибках</returns>
        protected override ValidationResult Validate(ValidationContext f)
        {
            // Every check adds to one result instead of returning early, so a single save attempt
            // reports all the problems at once.
            ValidationResult s = new ValidationResult(this, f);
                        //Должна быть минимум 1 причина добавления эксперта
            if(GetExpertIncludes().Count == 0)
            {
                s.Add(this, expertIncludesField, "Должна быть минимум 1 причина добавления эксперта");
            }
            // Workplace must come from exactly one source, the reference entry or the free-text
            // name; this branch handles the case where neither is given.
            if(GetF003Mo() == null && String.IsNullOrEmpty(GetOrganizationName().Value))
            {
                // The same message is attached to both fields so that each input shows the error,
                // whichever one the user is looking at.
                s.Add(this, f003MoField, "Должно быть заполнено место работы по справочнику или в свободной форме");
                s.Add(this, organizationNameField, "Должно быть заполнено место работы по справочнику или в свободной форме");
            }
            // Having both sources filled is also an error; together with the check above this
            // keeps exactly one workplace entry.
            if(GetF003Mo() != null && !String.IsNullOrEmpty(GetOrganizationName().Value))
            {
                s.Add(this, f003MoField, "Нужно заполнить только одно из полей с местом работы");
                s.Add(this, organizationNameField, "Нужно заполнить только одно из полей с местом работы");
            }
            return s;
        }
        /// <summary>
        /// Метод, вызывающийся при запросе полей отображения по умолчанию
        /// </summary>
        /// <param name="f">Контекст поля</param>
        /// <param name="s">Имя поля</param>
        protected override void LoadLookupText(FieldContext f, FieldName s)
        {
            string id = f.Descriptor.Id;
            // Both lookup fields are built here from linked lists rather than from stored columns;
            // any other field id falls through to the base lookup at the end of the method.
            if(String.Compare(id, "NAIM_KAT") == 0 || String.Compare(id, "NAIM_STEP") == 0)
            {
                if(String.Compare(id, "NAIM_KAT") == 0)
                {
                    string v = String.Empty;
                    foreach(ExpertCategory obj in this.GetExpertCategories())
                    {
                        // Categories without a linked reference entry are skipped silently, so the
                        // text can be shorter than the category list, and an empty list yields an
                        // empty string rather than null.
                        if(obj.F010Ecper != null)
                        {
                            // Entries are joined with "; " and the separator is added only once
                            // text has begun, so three categories give "A; B; C" and a single
                            // category gives just its name with no separator.
                            v = String.Format("{0}{1}{2}", v, v == String.Empty ? String.Empty : "; ", StringFormatter.TrimStart(obj.F010Ecper.NAIME));
                        }
                    }
                    // The method returns right after writing the value so that the base lookup
                    // never overwrites the built text.
                    ValueWriter.SetValue(f, v);
                    return;
                }
                // Reaching this point means the id is "NAIM_STEP", because the outer condition
                // admits only the two ids and "NAIM_KAT" has already returned.
                string w = String.Empty;
                foreach(ExpertDegree obj in this.GetExpertPrepares())
                {
                    // Training entries without a linked reference entry are skipped, in the same
                    // way as categories, and the text is joined with the same "; " rule.
                    if(obj.F032SpecExp != null)
                    {
                        w = String.Format("{0}{1}{2}", w, w == String.Empty ? String.Empty : "; ", StringFormatter.TrimStart(obj.F032SpecExp.NAME2));
                    }
                }
                ValueWriter.SetValue(f, w);
                return;
            }
            base.LoadLookupText(f, s);
        }
#endregion

#region Константы идентификаторы атрибутов
        /// <summary>Константа для атрибута\ссылки ExpertSpecialityID</summary>
        public static readonly FieldName specialityIdField = new FieldName("ExpertSpecialityID");
        /// <summary>Константа для атрибута\ссылки ORGAN_COD</summary>
        public static readonly FieldName organCodeField = new FieldName("ORGAN_COD");
        /// <summary>Константа для атрибута\ссылки PHONE</summary>
        public static readonly FieldName phoneField = new FieldName("PHONE");
        /// <summary>Константа для атрибута\ссылки E_MAIL</summary>
        public static readonly FieldName emailField = new FieldName("E_MAIL");
        /// <summary>Константа для атрибута\ссылки SPEC_NAMES</summary>
        public static readonly FieldName specialityNamesField = new FieldName("SPEC_NAMES");
        /// <summary>Константа для атрибута\ссылки DATA_K</summary>
        public static readonly FieldName dataKindField = new FieldName("DATA_K");
        /// <summary>Константа для атрибута\ссылки ORG_NAME</summary>
        public static readonly FieldName organizationNameField = new FieldName("ORG_NAME");
        /// <summary>Константа для атрибута\ссылки DOLGNOST</summary>
        public static readonly FieldName positionField = new FieldName("DOLGNOST");
        /// <summary>Константа для атрибута\ссылки STAZH</summary>
        public static readonly FieldName experienceField = new FieldName("STAZH");
        /// <summary>Константа для атрибута\ссылки DATE_B</summary>
        public static readonly FieldName beginDateField = new FieldName("DATE_B");
        /// <summary>Константа для атрибута\ссылки DATE_E</summary>
        public static readonly FieldName endDateField = new FieldName("DATE_E");
        /// <summary>Константа для атрибута\ссылки NAME_E</summary>
        public static readonly FieldName nameEndField = new FieldName("NAME_E");
        /// <summary>Константа для атрибута\ссылки DATE_RED</summary>
        public static readonly FieldName redactionDateField = new FieldName("DATE_RED");
        /// <summary>Константа для атрибута\ссылки PHONE2</summary>
        public static readonly FieldName alternatePhoneField = new FieldName("PHONE2");
        /// <summary>Константа для атрибута\ссылки EMAIL2</summary>
        public static readonly FieldName alternateEmailField = new FieldName("EMAIL2");
        /// <summary>Константа для атрибута\ссылки EKS_G</summary>
        public static readonly FieldName grantedStatusField = new FieldName("EKS_G");
        /// <summary>Константа для атрибута\ссылки EKS_RE</summary>
        public static readonly FieldName revokedStatusField = new FieldName("EKS_RE");
        /// <summary>Константа для атрибута\ссылки F004Expert</summary>
        public static readonly FieldName f004ExpertField = new FieldName("F004Expert");
        /// <summary>Константа для атрибута\ссылки F003Mo</summary>
        public static readonly FieldName f003MoField = new FieldName("F003Mo");
        /// <summary>Константа для атрибута\ссылки R013Vnesht</summary>
        public static readonly FieldName r013VneshtField = new FieldName("R013Vnesht");
        /// <summary>Константа для атрибута\ссылки ExpertIncludes</summary>
        public static readonly FieldName expertIncludesField = new FieldName("ExpertIncludes");
        /// <summary>Константа для атрибута\ссылки ExpertExcludes</summary>
        public static readonly FieldName expertExcludesField = new FieldName("ExpertExcludes");
        /// <summary>Константа для атрибута\ссылки ExpertDiploms</summary>
        public static readonly FieldName expertDiplomsField = new FieldName("ExpertDiploms");
        /// <summary>Константа для атрибута\ссылки ExpertKategorys</summary>
        public static readonly FieldName expertCategoriesField = new FieldName("ExpertKategorys");
        /// <summary>Константа для атрибута\ссылки ExpertCertificates</summary>
        public static readonly FieldName expertCertificatesField = new FieldName("ExpertCertificates");
        /// <summary>Константа для атрибута\ссылки ExpertUchSts</summary>
        public static readonly FieldName expertUchStsField = new FieldName("ExpertUchSts");
        /// <summary>Константа для атрибута\ссылки ExpertPrepares</summary>
        public static readonly FieldName expertPreparesField = new FieldName("ExpertPrepares");
        /// <summary>Константа для атрибута\ссылки NAIM_KAT</summary>
        public static readonly FieldName naimKatField = new FieldName("NAIM_KAT");
        /// <summary>Константа для атрибута\ссылки NAIM_STEP</summary>
        public static readonly FieldName naimStepField = new FieldName("NAIM_STEP");
#endregion
    }

}
