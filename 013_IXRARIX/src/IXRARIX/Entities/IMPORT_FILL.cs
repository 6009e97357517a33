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
	public class IMPORT_FILL : IESDataObject
	{
		/// <summary>
		/// Pre-fill rule for an import; Lexem and Xpath are stored as plain strings.
		/// </summary>
		public const string aImportFillID = "ImportFillID";
		/// <summary>
		/// Copy of the import record's ProcessName, kept in step by the ImportRecord setter.
		/// </summary>
		public const string aImportRecordName = "ImportRecordName";
		public const string aLexem = "Lexem";
		public const string aXpath = "Xpath";
		public const string pImportRecord = "ImportRecord";
		public const string ObjectDescription = "Настройки предзаполнения при импорте";
		public const string _Entity = "IXRARIX.IMPORT_FILL";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public IMPORT_FILL() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected IMPORT_FILL(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected IMPORT_FILL(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor required by [Serializable].
		/// </summary>
		protected IMPORT_FILL(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so loaded objects keep this concrete type.
			return new IMPORT_FILL(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new IMPORT_FILL(DataName);
		}
		public GuidField ImportFillID
		{ 
			get
			{
				return (GuidField)this.Fields[aImportFillID];
			}
		}
		public static readonly StepString siaImportFillID = new StepString(aImportFillID);
		public StringField ImportRecordName
		{ 
			get
			{
				return (StringField)this.Fields[aImportRecordName];
			}
		}
		public static readonly StepString siaImportRecordName = new StepString(aImportRecordName);
		public StringField Lexem
		{ 
			get
			{
				return (StringField)this.Fields[aLexem];
			}
		}
		public static readonly StepString siaLexem = new StepString(aLexem);
		public StringField Xpath
		{ 
			get
			{
				return (StringField)this.Fields[aXpath];
			}
		}
		public static readonly StepString siaXpath = new StepString(aXpath);
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public static IMPORT_FILL GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			if (apartment == null)
				return (IMPORT_FILL)GetInstance(_Entity, isNew);
			else
				return (IMPORT_FILL)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public static IMPORT_FILL GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (IMPORT_FILL)GetInstance(_Entity, primaryKey);
			else
				return (IMPORT_FILL)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Reads and writes go through Get/SetAttribute by path, not Fields; this property keeps
		/// the name copy in step.
		/// </summary>
		public IMPORT_RECORD ImportRecord
		{
			get
			{
				// Uses as rather than a cast, so a value of another type gives null instead of
				// throwing.
				return GetAttribute(sipImportRecord) as IMPORT_RECORD;
			}
			set
			{
				if (value != null)
				{
					// The cast needs no check, since value is already IMPORT_RECORD.
					IMPORT_RECORD temp = value;
					// The name is copied first; a later rename of the record does not update it.
					SetAttribute(siaImportRecordName, temp.ProcessName.Value);
				}
				else
				{
					// Clearing the reference clears the copied name too, so no stale name is left
					// behind.
					SetAttribute(siaImportRecordName, null);
				}
				// The reference is set last, after the name copy.
				SetAttribute(sipImportRecord, value);
			}
		}
		public static readonly StepString sipImportRecord = new StepString(pImportRecord);
	}
}
