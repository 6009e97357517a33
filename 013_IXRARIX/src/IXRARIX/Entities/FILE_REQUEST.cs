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
	public class FILE_REQUEST : RaldaVia.Entities.FILE
	{
		public const string pFileLoadHistory = "FileLoadHistory";
		public new const string ObjectDescription = "Загруженный файл";
		/// <summary>
		/// Hides the FILE entity name so requests are stored under their own entity.
		/// </summary>
		public new const string _Entity = "IXRARIX.FILE_REQUEST";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public FILE_REQUEST() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected FILE_REQUEST(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected FILE_REQUEST(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor; chains to the FILE one.
		/// </summary>
		protected FILE_REQUEST(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so loaded objects are FILE_REQUEST, not plain FILE.
			return new FILE_REQUEST(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new FILE_REQUEST(DataName);
		}
		public FILE_LOAD_HISTORY FileLoadHistory
		{
			get
			{
				// Back reference that places this file in FileRequests of the history.
				return (FILE_LOAD_HISTORY)Fields[pFileLoadHistory].Value;
			}
			set
			{
				Fields[pFileLoadHistory].Value = value;
			}
		}
		/// <summary>
		/// Same attribute name as FILE_RESPONSE uses; each class holds its own StepString.
		/// </summary>
		public static readonly StepString sipFileLoadHistory = new StepString(pFileLoadHistory);
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public new static FILE_REQUEST GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			// Hides FILE.GetInstance with new, so callers get this type without casting.
			if (apartment == null)
				return (FILE_REQUEST)GetInstance(_Entity, isNew);
			else
				return (FILE_REQUEST)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public new static FILE_REQUEST GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (FILE_REQUEST)GetInstance(_Entity, primaryKey);
			else
				return (FILE_REQUEST)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
