using System;
using System.Data.Common;
using System.Runtime.Serialization;
using GEst;
using Hst = GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;

namespace IXRARIX.Entities
{
	/// <summary>
	/// IES.MESSAGE_PACK_UPRAK2_FILE: 
	/// <para>
	/// Файл исходящего пакета сообщений
	/// </para>
	/// </summary>
	[Serializable]
	public class MESSAGE_PACK_UPRAK2_FILE : RaldaVia.Entities.FILE
	{
		#region Constants

		/// <summary>
		/// FomsMessagePack
		/// </summary>
		public const string pFomsMessagePack = "FomsMessagePack";
		/// <summary>
		/// Имя Entity	
		/// </summary>
		public new const string ObjectDescription = "Файл исходящего пакета сообщений";

		/// <summary>
		/// Сущность
		/// </summary>
		public new const string _Entity = "IES.MESSAGE_PACK_UPRAK2_FILE";
		#endregion

		#region Схема

		#endregion	
	
		#region Constructors

		/// <summary>
		///  Конструктор для создания новых объявлений
		/// </summary>
		public MESSAGE_PACK_UPRAK2_FILE() : base("IES.MESSAGE_PACK_UPRAK2_FILE") { }	

		/// <summary>
		/// Конструктор для наследников. Для работы с дополнительными полями
		/// </summary>
		protected MESSAGE_PACK_UPRAK2_FILE(string DataName) : base(DataName) { }
		/// <summary>
		/// Конструктор
		/// </summary>
		protected MESSAGE_PACK_UPRAK2_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue) {}
		/// <summary>
		/// Конструктор для Generic сериализации
		/// </summary>
		protected MESSAGE_PACK_UPRAK2_FILE(SerializationInfo info, StreamingContext context) : base(info,context){}

		/// <summary>
		/// Must return this class rather than the base RaldaVia file type, so the casts in GetInstance
		/// below do not throw.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new MESSAGE_PACK_UPRAK2_FILE(od,apartment ,pkValue); }

		/// <summary>
		/// DataName keeps the entity name of a subclass created through the string constructor. The
		/// object built is still this class.
		/// </summary>
		protected override BaseObject KernelGetObject() { return new MESSAGE_PACK_UPRAK2_FILE(DataName); }

		#endregion	
		

		#region Поля объекта
		/// <summary>
		/// FomsMessagePack
		/// </summary>
		public FOMS_MESSAGE_PACK FomsMessagePack
		{
			// Same pack reference as on the UPRAK1 and UPRMES files. Only the class tells these
			// files apart. An unset reference reads as null, and another class throws on the cast.
			get => (FOMS_MESSAGE_PACK)Fields[pFomsMessagePack].Value;
			set => Fields[pFomsMessagePack].Value = value;
		}
									 

		#endregion


		#region Методы

		/// <summary>
		/// Получить экземпляр объавления
		/// </summary>
		/// <param name="isNew">Признак нового объявления, true - новое</param>
		/// <param name="apartment">Квартира.</param>
		public static MESSAGE_PACK_UPRAK2_FILE GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// A null apartment uses the shared BaseObject registry; otherwise the given
			// apartment's. A bool argument lands here, so a bool key must be passed as object.
			if(apartment == null)
				return (MESSAGE_PACK_UPRAK2_FILE)BaseObject.GetInstance(_Entity, isNew);
			else
	return (MESSAGE_PACK_UPRAK2_FILE)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр объавления по ключу
		/// </summary>
		/// <param name="primaryKey">Ключевое поле Entity</param>
		/// <param name="apartment">Квартира.</param>
		public static MESSAGE_PACK_UPRAK2_FILE GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Key lookup. The cast throws if this entity name yields another class.
			if(apartment == null)
				return (MESSAGE_PACK_UPRAK2_FILE)BaseObject.GetInstance(_Entity, primaryKey);
			else
	return (MESSAGE_PACK_UPRAK2_FILE)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

				
		
		#region Hst expression operands
		/// <summary>
		/// FomsMessagePack
		/// </summary>
		public static readonly Hst.StepString
			sipFomsMessagePack = new Hst.StepString(pFomsMessagePack);

		#endregion
	}
}
