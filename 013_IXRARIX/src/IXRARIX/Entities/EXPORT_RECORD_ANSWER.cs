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
	public class EXPORT_RECORD_ANSWER : EXPORT_RECORD
	{
		/// <summary>
		/// Attribute name for the name of the related import record, which is required for transfer
		/// below.
		/// </summary>
		public const string aImportRecordName = "ImportRecordName";
		public const string pImportRecord = "ImportRecord";
		/// <summary>
		/// Hides the base description and entity name so this subclass maps to its own entity.
		/// </summary>
		public new const string ObjectDescription = "Результат процесса выгрузки";
		/// <summary>
		/// Passed to base(_Entity), so the parent constructor gets this name and not
		/// EXPORT_RECORD's.
		/// </summary>
		public new const string _Entity = "IXRARIX.EXPORT_RECORD_ANSWER";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public EXPORT_RECORD_ANSWER() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected EXPORT_RECORD_ANSWER(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected EXPORT_RECORD_ANSWER(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor; chains to the EXPORT_RECORD one.
		/// </summary>
		protected EXPORT_RECORD_ANSWER(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so loaded objects keep the EXPORT_RECORD_ANSWER type.
			return new EXPORT_RECORD_ANSWER(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new EXPORT_RECORD_ANSWER(DataName);
		}
		public StringField ImportRecordName
		{ 
			get
			{
				return (StringField)this.Fields[aImportRecordName];
			}
		}
		public static readonly StepString siaImportRecordName = new StepString(aImportRecordName);
		/// <summary>
		/// Step for the ImportRecord reference; this class defines no typed property for it.
		/// </summary>
		public static readonly StepString sipImportRecord = new StepString(pImportRecord);
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public new static EXPORT_RECORD_ANSWER GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			// Hides the base GetInstance with new, so callers get this type without casting.
			if (apartment == null)
				return (EXPORT_RECORD_ANSWER)GetInstance(_Entity, isNew);
			else
				return (EXPORT_RECORD_ANSWER)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public new static EXPORT_RECORD_ANSWER GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (EXPORT_RECORD_ANSWER)GetInstance(_Entity, primaryKey);
			else
				return (EXPORT_RECORD_ANSWER)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Calls base first, so the parent transfer paths are kept and the import name is added.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection paths = base.GetRequiredAttributes(context);

			if (context is TransferContext)
			{
				// Added as a bare StepString rather than a Path, unlike the parent paths.
				paths.Add(siaImportRecordName);
			}

			return paths;
		}
	}
}
