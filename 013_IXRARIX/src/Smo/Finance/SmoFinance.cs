using System;
using System.Runtime.Serialization;

using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using HealthInsurer.Registry;
using Runtime2;
using Types;
using b48ed280d5714673a5a2285833469aac;
using __nc5b769568b2452f55dc268ed;

namespace Smo.Finance {
	/// <summary>
	/// Серверная сущность "Финансирование СМО"
	/// </summary>
	[Serializable()]
	public partial class SmoFinance : PersistentObjectBase {
		/// <summary>
		/// Создает "пустой" экземпляр сущности
		/// </summary>
		public SmoFinance() : 
				base("IXRARIX.SMO_FINANCE") {
		}
		
		/// <summary>
		/// Создает "пустой" экземпляр сущности
		/// </summary>
		/// <param name="DataName">Имя сущности, которая более конкретная по сравнению с текущей</param>
		protected SmoFinance(string DataName) : 
				base(DataName) {
		}
		
		/// <summary>
		/// Создает экземпляр сущности с заполнением первичного ключа
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия сервера</param>
		/// <param name="pkValue">Значение первичного ключа для инициализации</param>
		protected SmoFinance(ObjectDefinition od, Session apartment, object pkValue) : 
				base(od, apartment, pkValue) {
		}
		
		/// <summary>
		/// Создает экземпляр сущности при десериализации
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации</param>
		/// <param name="context">Описание источника и назначения определенного потока сериализации</param>
		protected SmoFinance(SerializationInfo info, StreamingContext context) : 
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
			// Used by the base class when it builds a keyed instance, so the object it returns is
			// a SmoFinance rather than the bare base type.
			return new SmoFinance(definition, session, pkValue);
		}
		
		/// <summary>
		/// Создает экземпляр сущности того же типа
		/// </summary>
		protected override EntityInstance CreateCopy() {
			// The data name is taken from this instance, not the literal "IXRARIX.SMO_FINANCE", so
			// a copy of a more specific subtype keeps that subtype's name.
			return new SmoFinance(EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Идентификатор
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public IdValue SmoFinanceID() {
			// The field name string must match the one registered in the static constructor; a
			// mismatch fails only at run time, when the field is looked up.
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoFinanceID");
		}
		
		/// <summary>
		/// Дата начала
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValue DateBegin() {
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateBegin");
		}
		
		/// <summary>
		/// Цена
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public MoneyValue Price() {
			// The cast to MoneyValue assumes the field was defined with a money type; any other
			// definition throws InvalidCastException here.
			return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Price");
		}
		
		/// <summary>
		/// СМО (запись справочника F002)
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public SmoRecord F002Smo() {
			// The raw field value is converted to an entity before the cast, so the field holds a
			// reference to the registry record rather than a SmoRecord object.
			return (SmoRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "F002Smo"));
		}
		
		/// <summary>
		/// СМО (запись справочника F002)
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public void F002Smo(SmoRecord value) {
			// The write goes through the field object, so the setter and the getter must use the
			// same "F002Smo" name to stay in step.
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F002Smo"), value);
		}
		
		/// <summary>
		/// Создает сущность со значениями по умолчанию, не создавая реальную запись в базе сервера
		/// </summary>
		/// <param name="loadAll">Если значение true, то загрузить все свойства сущности</param>
		/// <param name="session">Если значение не Null, то создает объект на сервере. По умолчанию объект создается на клиенте</param>
		/// <returns>Объект бизнес-логики. Тип создаваемого объекта соответствует типу сущности</returns>
		public static SmoFinance Create(bool loadAll = true, Session session = null) {
			// A null session is the switch between client and server; callers that pass no session
			// always get a client-side object.
			if ((session == null)) {
				return ((SmoFinance)(EntityFactory.CreateOnClient("IXRARIX.SMO_FINANCE", loadAll)));
			}
			return ((SmoFinance)(EntityLoader.CreateOnServer(session, "IXRARIX.SMO_FINANCE", loadAll)));
		}
		
		/// <summary>
		/// Загружает сущность по первичному ключу
		/// </summary>
		/// <param name="key">Значение первичного ключа загружаемого объекта</param>
		/// <param name="session">Если значение не Null, то загружает объект на сервере. По умолчанию объект загружается на клиенте</param>
		/// <returns>Объект бизнес-логики. Тип создаваемого объекта соответствует типу сущности</returns>
		public static SmoFinance Load(object key, Session session = null) {
			if ((session == null)) {
				// The key is passed as an untyped object; its type must suit the identifier field,
				// since it is not checked here.
				return ((SmoFinance)(EntityCreator.LoadOnClient("IXRARIX.SMO_FINANCE", key)));
			}
			return ((SmoFinance)(EntityFinder.LoadOnServer(session, "IXRARIX.SMO_FINANCE", key)));
		}
		
		/// <summary>
		/// Runs once per type, before first use, and sets up the column names that other code
		/// refers to instead of repeating string literals.
		/// </summary>
		static SmoFinance() {
			SmoFinanceIdColumn = new FieldName("SmoFinanceID");
			DateBeginColumn = new FieldName("DateBegin");
			PriceColumn = new FieldName("Price");
			F002SmoColumn = new FieldName("F002Smo");
		}
	}
}
