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
	/// Ссылка на исходящие счета по МТР
	/// </summary>
	[Serializable]
	public class MTR_SCHET_OUT_LINK : IESDataObject
	{
		#region Создание класса
		/// <summary>
		/// Код атрибута MtrSchetOutLinkID
		/// </summary>
		public const string aMtrSchetOutLinkID = "MtrSchetOutLinkID";
		/// <summary>
		/// Путь к исходящему счету МТР
		/// </summary>
		public const string pMtrSchetOut = "MtrSchetOut";
		/// <summary>
		/// Путь к счету ЛПУ по МТР
		/// </summary>
		public const string pMtrSchetLpu = "MtrSchetLpu";
		/// <summary>
		/// Путь к медицинскому акту
		/// </summary>
		public const string pMedicalAct = "MedicalAct";
		/// <summary>
		/// Наименование класса объектов
		/// </summary>
		public new const string ObjectDescription = "Ссылка на исходящие счета по МТР";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.MTR_SCHET_OUT_LINK";
		#endregion
		#region Конструкторы класса
		/// <summary>
		/// Конструктор
		/// </summary>
		public MTR_SCHET_OUT_LINK() : base("IES.MTR_SCHET_OUT_LINK")
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName"></param>
		protected MTR_SCHET_OUT_LINK(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected MTR_SCHET_OUT_LINK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		protected MTR_SCHET_OUT_LINK(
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
			// Used by the factory to build an instance bound to a given apartment and key; a
			// subclass that skips this override would get a plain MTR_SCHET_OUT_LINK back instead
			// of its own type.
			return new MTR_SCHET_OUT_LINK(od, apartment, pkValue);
		}
		/// <summary>
		/// Возвращает новый объект без перегрузки значений дескриптора по умолчанию.
		/// </summary>
		/// <returns>Возвращает новый объект без перегрузки значений дескриптора по умолчанию.</returns>
		protected override BaseObject KernelGetObject()
		{
			// Keeps the DataName of the current instance, so a subclass created under another
			// entity name clones with that name, not "IES.MTR_SCHET_OUT_LINK".
			return new MTR_SCHET_OUT_LINK(DataName);
		}
		#endregion
		#region Атрибуты класса
		/// <summary>
		/// Атрибут "Идентиф. исх. счета ФОМС"
		/// </summary>
		public GuidField MtrSchetOutLinkID
		{ 
			// The cast fails at run time if the descriptor declares MtrSchetOutLinkID with a type
			// other than a GUID field.
			get { return (GuidField)Fields[aMtrSchetOutLinkID]; }
		}
		#endregion
		#region Пути класса
		/// <summary>
		/// Путь "Путь к исходящему счету МТР"
		/// </summary>
		public MTR_SCHET_OUT MtrSchetOut
		{
			// Returns null when the link has no outgoing invoice set; the cast throws if the path
			// holds an object of another type.
			get { return (MTR_SCHET_OUT)Fields[pMtrSchetOut].Value; }
			set { Fields[pMtrSchetOut].Value = value; }
		}

		/// <summary>
		/// Путь "Путь к счету ЛПУ по МТР"
		/// </summary>
		public MTR_SCHET_LPU MtrSchetLpu
		{
			// May be null when the link points at a medical act rather than a facility invoice;
			// callers must check before use.
			get { return (MTR_SCHET_LPU)Fields[pMtrSchetLpu].Value; }
			set { Fields[pMtrSchetLpu].Value = value; }
		}

		/// <summary>
		/// Путь "Медицинский акт"
		/// </summary>
		public MEDICAL_ACT MedicalAct
		{
			// May be null when the link points at a facility invoice; the link carries three
			// independent paths and nothing here forces one of them.
			get { return (MEDICAL_ACT)Fields[pMedicalAct].Value; }
			set { Fields[pMedicalAct].Value = value; }
		}

		#endregion
		#region Статические методы
		/// <summary>
		/// Возвращает экземпляр объекта класса "Ссылка на исходящие счета по МТР"
		/// </summary>
		/// <param name="isNew">Признак нового объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Ссылка на исходящие счета по МТР"</returns>
		public static MTR_SCHET_OUT_LINK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the object comes from the global factory, so it is not tied to
			// any unit of work the caller may hold.
			if(apartment == null)
			{
				return (MTR_SCHET_OUT_LINK)BaseObject.GetInstance(_Entity, isNew);
			}
			return (MTR_SCHET_OUT_LINK)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр объекта класса "Ссылка на исходящие счета по МТР"
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <returns>Экземпляр объекта класса "Ссылка на исходящие счета по МТР"</returns>
		public static MTR_SCHET_OUT_LINK GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
			{
				// With a primary key and no apartment the lookup goes through the global factory;
				// the cast throws if the key belongs to another entity.
				return (MTR_SCHET_OUT_LINK)BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (MTR_SCHET_OUT_LINK)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		#region Шаги пути
		/// <summary>
		/// Шаг пути для атрибута "Идентиф. исх. счета ФОМС"
		/// </summary>
		public static readonly StepString siaMtrSchetOutLinkID = new StepString("MtrSchetOutLinkID");
		
		/// <summary>
		///  Шаг пути для пути "Путь к исходящему счету МТР"
		/// </summary>
		public static readonly StepString sipMtrSchetOut = new StepString("MtrSchetOut");
		/// <summary>
		///  Шаг пути для пути "Путь к счету ЛПУ по МТР"
		/// </summary>
		public static readonly StepString sipMtrSchetLpu = new StepString("MtrSchetLpu");
		/// <summary>
		///  Шаг пути для пути "Медицинский акт"
		/// </summary>
		public static readonly StepString sipMedicalAct = new StepString("MedicalAct");
		#endregion
	}
}
