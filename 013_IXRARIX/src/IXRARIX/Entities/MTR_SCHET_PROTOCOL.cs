using System;
using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Протокол ГИС по МТР от ТФОМС
	/// </summary>
	[Serializable]
	public class MTR_SCHET_PROTOCOL : IESDataObject
	{
		#region Создание класса
		/// <summary>
		/// Код атрибута MtrSchetProtocolID
		/// </summary>
		public const string aMtrSchetProtocolID = "MtrSchetProtocolID";
		/// <summary>
		/// Код атрибута Filename
		/// </summary>
		public const string aFilename = "Filename";
		/// <summary>
		/// Код атрибута RowID
		/// </summary>
		public const string aRowID = "RowID";
		/// <summary>
		/// Код атрибута AcceptSum
		/// </summary>
		public const string aAcceptSum = "AcceptSum";
		/// <summary>
		/// Код атрибута PaySum
		/// </summary>
		public const string aPaySum = "PaySum";
		/// <summary>
		/// Код атрибута RejectSum
		/// </summary>
		public const string aRejectSum = "RejectSum";
		/// <summary>
		/// Код атрибута StatusName
		/// </summary>
		public const string aStatusName = "StatusName";
		/// <summary>
		/// Код атрибута SendDate
		/// </summary>
		public const string aSendDate = "SendDate";
		/// <summary>
		/// Код атрибута DateRegistrationGIS
		/// </summary>
		public const string aDateRegistrationGIS = "DateRegistrationGIS";
		/// <summary>
		/// Код атрибута DateRegistrationCS
		/// </summary>
		public const string aDateRegistrationCS = "DateRegistrationCS";
		/// <summary>
		/// Путь к счету лечебного учреждения по МТР
		/// </summary>
		public const string pMtrSchet = "MtrSchet";
		/// <summary>
		/// Наименование класса объектов
		/// </summary>
		public new const string ObjectDescription = "Протокол ГИС по МТР от ТФОМС";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.MTR_SCHET_PROTOCOL";
		#endregion
		#region Конструкторы класса
		/// <summary>
		/// Конструктор
		/// </summary>
		public MTR_SCHET_PROTOCOL() : base("IES.MTR_SCHET_PROTOCOL")
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected MTR_SCHET_PROTOCOL(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected MTR_SCHET_PROTOCOL(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected MTR_SCHET_PROTOCOL(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) 
			: base(info, context)
		{
		}
		#endregion
		#region Перегрузки методов GEst.BaseObject
		/// <summary>
		/// Возвращает новый объект в указанном квартире без регистрации его в фабрике
		/// </summary>
		/// <param name="od">Дескриптор сущности</param>
		/// <param name="apartment">Квартира, в которую помещается объект</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Возвращает новый объект в указанном квартире без регистрации его в фабрике</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory hook; a missing override here would make loaded protocols come back as the
			// base type.
			return new MTR_SCHET_PROTOCOL(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает новый объект без перегрузки значений дескриптора по умолчанию.
		/// </summary>
		/// <returns>Возвращает новый объект без перегрузки значений дескриптора по умолчанию.</returns>
		protected override BaseObject KernelGetObject()
		{
			// Reuses the current DataName so subclasses keep their own entity name.
			return new MTR_SCHET_PROTOCOL(DataName);
		}
		#endregion
		#region Атрибуты класса
		/// <summary>
		/// Атрибут "Идентиф. протокола ГИС"
		/// </summary>
		public GuidField MtrSchetProtocolID
		{ 
			get { return (GuidField)Fields[aMtrSchetProtocolID]; }
		}
		/// <summary>
		/// Атрибут "Имя файла при выгрузке в ГИС"
		/// </summary>
		public StringField Filename
		{ 
			get { return (StringField)Fields[aFilename]; }
		}
		/// <summary>
		/// Атрибут "Строка, которая начинается с=1"
		/// </summary>
		public IntField RowID
		{ 
			// Per the attribute caption, row numbering starts at 1, so 0 is not a valid first row.
			get { return (IntField)Fields[aRowID]; }
		}
		/// <summary>
		/// Атрибут "Сумма принятых к оплате."
		/// </summary>
		public DecimalField AcceptSum
		{ 
			// AcceptSum, PaySum and RejectSum are stored separately; nothing in this class checks
			// that accepted plus rejected matches any total.
			get { return (DecimalField)Fields[aAcceptSum]; }
		}
		/// <summary>
		/// Атрибут "Сумма оплаты"
		/// </summary>
		public DecimalField PaySum
		{ 
			get { return (DecimalField)Fields[aPaySum]; }
		}
		/// <summary>
		/// Атрибут "Сумма, не принятых к оплате."
		/// </summary>
		public DecimalField RejectSum
		{ 
			get { return (DecimalField)Fields[aRejectSum]; }
		}
		/// <summary>
		/// Атрибут "Текущий статус счета в ГИС"
		/// </summary>
		public StringField StatusName
		{ 
			// Status text as received from the registry, kept as a free string rather than a fixed
			// domain, so comparisons must use the exact text.
			get { return (StringField)Fields[aStatusName]; }
		}
		/// <summary>
		/// Атрибут "Дата отправки в ГИС"
		/// </summary>
		public DateTimeField SendDate
		{ 
			get { return (DateTimeField)Fields[aSendDate]; }
		}
		/// <summary>
		/// Атрибут "Дата регистрации в ГИС"
		/// </summary>
		public DateTimeField DateRegistrationGIS
		{ 
			get { return (DateTimeField)Fields[aDateRegistrationGIS]; }
		}
		/// <summary>
		/// Атрибут "Дата регистрации в ЦС"
		/// </summary>
		public DateTimeField DateRegistrationCS
		{ 
			get { return (DateTimeField)Fields[aDateRegistrationCS]; }
		}
		#endregion
		#region Пути класса
		/// <summary>
		/// Путь "Путь к счету лечебного учреждения по МТР"
		/// </summary>
		public MTR_SCHET MtrSchet
		{
			// Returns null when the protocol is not yet bound to an invoice; the cast throws for
			// an object of another type.
			get { return (MTR_SCHET)Fields[pMtrSchet].Value; }
			set { Fields[pMtrSchet].Value = value; }
		}

		#endregion
		#region Статические методы
		/// <summary>
		/// Возвращает экземпляр объекта класса "Протокол ГИС по МТР от ТФОМС"
		/// </summary>
		/// <param name="isNew">Признак нового объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Протокол ГИС по МТР от ТФОМС"</returns>
		public static MTR_SCHET_PROTOCOL GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the instance comes from the global factory.
			if(apartment == null)
			{
				return (MTR_SCHET_PROTOCOL)BaseObject.GetInstance(_Entity, isNew);
			}
			return (MTR_SCHET_PROTOCOL)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр объекта класса "Протокол ГИС по МТР от ТФОМС"
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Протокол ГИС по МТР от ТФОМС"</returns>
		public static MTR_SCHET_PROTOCOL GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
			{
				return (MTR_SCHET_PROTOCOL)BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (MTR_SCHET_PROTOCOL)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region Шаги пути
		/// <summary>
		/// Шаг пути для атрибута "Идентиф. протокола ГИС"
		/// </summary>
		public static readonly StepString siaMtrSchetProtocolID = new StepString("MtrSchetProtocolID");
		/// <summary>
		/// Шаг пути для атрибута "Имя файла при выгрузке в ГИС"
		/// </summary>
		public static readonly StepString siaFilename = new StepString("Filename");
		/// <summary>
		/// Шаг пути для атрибута "Строка, которая начинается с=1"
		/// </summary>
		public static readonly StepString siaRowID = new StepString("RowID");
		/// <summary>
		/// Шаг пути для атрибута "Сумма принятых к оплате."
		/// </summary>
		public static readonly StepString siaAcceptSum = new StepString("AcceptSum");
		/// <summary>
		/// Шаг пути для атрибута "Сумма оплаты"
		/// </summary>
		public static readonly StepString siaPaySum = new StepString("PaySum");
		/// <summary>
		/// Шаг пути для атрибута "Сумма, не принятых к оплате."
		/// </summary>
		public static readonly StepString siaRejectSum = new StepString("RejectSum");
		/// <summary>
		/// Шаг пути для атрибута "Текущий статус счета в ГИС"
		/// </summary>
		public static readonly StepString siaStatusName = new StepString("StatusName");
		/// <summary>
		/// Шаг пути для атрибута "Дата отправки в ГИС"
		/// </summary>
		public static readonly StepString siaSendDate = new StepString("SendDate");
		/// <summary>
		/// Шаг пути для атрибута "Дата регистрации в ГИС"
		/// </summary>
		public static readonly StepString siaDateRegistrationGIS = new StepString("DateRegistrationGIS");
		/// <summary>
		/// Шаг пути для атрибута "Дата регистрации в ЦС"
		/// </summary>
		public static readonly StepString siaDateRegistrationCS = new StepString("DateRegistrationCS");
		
		/// <summary>
		///  Шаг пути для пути "Путь к счету лечебного учреждения по МТР"
		/// </summary>
		public static readonly StepString sipMtrSchet = new StepString("MtrSchet");
		#endregion

		/// <summary>
		/// Определение коллекции доступных команд.
		/// </summary>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			// Base commands are built first so the removals below act on the full set.
			base.DefineCommands(collection, bo, context, requestType);
			
			// Protocols come from the registry, so the user may neither create nor delete them by
			// hand; removing by name has no effect if the command is absent.
			collection.RemoveByName(BaseObject.NewObjectCommandName);
			collection.RemoveByName(BaseObject.DeleteObjectCommandName);
		}
	}
}
