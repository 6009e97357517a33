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
	public class EXPORT_RECORD_SERVICE : EXPORT_RECORD
	{
		/// <summary>
		/// Child list of role links, one EXPORT_RECORD_SERVICE_ROLES per allowed role.
		/// </summary>
		public const string cExportRecordServiceRoless = "ExportRecordServiceRoless";
		public new const string ObjectDescription = "Сервис процесса выгрузки";
		/// <summary>
		/// Hides the parent entity name so this subclass is created and looked up as its own
		/// entity.
		/// </summary>
		public new const string _Entity = "IXRARIX.EXPORT_RECORD_SERVICE";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public EXPORT_RECORD_SERVICE() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected EXPORT_RECORD_SERVICE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected EXPORT_RECORD_SERVICE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor; chains to the EXPORT_RECORD one.
		/// </summary>
		protected EXPORT_RECORD_SERVICE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so loaded objects keep the EXPORT_RECORD_SERVICE type.
			return new EXPORT_RECORD_SERVICE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new EXPORT_RECORD_SERVICE(DataName);
		}
		public ChildList ExportRecordServiceRoless
		{ 
			get
			{
				return (ChildList)this.Fields[cExportRecordServiceRoless];
			}
		}
		public static readonly StepString sicExportRecordServiceRoless = new StepString(cExportRecordServiceRoless);
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public new static EXPORT_RECORD_SERVICE GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			// A null apartment selects the static base lookup.
			if (apartment == null)
				return (EXPORT_RECORD_SERVICE)GetInstance(_Entity, isNew);
			else
				return (EXPORT_RECORD_SERVICE)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public new static EXPORT_RECORD_SERVICE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (EXPORT_RECORD_SERVICE)GetInstance(_Entity, primaryKey);
			else
				return (EXPORT_RECORD_SERVICE)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Extends the parent transfer paths with the role names of every linked role.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection paths = base.GetRequiredAttributes(context);

			if (context is TransferContext)
			{
				// Three steps: child list, each child's Roles reference, then that role's
				// RoleName.
				paths.Add(new Path(sicExportRecordServiceRoless, EXPORT_RECORD_SERVICE_ROLES.sipRoles, RaldaVia.Entities.ROLES.siaRoleName));
			}

			return paths;
		}
	}
}
