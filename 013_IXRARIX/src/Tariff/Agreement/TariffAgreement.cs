using System;
using System.Runtime.Serialization;

using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TariffSections;
using Types;
using b48ed280d5714673a5a2285833469aac;
using d750f4b30bed4173934c2a4d543d0eb1;
using __ne48c0643124cfecc19c98cff;
using __nef40760483bc017dbaefce9e;

namespace Tariff.Agreement {
	/// <summary>
	/// Серверная сущность "Тарифное соглашение"
	/// </summary>
	[Serializable()]
	public partial class TariffAgreement : PersistentObjectBase {
		/// <summary>
		/// Создает "пустой" экземпляр сущности
		/// </summary>
		public TariffAgreement() : 
				base("IXRARIX.TARIFF_AGREEMENT") {
		}
		
		/// <summary>
		/// Создает "пустой" экземпляр сущности
		/// </summary>
		/// <param name="DataName">Имя сущности, которая более конкретная по сравнению с текущей</param>
		protected TariffAgreement(string DataName) : 
				base(DataName) {
		}
		
		/// <summary>
		/// Создает экземпляр сущности с заполнением первичного ключа
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия сервера</param>
		/// <param name="pkValue">Значение первичного ключа для инициализации</param>
		protected TariffAgreement(ObjectDefinition od, Session apartment, object pkValue) : 
				base(od, apartment, pkValue) {
		}
		
		/// <summary>
		/// Создает экземпляр сущности при десериализации
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации</param>
		/// <param name="context">Описание источника и назначения определенного потока сериализации</param>
		protected TariffAgreement(SerializationInfo info, StreamingContext context) : 
				base(info, context) {
		}
		
		/// <summary>
		/// Создает экземпляр класса с начальными значениями
		/// </summary>
		/// <param name="definition">Описание объекта</param>
		/// <param name="session">Сессия сервера</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Объект бизнес-логики. Тип создаваемого объекта соответствует типу сущности</returns>
		protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object pkValue) {
			// Lets the base class create keyed instances as TariffAgreement, which the relation
			// overrides below rely on.
			return new TariffAgreement(definition, session, pkValue);
		}
		
