using System;
using System.Runtime.Serialization;

using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using b48ed280d5714673a5a2285833469aac;
using __nc5b769568b2452f55dc268ed;

namespace Soul.Tariff {
	/// <summary>
	/// Серверная сущность "Подушевой тариф"
	/// </summary>
	[Serializable()]
	public partial class SoulTariff : PersistentObjectBase {
		/// <summary>
		/// Создает "пустой" экземпляр сущности
		/// </summary>
		public SoulTariff() : 
				base("IXRARIX.SOUL_TARIFF") {
		}
		
		/// <summary>
		/// Создает "пустой" экземпляр сущности
		/// </summary>
		/// <param name="DataName">Имя сущности, которая более конкретная по сравнению с текущей</param>
		protected SoulTariff(string DataName) : 
				base(DataName) {
		}
		
		/// <summary>
		/// Создает экземпляр сущности с заполнением первичного ключа
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия сервера</param>
		/// <param name="pkValue">Значение первичного ключа для инициализации</param>
		protected SoulTariff(ObjectDefinition od, Session apartment, object pkValue) : 
				base(od, apartment, pkValue) {
		}
		
		/// <summary>
		/// Создает экземпляр сущности при десериализации
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации</param>
		/// <param name="context">Описание источника и назначения определенного потока сериализации</param>
		protected SoulTariff(SerializationInfo info, StreamingContext context) : 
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
			// Overrides the base factory so that keyed instances built by the framework come back
			// typed as SoulTariff.
			return new SoulTariff(definition, session, pkValue);
		}
		
		/// <summary>
		/// Создает экземпляр сущности того же типа
		/// </summary>
		protected override EntityInstance CreateCopy() {
			// The copy reuses this instance's data name, so a derived entity copied through the
			// base type keeps its own name.
			return new SoulTariff(EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Идентификатор тарифа
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public IdValue SoulTariffID() {
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SoulTariffID");
		}
		
		/// <summary>
		/// Тариф
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public MoneyValue Tariff() {
			// Tariff is stored as a money value; the cast fails if the field is defined with
			// another type.
			return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Tariff");
		}
		
		/// <summary>
		/// Дата начала действия
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValue DateBegin() {
			// Each field name string must stay identical to its counterpart in the static
			// constructor, since lookups are by text.
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateBegin");
		}
		
		/// <summary>
		/// Создает сущность со значениями по умолчанию, не создавая реальную запись в базе сервера
		/// </summary>
		/// <param name="loadAll">Если значение true, то загрузить все свойства сущности</param>
		/// <param name="session">Если значение не Null, то создает объект на сервере. По умолчанию объект создается на клиенте</param>
		/// <returns>Объект бизнес-логики. Тип создаваемого объекта соответствует типу сущности</returns>
		public static SoulTariff Create(bool loadAll = true, Session session = null) {
			// Without a session the entity is built on the client and no server record is touched;
			// with one it is built in that server session.
			if ((session == null)) {
				return ((SoulTariff)(EntityFactory.CreateOnClient("IXRARIX.SOUL_TARIFF", loadAll)));
			}
			return ((SoulTariff)(EntityLoader.CreateOnServer(session, "IXRARIX.SOUL_TARIFF", loadAll)));
		}
		
		/// <summary>
		/// Загружает сущность по первичному ключу
		/// </summary>
		/// <param name="key">Значение первичного ключа загружаемого объекта</param>
		/// <param name="session">Если значение не Null, то загружает объект на сервере. По умолчанию объект загружается на клиенте</param>
		/// <returns>Объект бизнес-логики. Тип создаваемого объекта соответствует типу сущности</returns>
		public static SoulTariff Load(object key, Session session = null) {
			if ((session == null)) {
				// The client and server paths use different loaders for the same data name; both
				// must keep the name "IXRARIX.SOUL_TARIFF".
				return ((SoulTariff)(EntityCreator.LoadOnClient("IXRARIX.SOUL_TARIFF", key)));
			}
			return ((SoulTariff)(EntityFinder.LoadOnServer(session, "IXRARIX.SOUL_TARIFF", key)));
		}
		
		/// <summary>
		/// Fixes the column names once per type; renaming a field means changing both the literal
		/// here and its accessor.
		/// </summary>
		static SoulTariff() {
			SoulTariffIdColumn = new FieldName("SoulTariffID");
			TariffColumn = new FieldName("Tariff");
			DateBeginColumn = new FieldName("DateBegin");
		}
	}
}
