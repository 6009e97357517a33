namespace MedicalExpertiseFolderModel
{
    using System;
    
    /// <summary>
    /// Справочник - Папки МЭЭ
    /// </summary>
    [Serializable()]
    public class MedicalExpertiseFolder : Common.Data.PersistentObjectBase
    {
        /// <summary>Имя сущности по умолчанию</summary>
        public const string DefaultDataName = "IES.MEDICAL_EXPERTISE_FOLDER";
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName medExpFolderIdName = new FieldNames.FieldName("MedExpFolderId");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName captionName = new FieldNames.FieldName("Caption");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName contextName = new FieldNames.FieldName("Context");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName filterName = new FieldNames.FieldName("Filter");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName codeName = new FieldNames.FieldName("Code");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName schetFilterName = new FieldNames.FieldName("SchetFilter");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName reportPrefixName = new FieldNames.FieldName("ReportPrefix");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName isExpertiseCriteriaEnableDefaultName = new FieldNames.FieldName("IsExpertiseCriteriaEnableDefault");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName isReexpertiseName = new FieldNames.FieldName("IsReexpertise");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName isActiveName = new FieldNames.FieldName("IsActive");
        /// <summary>Имя поля</summary>
        public static readonly FieldNames.FieldName schetTypeName = new FieldNames.FieldName("SchetType");
        
        /// <summary>Инициализирует новый объект класса "Справочник - Папки МЭЭ"</summary>
        public MedicalExpertiseFolder() : 
                base(DefaultDataName)
        {
        }
        
        /// <summary>Инициализирует объект класса "Справочник - Папки МЭЭ" по имени</summary>
        /// <param name="DataName">Имя сущности</param>
        protected MedicalExpertiseFolder(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>Инициализирует объект класса "Справочник - Папки МЭЭ" по указанному описанию объекта</summary>
        /// <param name="od">Исходный объект</param>
        /// <param name="apartment">Сессия</param>
        protected MedicalExpertiseFolder(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>Инициализирует объект класса "Справочник - Папки МЭЭ" по десериализуемому объекту</summary>
        /// <param name="info">Объект, хранящий десериализуемые данные</param>
        /// <param name="context">Контекст десериализации</param>
        protected MedicalExpertiseFolder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>Объект Создание нового объекта Справочник - Папки МЭЭ</summary>
        /// <param name="f">Заполнять полями по умолчанию</param>
        /// <param name="s">Сессия</param>
        /// <returns>Новый объект Справочник - Папки МЭЭ</returns>
        public static MedicalExpertiseFolder Create(bool f = true, Domain.Session s = null)
        {
            // A null session means a free-standing object. A session ties the new folder to it.
            if ((s == null))
            {
                // The cast requires that DefaultDataName resolves to this class.
                return ((MedicalExpertiseFolder)(Runtime2.EntityFactory.Create(DefaultDataName, f)));
            }
            else
            {
                return ((MedicalExpertiseFolder)(Runtime2.EntityLoader.Create(s, DefaultDataName, f)));
            }
        }
        
        /// <summary>Объект Открытие объекта Справочник - Папки МЭЭ</summary>
        /// <param name="f">объект для открытия. Объект может быть первичным ключом, таблицей БД или конкретной сущностью</param>
        /// <param name="s">Сессия</param>
        /// <returns>Новый объект Справочник - Папки МЭЭ</returns>
        public static MedicalExpertiseFolder Create(object f, Domain.Session s = null)
        {
            // Overload choice matters here. A literal bool creates a new folder, while anything
            // else, even a boxed bool, is opened as a key, table or entity.
            if ((s == null))
            {
                return ((MedicalExpertiseFolder)(Runtime2.EntityCreator.Open(DefaultDataName, f)));
            }
            else
            {
                // The lookup is scoped to the given session.
                return ((MedicalExpertiseFolder)(Runtime2.EntityFinder.Open(s, DefaultDataName, f)));
            }
        }
        
        /// <summary>Создает новый объект для указанного состояния объекта</summary>
        /// <param name="f">объект базы данных</param>
        /// <param name="s">Сессия</param>
        /// <param name="ap">Состояние объекта</param>
        /// <returns>Созданный объект</returns>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // This must return this exact type for the runtime and the Create casts.
            return new MedicalExpertiseFolder(f, s, ap);
        }
        
        /// <summary>Создает копию объекта</summary>
        /// <returns>Созданный объект</returns>
        protected override EntityModels.EntityInstance CloneEntity()
        {
            // The clone takes only the data name and not the field values.
            return new MedicalExpertiseFolder(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <summary>ИД папки</summary>
        public Types.IdValue MedExpFolderId
        {
            get
            {
                // The literal "MedExpFolderId" differs in casing from the "ID" suffix of the other
                // entities. It must match medExpFolderIdName exactly.
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedExpFolderId")));
            }
        }
        
        /// <summary>Отображаемое имя папки</summary>
        public TextTypes.TextValue Caption
        {
            get
            {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Caption")));
            }
        }
        
        /// <summary>Контекст папки</summary>
        public TextTypes.TextValue Context
        {
            get
            {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Context")));
            }
        }
        
        /// <summary>Фильтр папки</summary>
        public TextTypes.TextValue Filter
        {
            get
            {
                // This filter text is exposed as stored. This class neither parses nor checks it.
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Filter")));
            }
        }
        
        /// <summary>Код папки</summary>
        public NumberTypes.CodeValue Code
        {
            get
            {
                // This is a numeric code type, unlike SchetType, which uses the code type from
                // another namespace.
                return ((NumberTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code")));
            }
        }
        
        /// <summary>Фильтр счетов</summary>
        public TextTypes.TextValue SchetFilter
        {
            get
            {
                // This is kept separate from Filter. Both are plain stored text, and neither is
                // checked here.
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetFilter")));
            }
        }
        
        /// <summary>Префикс отчетов</summary>
        public TextTypes.TextValue ReportPrefix
        {
            get
            {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReportPrefix")));
            }
        }
        
        /// <summary>Значение по умолчанию признака использования критериев экспертизы</summary>
        public FlagTypes.FlagValue IsExpertiseCriteriaEnableDefault
        {
            get
            {
                // This holds the stored default for the criteria setting. It is read-only here.
                return ((FlagTypes.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsExpertiseCriteriaEnableDefault")));
            }
        }
        
        /// <summary>Признак повторной экспертизы</summary>
        public FlagTypes.FlagValue IsReexpertise
        {
            get
            {
                return ((FlagTypes.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsReexpertise")));
            }
        }
        
        /// <summary>Признак активной папки</summary>
        public FlagTypes.FlagValue IsActive
        {
            get
            {
                // This is read-only here. Defaults for new folders come from OnInitialize.
                return ((FlagTypes.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsActive")));
            }
        }
        
        /// <summary>Тип счета</summary>
        public CodeTypes.CodeValue SchetType
        {
            get
            {
                // The value is cast to CodeTypes.CodeValue, not NumberTypes.CodeValue. The two are
                // different types, and mixing them up throws at runtime.
                return ((CodeTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetType")));
            }
        }
        
        /// <summary>Инициализирует объект</summary>
        protected override void OnInitialize()
        {
            // Base initialization must come before the two flag defaults so they are applied to
            // initialized fields.
            Runtime2.EntityInitializer.Initialize(this);
            // A new folder gets false for the first flag of this helper.
            Runtime2.FlagWriter.SetDefault(Runtime2.MedicalExpertiseFolderFields.GetFirstFlag(this), false);
            // A new folder gets true for the second flag. Swapping GetFirstFlag and GetSecondFlag
            // would invert both defaults.
            Runtime2.FlagWriter.SetDefault(Runtime2.MedicalExpertiseFolderFields.GetSecondFlag(this), true);
        }
    }
}