		/// <summary>
		/// Создает экземпляр сущности того же типа
		/// </summary>
		protected override EntityInstance CreateCopy() {
			// The copy keeps the data name of the actual instance, so subtypes are not reduced to
			// "IXRARIX.TARIFF_AGREEMENT".
			return new TariffAgreement(EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Идентификатор тарифного соглашения
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public IdValue TariffAgreementID() {
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffAgreementID");
		}
		
		/// <summary>
		/// Код
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValue Code() {
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");
		}
		
		/// <summary>
		/// Наименование
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValue Name() {
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");
		}
		
		/// <summary>
		/// Дата начала действия
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValue DateBegin() {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateBegin");
		}
		
		/// <summary>
		/// Тип конфигурации
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public CodeValue ConfigurationType() {
			// ConfigurationType is read as a code value; its allowed codes are defined by the
			// field, not here.
			return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ConfigurationType");
		}
		
		/// <summary>
		/// Раздел тарифного соглашения
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public TariffSection TariffSection() {
			// The stored value is a reference that is turned into a TariffSection entity on read.
			return (TariffSection)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffSection"));
		}
		
		/// <summary>
		/// Раздел тарифного соглашения
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public void TariffSection(TariffSection value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffSection"), value);
		}
		
		/// <summary>
		/// Тарифные группы
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public EntityCollection TariffGroups() {
			// The four collection accessors return the live collection object from the field set,
			// not a copy, so changes to it act on the entity.
			return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffGroups");
		}
		
		/// <summary>
		/// Коэффициенты соглашения
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public EntityCollection AgreementCoefficients() {
			return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "AgreementCoefficients");
		}
		
		/// <summary>
		/// Значения тарифных групп
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public EntityCollection TariffValueGroups() {
			return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffValueGroups");
		}
		
		/// <summary>
		/// Таблица параметров тарифа
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public EntityCollection TariffParameters() {
			return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffParameters");
		}
		
		/// <summary>
		/// Создает сущность со значениями по умолчанию, не создавая реальную запись в базе сервера
		/// </summary>
		/// <param name="loadAll">Если значение true, то загрузить все свойства сущности</param>
		/// <param name="session">Если значение не Null, то создает объект на сервере. По умолчанию объект создается на клиенте</param>
		/// <returns>Объект бизнес-логики. Тип создаваемого объекта соответствует типу сущности</returns>
		public static TariffAgreement Create(bool loadAll = true, Session session = null) {
			// Session decides the side: null creates on the client, otherwise the entity is
			// created inside the given server session.
			if ((session == null)) {
				return ((TariffAgreement)(EntityFactory.CreateOnClient("IXRARIX.TARIFF_AGREEMENT", loadAll)));
			}
			return ((TariffAgreement)(EntityLoader.CreateOnServer(session, "IXRARIX.TARIFF_AGREEMENT", loadAll)));
		}
		
		/// <summary>
		/// Загружает сущность по первичному ключу
		/// </summary>
		/// <param name="key">Значение первичного ключа загружаемого объекта</param>
		/// <param name="session">Если значение не Null, то загружает объект на сервере. По умолчанию объект загружается на клиенте</param>
		/// <returns>Объект бизнес-логики. Тип создаваемого объекта соответствует типу сущности</returns>
		public static TariffAgreement Load(object key, Session session = null) {
			if ((session == null)) {
				return ((TariffAgreement)(EntityCreator.LoadOnClient("IXRARIX.TARIFF_AGREEMENT", key)));
			}
			return ((TariffAgreement)(EntityFinder.LoadOnServer(session, "IXRARIX.TARIFF_AGREEMENT", key)));
		}
		
		/// <summary>
		/// Инициализирует объект после создания
		/// </summary>
		protected override void OnInitialize() {
			// Standard initialization runs first, and then the state is reset to 0, so anything
			// initialization marks on the state does not remain.
			CreationHelper.Initialize(this);
			StateManager.SetState(EntityStateAccess.GetState(this), 0);
		}
		
		/// <summary>
		/// Связывает коллекции значений тарифных групп и параметров тарифа с данными сервера
		/// </summary>
		/// <param name="context">Контекст выполнения</param>
		/// <returns>Результат построения связей</returns>
		public override f66a78535f394dee8f973086ff9aeca8.ValidationResult BuildRelations(__n80f474ed0ca38e45698de3c5.ValidationContext context) {
			// The base relations are built first; the two collections below are attached to the
			// relations in that result, so the order cannot change.
			f66a78535f394dee8f973086ff9aeca8.ValidationResult result = QueryBuilder.BuildBaseRelations(this, context);
			// Extra linking is done only for the server-type context; for any other context only
			// the base relations are returned.
			if ((context is __nb4e874d8b55b362c48396b2b.ValidationContext)) {
				// Each collection column is tied to the data source of its own item entity;
				// swapping the two names would link the wrong rows.
				CollectionLinker.Attach(FieldResolver.GetRelation(result, TariffValueGroupsColumn), DataResolver.Resolve("IXRARIX.TARIFF_VALUE_GROUP", context));
				CollectionLinker.Attach(FieldResolver.GetRelation(result, TariffParametersColumn), DataResolver.Resolve("IXRARIX.TARIFF_PARAMETER", context));
			}
			return result;
		}
		
		/// <summary>
		/// Формирует связи коллекций значений тарифных групп и параметров тарифа
		/// </summary>
		/// <param name="context">Контекст сервера</param>
		/// <returns>Результат формирования связей</returns>
		protected override __n7cd98456cb1672a09b5420af.ValidationResult CreateRelations(__nb4e874d8b55b362c48396b2b.ValidationContext context) {
			// Builds on the base result and then appends the value-group and parameter
			// collections, matching the two collections linked in BuildRelations.
			__n7cd98456cb1672a09b5420af.ValidationResult result = ValidationBuilder.CreateBaseResult(this, context);
			RelationValidator.AddCollection(this, context, TariffValueGroupsColumn, result);
			RelationValidator.AddCollection(this, context, TariffParametersColumn, result);
			return result;
		}
		
		/// <summary>
		/// Sets up every column name used by the accessors and relation methods;
		/// TariffValueGroupsColumn and TariffParametersColumn must be set before the relation
		/// methods run.
		/// </summary>
		static TariffAgreement() {
			TariffAgreementIdColumn = new FieldName("TariffAgreementID");
			CodeColumn = new FieldName("Code");
			NameColumn = new FieldName("Name");
			DateBeginColumn = new FieldName("DateBegin");
			ConfigurationTypeColumn = new FieldName("ConfigurationType");
			TariffSectionColumn = new FieldName("TariffSection");
			TariffGroupsColumn = new FieldName("TariffGroups");
			AgreementCoefficientsColumn = new FieldName("AgreementCoefficients");
			TariffValueGroupsColumn = new FieldName("TariffValueGroups");
			TariffParametersColumn = new FieldName("TariffParameters");
		}
	}
}
