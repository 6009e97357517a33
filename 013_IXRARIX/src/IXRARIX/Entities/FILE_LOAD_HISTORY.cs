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
	public class FILE_LOAD_HISTORY : IESDataObject
	{
		/// <summary>
		/// Groups the request and response files of one load; FILE_REQUEST and FILE_RESPONSE point
		/// back here.
		/// </summary>
		public const string aFileLoadHistoryID = "FileLoadHistoryID";
		public const string pLoadHistory = "LoadHistory";
		public const string cFileRequests = "FileRequests";
		public const string cFileResponses = "FileResponses";
		public const string ObjectDescription = "Файлы загрузки";
		/// <summary>
		/// Entity name used for construction and for lookups.
		/// </summary>
		public const string _Entity = "IXRARIX.FILE_LOAD_HISTORY";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public FILE_LOAD_HISTORY() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected FILE_LOAD_HISTORY(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected FILE_LOAD_HISTORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor required by [Serializable].
		/// </summary>
		protected FILE_LOAD_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so loaded objects keep this concrete type.
			return new FILE_LOAD_HISTORY(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new FILE_LOAD_HISTORY(DataName);
		}
		public GuidField FileLoadHistoryID
		{ 
			get
			{
				return (GuidField)this.Fields[aFileLoadHistoryID];
			}
		}
		public static readonly StepString siaFileLoadHistoryID = new StepString(aFileLoadHistoryID);
		public LOAD_HISTORY LoadHistory
		{
			get
			{
				// Owning load history; null when none is set.
				return (LOAD_HISTORY)Fields[pLoadHistory].Value;
			}
			set
			{
				Fields[pLoadHistory].Value = value;
			}
		}
		public static readonly StepString sipLoadHistory = new StepString(pLoadHistory);
		public ChildList FileRequests
		{ 
			get
			{
				// Uploaded request files; each item's FileLoadHistory points to this object.
				return (ChildList)this.Fields[cFileRequests];
			}
		}
		public static readonly StepString sicFileRequests = new StepString(cFileRequests);
		public ChildList FileResponses
		{ 
			get
			{
				// Response files, kept in a separate list from the requests though both derive
				// from FILE.
				return (ChildList)this.Fields[cFileResponses];
			}
		}
		public static readonly StepString sicFileResponses = new StepString(cFileResponses);
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public static FILE_LOAD_HISTORY GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			// A null apartment selects the static base lookup.
			if (apartment == null)
				return (FILE_LOAD_HISTORY)GetInstance(_Entity, isNew);
			else
				return (FILE_LOAD_HISTORY)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public static FILE_LOAD_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (FILE_LOAD_HISTORY)GetInstance(_Entity, primaryKey);
			else
				return (FILE_LOAD_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
