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
	/// IES.OPERATION: 
	/// <para>
	/// Контейнер для нескольких действий с пакетами
	/// </para>
	/// </summary>
	[Serializable]
	public class OPERATION : IESDataObject
	{
		#region Constants

		/// <summary>
		/// OperationID
		/// </summary>
		public const string aOperationID = "OperationID";
		/// <summary>
		/// Date
		/// </summary>
		public const string aDate = "Date";
		/// <summary>
		/// Имя Entity	
		/// </summary>
		public new const string ObjectDescription = "Контейнер для нескольких действий с пакетами";

		/// <summary>
		/// Сущность
		/// </summary>
		public new const string _Entity = "IES.OPERATION";
		#endregion

		#region Схема

		#endregion	
	
		#region Constructors

		/// <summary>
		///  Конструктор для создания новых объявлений
		/// </summary>
		public OPERATION() : base("IES.OPERATION") { }	

		/// <summary>
		/// Конструктор для наследников. Для работы с дополнительными полями
		/// </summary>
		protected OPERATION(string DataName) : base(DataName) { }
		/// <summary>
		/// Конструктор
		/// </summary>
		protected OPERATION(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue) {}
		/// <summary>
		/// Конструктор для Generic сериализации
		/// </summary>
		protected OPERATION(SerializationInfo info, StreamingContext context) : base(info,context){}

		/// <summary>
		/// Must return this class, so objects the kernel builds for an apartment and key are
		/// OPERATION and the GetInstance casts hold.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new OPERATION(od,apartment ,pkValue); }

		/// <summary>
		/// DataName keeps a subclass's entity name, but the instance is still OPERATION. A subclass
		/// must override both factories again.
		/// </summary>
		protected override BaseObject KernelGetObject() { return new OPERATION(DataName); }

		#endregion	
		

		#region Поля объекта
		/// <summary>
		/// OperationID
		/// </summary>
		public GuidField OperationID { get => (GuidField)Fields[aOperationID]; }
										
		/// <summary>
		/// Date
		/// </summary>
		public DateTimeField Date { get => (DateTimeField)Fields[aDate]; }
									 

		#endregion


		#region Методы

		/// <summary>
		/// Получить экземпляр объавления
		/// </summary>
		/// <param name="isNew">Признак нового объявления, true - новое</param>
		/// <param name="apartment">Квартира.</param>
		public static OPERATION GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// This class holds only an ID and a date, with no field pointing to the package
			// actions it groups. A null apartment uses the shared BaseObject registry. A bool
			// argument binds here, so a bool key must be passed typed as object.
			if(apartment == null)
				return (OPERATION)BaseObject.GetInstance(_Entity, isNew);
			else
	return (OPERATION)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр объавления по ключу
		/// </summary>
		/// <param name="primaryKey">Ключевое поле Entity</param>
		/// <param name="apartment">Квартира.</param>
		public static OPERATION GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Key lookup through the apartment, or the shared registry when the apartment is null.
			// The cast throws if another class is registered under this entity name.
			if(apartment == null)
				return (OPERATION)BaseObject.GetInstance(_Entity, primaryKey);
			else
	return (OPERATION)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

				
		
		#region Hst expression operands
		/// <summary>
		/// OperationID
		/// </summary>
		public static readonly Hst.StepString
			siaOperationID = new Hst.StepString(aOperationID);

		/// <summary>
		/// Date
		/// </summary>
		public static readonly Hst.StepString
			siaDate = new Hst.StepString(aDate);

		#endregion
	}
}
