namespace StopLists {
	/// <summary>
	///     Объект данных "Ошибка в списке Стоп" (#341)
	/// </summary>
	[global::System.SerializableAttribute]
	public partial class StopListError : Common.Data.PersistentObjectBase {
		static StopListError() {
			// The static constructor runs once per type, before the first instance or static
			// member is used. Each name here must match the string the matching getter passes to
			// FieldAccessor.GetField, or the two will point at different fields.
			NumberField = new FieldNames.FieldName("Number");
			DescriptionField = new FieldNames.FieldName("Description");
		}
		/// <summary>
		///     Конструктор по умолчанию.
		/// </summary>
		public StopListError() : 
				base("IES.STOP_LIST_ERROR") {
		}
		
		/// <summary>
		///     Конструктор для создания подкласса.
		/// </summary>
		protected StopListError(string DataName) : 
				base(DataName) {
		}
        
		/// <summary>
		///     Конструктор с параметрами.
		/// </summary>
		/// <param name="od">Объектный домен, из которого создается объект данных.</param>
		protected StopListError(Data2.ObjectDefinition od, 
				Domain.Session apartment, 
				object pkValue) : 
				base(od, apartment, pkValue) {
		}
        
		/// <summary>
		///     Конструктор для десериализации.
		/// </summary>
		/// <param name="info">Свойства сериализации.</param>
		/// <param name="context">Описание источника и назначения сериализующегося потока.</param>
		protected StopListError(global::System.Runtime.Serialization.SerializationInfo info, 
				global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}
        
		protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			// The persistence layer builds instances through this override, passing the
			// definition, the session and the key value. A subclass that does not override it will
			// get a plain StopListError back.
			return new StopListError(f, s, ap);
		}
		
