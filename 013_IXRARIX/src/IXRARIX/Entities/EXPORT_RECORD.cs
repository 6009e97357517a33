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
	public class EXPORT_RECORD : IESDataObject
	{
		/// <summary>
		/// Attribute names are the Fields keys; subclasses inherit them and add their own.
		/// </summary>
		public const string aExportRecordID = "ExportRecordID";
		public const string aProcessName = "ProcessName";
		public const string aProcessDescription = "ProcessDescription";
		public const string aIsSystem = "IsSystem";
		public const string pEntities = "Entities";
		public const string ObjectDescription = "Процесс выгрузки";
		/// <summary>
		/// Subclasses hide this constant with new, so each passes its own entity name to the base
		/// constructor.
		/// </summary>
		public const string _Entity = "IXRARIX.EXPORT_RECORD";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public EXPORT_RECORD() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected EXPORT_RECORD(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected EXPORT_RECORD(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor; subclasses chain to it through base(info, context).
		/// </summary>
		protected EXPORT_RECORD(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Subclasses override this so the factory creates the derived type.
			return new EXPORT_RECORD(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new EXPORT_RECORD(DataName);
		}
		public GuidField ExportRecordID
		{ 
			get
			{
				return (GuidField)this.Fields[aExportRecordID];
			}
		}
		public static readonly StepString siaExportRecordID = new StepString(aExportRecordID);
		public StringField ProcessName
		{ 
			get
			{
				return (StringField)this.Fields[aProcessName];
			}
		}
		public static readonly StepString siaProcessName = new StepString(aProcessName);
		public StringField ProcessDescription
		{ 
			get
			{
				return (StringField)this.Fields[aProcessDescription];
			}
		}
		public static readonly StepString siaProcessDescription = new StepString(aProcessDescription);
		public BoolField IsSystem
		{ 
			get
			{
				return (BoolField)this.Fields[aIsSystem];
			}
		}
		public static readonly StepString siaIsSystem = new StepString(aIsSystem);
		/// <summary>
		/// Reference to a configured entity; its name and schema are listed as required paths for
		/// transfer.
		/// </summary>
		public RaldaVia.Entities.ENTITIES Entities
		{
			get
			{
				return (RaldaVia.Entities.ENTITIES)Fields[pEntities].Value;
			}
			set
			{
				Fields[pEntities].Value = value;
			}
		}
		public static readonly StepString sipEntities = new StepString(pEntities);
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public static EXPORT_RECORD GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			if (apartment == null)
				return (EXPORT_RECORD)GetInstance(_Entity, isNew);
			else
				return (EXPORT_RECORD)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public static EXPORT_RECORD GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (EXPORT_RECORD)GetInstance(_Entity, primaryKey);
			else
				return (EXPORT_RECORD)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// New records default to not system; a subclass Initialize that does not call base would
		/// lose this default.
		/// </summary>
		protected override void Initialize()
		{ 
			// Sets a definite false so IsSystem is never empty when required for transfer.
			IsSystem.Value = false;
		}
		/// <summary>
		/// Adds required attributes only for TransferContext; other contexts get the base list
		/// unchanged.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection paths = base.GetRequiredAttributes(context);

			if (context is TransferContext)
			{
				paths.Add(new Path(siaProcessName));
				paths.Add(new Path(siaProcessDescription));
				// Two-step path: the Entities reference, then that entity's EntName.
				paths.Add(new Path(sipEntities, RaldaVia.Entities.ENTITIES.siaEntName));
				paths.Add(new Path(sipEntities, RaldaVia.Entities.ENTITIES.sipSchema));
				// Subclasses call base first, so these paths stay in the derived lists too.
				paths.Add(new Path(siaIsSystem));
			}

			return paths;
		}
	}
}
