using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	// БАЗОВЫЙ КЛАСС
	[Serializable]
	public class EXPORT_RECORD_SERVICE_ROLES : IESDataObject
	{
		/// <summary>
		/// Link entity between an export service and a role; one row per role granted access.
		/// </summary>
		public const string aExportRecordServiceRolesID = "ExportRecordServiceRolesID";
		public const string pExportRecordService = "ExportRecordService";
		public const string pRoles = "Roles";
		public const string ObjectDescription = "Роли с доступом для сервисов выгрузки";
		/// <summary>
		/// Entity name used for construction and for lookups.
		/// </summary>
		public const string _Entity = "IXRARIX.EXPORT_RECORD_SERVICE_ROLES";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public EXPORT_RECORD_SERVICE_ROLES() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected EXPORT_RECORD_SERVICE_ROLES(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected EXPORT_RECORD_SERVICE_ROLES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor required by [Serializable].
		/// </summary>
		protected EXPORT_RECORD_SERVICE_ROLES(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so loaded objects keep this concrete type.
			return new EXPORT_RECORD_SERVICE_ROLES(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new EXPORT_RECORD_SERVICE_ROLES(DataName);
		}
		public GuidField ExportRecordServiceRolesID
		{ 
			get
			{
				return (GuidField)this.Fields[aExportRecordServiceRolesID];
			}
		}
		public static readonly StepString siaExportRecordServiceRolesID = new StepString(aExportRecordServiceRolesID);
		public EXPORT_RECORD_SERVICE ExportRecordService
		{
			get
			{
				// Parent service; the link rows are the items of its ExportRecordServiceRoless
				// list.
				return (EXPORT_RECORD_SERVICE)Fields[pExportRecordService].Value;
			}
			set
			{
				Fields[pExportRecordService].Value = value;
			}
		}
		public static readonly StepString sipExportRecordService = new StepString(pExportRecordService);
		public RaldaVia.Entities.ROLES Roles
		{
			get
			{
				// Cast fails if the stored value is not a ROLES object; an unset reference gives
				// null.
				return (RaldaVia.Entities.ROLES)Fields[pRoles].Value;
			}
			set
			{
				Fields[pRoles].Value = value;
			}
		}
		/// <summary>
		/// Used by EXPORT_RECORD_SERVICE as the middle step of its RoleName transfer path.
		/// </summary>
		public static readonly StepString sipRoles = new StepString(pRoles);
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public static EXPORT_RECORD_SERVICE_ROLES GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			// A null apartment selects the static base lookup instead of an apartment-scoped
			// instance.
			if (apartment == null)
				return (EXPORT_RECORD_SERVICE_ROLES)GetInstance(_Entity, isNew);
			else
				return (EXPORT_RECORD_SERVICE_ROLES)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public static EXPORT_RECORD_SERVICE_ROLES GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The primary key is passed unchanged; its type must match what the entity's key
			// expects.
			if (apartment == null)
				return (EXPORT_RECORD_SERVICE_ROLES)GetInstance(_Entity, primaryKey);
			else
				return (EXPORT_RECORD_SERVICE_ROLES)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