		protected override EntityModels.EntityInstance CreateCopy() {
			// This creates a new, empty instance that carries only the data name of this object,
			// so a subclass copy keeps the subclass's data name instead of falling back to
			// "IES.STOP_LIST_ERROR". Field values are not passed through this constructor.
			return new StopListError(Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		///     Свойство "Номер"
		///     (#342).
		/// </summary>
		public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue Number() {
			// Every getter looks its field up by name at call time, so a misspelt name fails only
			// when the getter runs, not when the code is built.
			return ((global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number")));
		}
		
		/// <summary>
		///     Свойство "Описание"
		///     (#343).
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue Description() {
			return ((global::__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Description")));
		}
        
		/// <summary>
		///     Получает объект данных "Ошибка в списке Стоп".
		/// </summary>
		/// <param name="f">Добавлять к объекту фильтр безопасности.</param>
		/// <param name="s">Сессия, из которой необходимо получить объект. Если сессия не указана, объект извлекается без сессии.</param>
		/// <returns>Возвращает объект данных, если он существует.</returns>
		public static StopListError GetStopList(bool f = true, Domain.Session s = null) {
			// Without a session the object comes from EntityFactory.Create, and with one it comes
			// from EntityLoader.Load in that session. Either way, f only chooses whether the
			// security filter is added. No key is taken here.
			if ((s == null)) {
				// "IES.STOP_LIST_ERROR" is repeated in the default constructor, here, and in
				// FindStopList. All three must stay identical.
				return ((StopListError)(Runtime2.EntityFactory.Create("IES.STOP_LIST_ERROR", f)));
			}
			// The cast throws InvalidCastException if the loader returns an object of another
			// type. A null result passes through as null.
			return ((StopListError)(Runtime2.EntityLoader.Load(s, "IES.STOP_LIST_ERROR", f)));
		}
        
		/// <summary>
		///     Получает объект данных "Ошибка в списке Стоп".
		/// </summary>
		/// <param name="f">Значение ключа объекта.</param>
		/// <param name="s">Сессия, из которой необходимо получить объект. Если сессия не указана, объект извлекается без сессии.</param>
		/// <returns>Возвращает объект данных, если он существует.</returns>
		public static StopListError FindStopList(object f, Domain.Session s = null) {
			// Without a session the lookup goes through EntityCreator.Find, and with one it goes
			// through EntityFinder.Find in that session. The key value f is passed on unchanged.
			if ((s == null)) {
				return ((StopListError)(Runtime2.EntityCreator.Find("IES.STOP_LIST_ERROR", f)));
			}
			// A null result comes back as null. An object of another type makes the cast throw.
			return ((StopListError)(Runtime2.EntityFinder.Find(s, "IES.STOP_LIST_ERROR", f)));
		}
	}
}
namespace Services {
	/// <summary>
	///     Объект данных "тариф услуги МО" (#186)
	/// </summary>
	[global::System.SerializableAttribute]
	public partial class Service : Common.Data.PersistentObjectBase {
		static Service() {
			// The key field is "T001ServicesID", not "ServiceId". ServiceId() reads it by this
			// exact string.
			ServiceIdField = new FieldNames.FieldName("T001ServicesID");
			CodeField = new FieldNames.FieldName("Code");
			NameField = new FieldNames.FieldName("Name");
			// LeftIndex, RightIndex and TreeLevel are stored fields read as they are. Nothing here
			// recomputes them when Parent changes.
			LeftIndexField = new FieldNames.FieldName("LeftIndex");
			RightIndexField = new FieldNames.FieldName("RightIndex");
			TreeLevelField = new FieldNames.FieldName("TreeLevel");
			Uet1Field = new FieldNames.FieldName("Uet1");
			Uet2Field = new FieldNames.FieldName("Uet2");
			IsStomatField = new FieldNames.FieldName("IsStomat");
			// The stored name is "IsMUR", unlike the property name IsMur. IsMur() uses the
			// upper-case form, so both must change together.
			IsMurField = new FieldNames.FieldName("IsMUR");
			PayStatusField = new FieldNames.FieldName("PayStatus");
			ParentField = new FieldNames.FieldName("ParentID");
			// The field is "V005Sex" on Service but "Sex" on Doctor, so the two Sex properties
			// cannot share a field name.
			SexField = new FieldNames.FieldName("V005Sex");
			ChildrenField = new FieldNames.FieldName("Children");
			MoServicesField = new FieldNames.FieldName("MoServices");
			MoServiceProfilesField = new FieldNames.FieldName("MoServiceProfiles");
		}
		/// <summary>
		///     Конструктор по умолчанию.
		/// </summary>
		public Service() : 
				base("IES.T001_SERVICES") {
		}
		
		/// <summary>
		///     Конструктор для создания подкласса.
		/// </summary>
		protected Service(string DataName) : 
				base(DataName) {
		}
        
		/// <summary>
		///     Конструктор с параметрами.
		/// </summary>
		/// <param name="od">Объектный домен, из которого создается объект данных.</param>
		protected Service(Data2.ObjectDefinition od, 
				Domain.Session apartment, 
				object pkValue) : 
				base(od, apartment, pkValue) {
		}
        
		/// <summary>
		///     Конструктор для десериализации.
		/// </summary>
		/// <param name="info">Свойства сериализации.</param>
		/// <param name="context">Описание источника и назначения сериализующегося потока.</param>
		protected Service(global::System.Runtime.Serialization.SerializationInfo info, 
				global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}
        
		protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			// Returns a plain Service, so a subclass must override this to be built as its own
			// type by the persistence layer.
			return new Service(f, s, ap);
		}
		
		protected override EntityModels.EntityInstance CreateCopy() {
			// Uses the current object's data name rather than the default "IES.T001_SERVICES", so
			// copies of subclasses keep their own data name. Only the name is passed here, not
			// field values.
			return new Service(Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		///     Свойство "Первичный ключ"
		///     (#302).
		/// </summary>
		public global::Types.IdValue ServiceId() {
			return ((global::Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "T001ServicesID")));
		}
		
		/// <summary>
		///     Свойство "Код"
		///     (#110).
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue Code() {
			return ((global::__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code")));
		}
		
		/// <summary>
		///     Свойство "Наименование"
		///     (#111).
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue Name() {
			return ((global::__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name")));
		}
		
		/// <summary>
		///     Свойство "Индекс левый граничный"
		///     (#112).
		/// </summary>
		public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue LeftIndex() {
			// The value is read from the stored field. It is not computed from Parent or Children.
			return ((global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LeftIndex")));
		}
		
		/// <summary>
		///     Свойство "Индекс правый граничный"
		///     (#113).
		/// </summary>
		public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue RightIndex() {
			return ((global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "RightIndex")));
		}
		
		/// <summary>
		///     Свойство "Уровень в дереве"
		///     (#114).
		/// </summary>
		public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue TreeLevel() {
			return ((global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TreeLevel")));
		}
		
		/// <summary>
		///     Свойство "УЕТ 1"
		///     (#118).
		/// </summary>
		public global::__nc5b769568b2452f55dc268ed.MoneyValue Uet1() {
			// Uet1 and Uet2 are read as money values from separate fields. Nothing here computes
			// one from the other.
			return ((global::__nc5b769568b2452f55dc268ed.MoneyValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Uet1")));
		}
		
		/// <summary>
		///     Свойство "УЕТ 2"
		///     (#146).
		/// </summary>
		public global::__nc5b769568b2452f55dc268ed.MoneyValue Uet2() {
			return ((global::__nc5b769568b2452f55dc268ed.MoneyValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Uet2")));
		}
		
		/// <summary>
		///     Свойство "Стоматология"
		///     (#119).
		/// </summary>
		public global::__n3bc8671d28339bdca1440b46.FlagValue IsStomat() {
			return ((global::__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsStomat")));
		}
		
		/// <summary>
		///     Свойство "МУР"
		///     (#120).
		/// </summary>
		public global::__n3bc8671d28339bdca1440b46.FlagValue IsMur() {
			return ((global::__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsMUR")));
		}
		
		/// <summary>
		///     Свойство "Статус оплаты"
		///     (#121).
		/// </summary>
		public global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue PayStatus() {
			return ((global::d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PayStatus")));
		}
		
		/// <summary>
		///     Свойство "Родительская группировка"
		///     (#122).
		/// </summary>
		public global::Services.Service Parent() {
			// The stored field holds a reference, and ValueConverter.ToObject turns it into the
			// referenced object before the cast. If that object is not a Service, the cast throws.
			return ((global::Services.Service)(Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ParentID"))));
		}
		
		/// <summary>
		///     Свойство "Родительская группировка"
		///     (#122).
		/// </summary>
		public void Parent(global::Services.Service value) {
			// The reference is written through ValueWriter.SetReference rather than by assigning
			// the field, so the setter and the getter share one conversion path.
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ParentID"), value);
		}
		
		/// <summary>
		///     Свойство "Пол"
		///     (#185).
		/// </summary>
		public global::IesDictionaries.Sex Sex() {
			// The "V005Sex" field holds a reference that is converted to the Sex object before the
			// cast.
			return ((global::IesDictionaries.Sex)(Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V005Sex"))));
		}
		
		/// <summary>
		///     Свойство "Пол"
		///     (#185).
		/// </summary>
		public void Sex(global::IesDictionaries.Sex value) {
			// Writes the reference into "V005Sex" through the same writer used for Parent.
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V005Sex"), value);
		}
		
		/// <summary>
		///     Свойство "Дочерние группировки"
		/// </summary>
		public global::__nef40760483bc017dbaefce9e.EntityCollection Children() {
			// Returns the collection held in the "Children" field. Nothing in this class keeps it
			// in step with Parent on other services.
			return ((global::__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Children")));
		}
		
		/// <summary>
		///     Свойство "Группировка МО"
		/// </summary>
		public global::__nef40760483bc017dbaefce9e.EntityCollection MoServices() {
			return ((global::__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MoServices")));
		}
		
		/// <summary>
		///     Свойство "Профиль медпомощи"
		/// </summary>
		public global::__nef40760483bc017dbaefce9e.EntityCollection MoServiceProfiles() {
			return ((global::__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MoServiceProfiles")));
		}
        
		/// <summary>
		///     Получает объект данных "тариф услуги МО".
		/// </summary>
		/// <param name="f">Добавлять к объекту фильтр безопасности.</param>
		/// <param name="s">Сессия, из которой необходимо получить объект. Если сессия не указана, объект извлекается без сессии.</param>
		/// <returns>Возвращает объект данных, если он существует.</returns>
		public static global::Services.Service GetService(bool f = true, Domain.Session s = null) {
			// Same split as the other getters: the factory is used when there is no session, and
			// the session loader when there is one.
			if ((s == null)) {
				// "IES.T001_SERVICES" must match the data name in the default constructor and in
				// FindService.
				return ((global::Services.Service)(Runtime2.EntityFactory.Create("IES.T001_SERVICES", f)));
			}
			return ((global::Services.Service)(Runtime2.EntityLoader.Load(s, "IES.T001_SERVICES", f)));
		}
        
		/// <summary>
		///     Получает объект данных "тариф услуги МО".
		/// </summary>
		/// <param name="f">Значение ключа объекта.</param>
		/// <param name="s">Сессия, из которой необходимо получить объект. Если сессия не указана, объект извлекается без сессии.</param>
		/// <returns>Возвращает объект данных, если он существует.</returns>
		public static global::Services.Service FindService(object f, Domain.Session s = null) {
			// Same split as the other finders: the creator is used when there is no session, and
			// the session finder when there is one.
			if ((s == null)) {
				return ((global::Services.Service)(Runtime2.EntityCreator.Find("IES.T001_SERVICES", f)));
			}
			return ((global::Services.Service)(Runtime2.EntityFinder.Find(s, "IES.T001_SERVICES", f)));
		}
	}
}
namespace Doctors2 {
	/// <summary>
	///     Объект данных "Врач" (#87)
	/// </summary>
	[global::System.SerializableAttribute]
	public partial class Doctor : Common.Data.PersistentObjectBase {
		static Doctor() {
			// The key field is "DoctorID", which DoctorId() reads by this exact string.
			DoctorIdField = new FieldNames.FieldName("DoctorID");
			CodeField = new FieldNames.FieldName("Code");
			LastNameField = new FieldNames.FieldName("LastName");
			FirstNameField = new FieldNames.FieldName("FirstName");
			PatronymicField = new FieldNames.FieldName("Patronymic");
			BirthdayField = new FieldNames.FieldName("Birthday");
			WorkBeginDateField = new FieldNames.FieldName("WorkBeginDate");
			WorkEndDateField = new FieldNames.FieldName("WorkEndDate");
			// The stored name is upper-case "SNILS". Snils() must use the same string.
			SnilsField = new FieldNames.FieldName("SNILS");
			SexField = new FieldNames.FieldName("Sex");
			// The Organization property is stored under the field name "Mo". Keep this string and
			// the one used by Organization() and its setter the same when renaming anything.
			OrganizationField = new FieldNames.FieldName("Mo");
			// "DoctorSpecialitys" is the stored field name as written, and Specialities() looks it
			// up with the same spelling. Correcting the spelling here alone would leave the getter
			// and this name pointing at different fields.
			SpecialitiesField = new FieldNames.FieldName("DoctorSpecialitys");
			PostsField = new FieldNames.FieldName("DoctorPosts");
			MoStateDoctorsField = new FieldNames.FieldName("MoStateDoctors");
		}
		/// <summary>
		///     Конструктор по умолчанию.
		/// </summary>
		public Doctor() : 
				base("IES.T002_DOCTOR") {
		}
		
		/// <summary>
		///     Конструктор для создания подкласса.
		/// </summary>
		protected Doctor(string DataName) : 
				base(DataName) {
		}
        
		/// <summary>
		///     Конструктор с параметрами.
		/// </summary>
		/// <param name="od">Объектный домен, из которого создается объект данных.</param>
		protected Doctor(Data2.ObjectDefinition od, 
				Domain.Session apartment, 
				object pkValue) : 
				base(od, apartment, pkValue) {
		}
        
		/// <summary>
		///     Конструктор для десериализации.
		/// </summary>
		/// <param name="info">Свойства сериализации.</param>
		/// <param name="context">Описание источника и назначения сериализующегося потока.</param>
		protected Doctor(global::System.Runtime.Serialization.SerializationInfo info, 
				global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}
        
		protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			// Returns a plain Doctor, so a subclass must override this to be built as its own type
			// by the persistence layer.
			return new Doctor(f, s, ap);
		}
		
		protected override EntityModels.EntityInstance CreateCopy() {
			// As in the other types, the copy takes its data name from this object so subclasses
			// keep theirs. No field values go through this constructor.
			return new Doctor(Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		///     Свойство "Первичный ключ"
		///     (#1).
		/// </summary>
		public global::Types.IdValue DoctorId() {
			return ((global::Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DoctorID")));
		}
		
		/// <summary>
		///     Свойство "Код"
		///     (#2).
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue Code() {
			return ((global::__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code")));
		}
		
		/// <summary>
		///     Свойство "Фамилия"
		///     (#3).
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue LastName() {
			return ((global::__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LastName")));
		}
		
		/// <summary>
		///     Свойство "Имя"
		///     (#4).
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue FirstName() {
			return ((global::__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FirstName")));
		}
		
		/// <summary>
		///     Свойство "Отчество"
		///     (#5).
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue Patronymic() {
			return ((global::__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Patronymic")));
		}
		
		/// <summary>
		///     Свойство "Дата рождения"
		///     (#6).
		/// </summary>
		public global::b48ed280d5714673a5a2285833469aac.DateValue Birthday() {
			return ((global::b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Birthday")));
		}
		
		/// <summary>
		///     Свойство "Дата начала работы"
		///     (#7).
		/// </summary>
		public global::b48ed280d5714673a5a2285833469aac.DateValue WorkBeginDate() {
			return ((global::b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "WorkBeginDate")));
		}
		
		/// <summary>
		///     Свойство "Дата окончания работы"
		///     (#8).
		/// </summary>
		public global::b48ed280d5714673a5a2285833469aac.DateValue WorkEndDate() {
			return ((global::b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "WorkEndDate")));
		}
		
		/// <summary>
		///     Свойство "СНИЛС"
		///     (#9).
		/// </summary>
		public global::__ne48c0643124cfecc19c98cff.TextValue Snils() {
			return ((global::__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SNILS")));
		}
		
		/// <summary>
		///     Свойство "Пол"
		///     (#10).
		/// </summary>
		public global::IesDictionaries.Sex Sex() {
			// Doctor's field is "Sex" with no prefix, unlike the one on Service.
			return ((global::IesDictionaries.Sex)(Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Sex"))));
		}
		
		/// <summary>
		///     Свойство "Пол"
		///     (#10).
		/// </summary>
		public void Sex(global::IesDictionaries.Sex value) {
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Sex"), value);
		}
		
		/// <summary>
		///     Свойство "МО"
		///     (#11).
		/// </summary>
		public global::Medical.OrgRegistry.MedicalOrgForm Organization() {
			// "Mo" holds a reference that is converted to a MedicalOrgForm. If it converts to any
			// other type, the cast throws.
			return ((global::Medical.OrgRegistry.MedicalOrgForm)(Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Mo"))));
		}
		
		/// <summary>
		///     Свойство "МО"
		///     (#11).
		/// </summary>
		public void Organization(global::Medical.OrgRegistry.MedicalOrgForm value) {
			// Writes the organisation reference into "Mo".
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Mo"), value);
		}
		
		/// <summary>
		///     Свойство "Специализации врача"
		/// </summary>
		public global::__nef40760483bc017dbaefce9e.EntityCollection Specialities() {
			// Returns the collection stored under "DoctorSpecialitys".
			return ((global::__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DoctorSpecialitys")));
		}
		
		/// <summary>
		///     Свойство "Должности врача"
		/// </summary>
		public global::__nef40760483bc017dbaefce9e.EntityCollection Posts() {
			return ((global::__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DoctorPosts")));
		}
		
		/// <summary>
		///     Свойство "Состояния врачей"
		/// </summary>
		public global::__nef40760483bc017dbaefce9e.EntityCollection MoStateDoctors() {
			return ((global::__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MoStateDoctors")));
		}
        
		/// <summary>
		///     Получает объект данных "Врач".
		/// </summary>
		/// <param name="f">Добавлять к объекту фильтр безопасности.</param>
		/// <param name="s">Сессия, из которой необходимо получить объект. Если сессия не указана, объект извлекается без сессии.</param>
		/// <returns>Возвращает объект данных, если он существует.</returns>
		public static global::Doctors2.Doctor GetDoctor(bool f = true, Domain.Session s = null) {
			// The factory is used when there is no session, and the session loader when there is
			// one. f only controls the security filter.
			if ((s == null)) {
				// "IES.T002_DOCTOR" must match the data name in the default constructor and in
				// FindDoctor.
				return ((global::Doctors2.Doctor)(Runtime2.EntityFactory.Create("IES.T002_DOCTOR", f)));
			}
			return ((global::Doctors2.Doctor)(Runtime2.EntityLoader.Load(s, "IES.T002_DOCTOR", f)));
		}
        
		/// <summary>
		///     Получает объект данных "Врач".
		/// </summary>
		/// <param name="f">Значение ключа объекта.</param>
		/// <param name="s">Сессия, из которой необходимо получить объект. Если сессия не указана, объект извлекается без сессии.</param>
		/// <returns>Возвращает объект данных, если он существует.</returns>
		public static global::Doctors2.Doctor FindDoctor(object f, Domain.Session s = null) {
			// The creator is used when there is no session, and the session finder when there is
			// one. The key value f is passed on unchanged.
			if ((s == null)) {
				return ((global::Doctors2.Doctor)(Runtime2.EntityCreator.Find("IES.T002_DOCTOR", f)));
			}
			return ((global::Doctors2.Doctor)(Runtime2.EntityFinder.Find(s, "IES.T002_DOCTOR", f)));
		}
	}
}
