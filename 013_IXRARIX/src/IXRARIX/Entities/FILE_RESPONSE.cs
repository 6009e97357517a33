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
	public class FILE_RESPONSE : RaldaVia.Entities.FILE
	{
		public const string pFileLoadHistory = "FileLoadHistory";
		public new const string ObjectDescription = "Файл ответа";
		/// <summary>
		/// Hides the FILE entity name so responses are stored under their own entity.
		/// </summary>
		public new const string _Entity = "IXRARIX.FILE_RESPONSE";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public FILE_RESPONSE() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected FILE_RESPONSE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected FILE_RESPONSE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor; chains to the FILE one.
		/// </summary>
		protected FILE_RESPONSE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory override so loaded objects are FILE_RESPONSE, not plain FILE.
			return new FILE_RESPONSE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new FILE_RESPONSE(DataName);
		}
		public FILE_LOAD_HISTORY FileLoadHistory
		{
			get
			{
				// Back reference that places this file in FileResponses of the history.
				return (FILE_LOAD_HISTORY)Fields[pFileLoadHistory].Value;
			}
			set
			{
				Fields[pFileLoadHistory].Value = value;
			}
		}
		public static readonly StepString sipFileLoadHistory = new StepString(pFileLoadHistory);
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public new static FILE_RESPONSE GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			// Hides FILE.GetInstance with new; a null apartment selects the static lookup.
			if (apartment == null)
				return (FILE_RESPONSE)GetInstance(_Entity, isNew);
			else
				return (FILE_RESPONSE)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public new static FILE_RESPONSE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (FILE_RESPONSE)GetInstance(_Entity, primaryKey);
			else
				return (FILE_RESPONSE)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
