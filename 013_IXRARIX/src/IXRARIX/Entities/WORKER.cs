using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	///  Сотрудник
	///	<para>Служебный класс IES.WORKER</para>
	/// <para>Постоянное имя класса IES.WORKER</para>
	/// 
	/// </summary>
	[Serializable()]
	public class WORKER : IESDataObject
	{
		/// <summary>
		/// These constants are the field keys passed to Fields[...]; renaming a string here breaks
		/// every lookup that uses it, so the value must match the attribute name in the entity
		/// description.
		/// </summary>
		public const string aWorkerID = "WorkerID";
		public const string aFirstName = "FirstName";
		public const string aLastName = "LastName";
		public const string aPatronymic = "Patronymic";
		public const string aCode = "Code";
		public const string aIsRedundant = "IsRedundant";
		/// <summary>
		/// Names with a "p" prefix are relations to another entity and "c" names a child
		/// collection; the other constants are plain attributes.
		/// </summary>
		public const string pF004Expert = "F004Expert";
		public const string pF003Mo = "F003Mo";
		public const string cUserss = "Userss";
		public const string ObjectDescription = "Сотрудник";
		/// <summary>
		/// Entity name used by both GetInstance overloads; it must equal the string passed to the
		/// public constructor.
		/// </summary>
		public const string _Entity = "IES.WORKER";

		/// <summary>
		/// Инициализирует новый экземпляр класса WORKER.
		/// <para> Вызывает базовый конструктор по DataName</para>
		/// </summary>
		public WORKER()
			: base("IES.WORKER")
		{
		}
		
		/// <summary>
		/// Used by KernelGetObject() to build an empty copy under the same DataName as the current
		/// instance, so a subclass keeps its own entity name.
		/// </summary>
		protected WORKER(string DataName)
			: base(DataName)
		{
		}
		
		
		/// <summary>
		/// Used by the framework to build an instance bound to an apartment and a key value.
		/// </summary>
		protected WORKER(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		
		
		/// <summary>
		/// Deserialization constructor required by the Serializable attribute; removing it breaks
		/// reading stored instances.
		/// </summary>
		protected WORKER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		/// <summary>
		/// Для внутреннего использования.
		/// <para>Создает дочерний исходя из имеющегося экземпляра</para>
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new WORKER(od, apartment, pkValue);
		}
		/// <summary>
		/// Returns a blank WORKER with this instance's DataName rather than the fixed entity name.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new WORKER(DataName);
		}
		
		/// <summary>
		/// WorkerID
		/// <para>Поле основного ключа</para>
		/// <para>Имя атрибута = WorkerID</para>
		/// <para>Постоянное имя атрибута = WorkerID</para>
		/// </summary>
		public GuidField WorkerID { get { return (GuidField)Fields[aWorkerID]; } }
		
		/// <summary>
		/// FirstName
		/// <para>Пользовательское имя атрибута = Имя</para>
		/// <para>Имя атрибута = FirstName</para>
		/// <para>Постоянное имя атрибута = FirstName</para>
		/// </summary>
		public StringField FirstName { get { return (StringField)Fields[aFirstName]; } }
		
		/// <summary>
		/// LastName
		/// <para>Пользовательское имя атрибута = Фамилия</para>
		/// <para>Имя атрибута = LastName</para>
		/// <para>Постоянное имя атрибута = LastName</para>
		/// </summary>
		public StringField LastName { get { return (StringField)Fields[aLastName]; } }
		
		/// <summary>
		/// Patronymic
		/// <para>Пользовательское имя атрибута = Отчество</para>
		/// <para>Имя атрибута = Patronymic</para>
		/// <para>Постоянное имя атрибута = Patronymic</para>
		/// </summary>
		public StringField Patronymic { get { return (StringField)Fields[aPatronymic]; } }
		
		/// <summary>
		/// Code
		/// <para>Пользовательское имя атрибута = Код</para>
		/// <para>Имя атрибута = Code</para>
		/// <para>Постоянное имя атрибута = Code</para>
		/// </summary>
		public StringField Code { get { return (StringField)Fields[aCode]; } }
		
		/// <summary>
		/// IsRedundant
		/// <para>Пользовательское имя атрибута = Лишний</para>
		/// <para>Имя атрибута = IsRedundant</para>
		/// <para>Постоянное имя атрибута = IsRedundant</para>
		/// </summary>
		public BoolField IsRedundant { get { return (BoolField)Fields[aIsRedundant]; } }
		/// <summary>
		/// F004Expert
		/// <para>Пользовательское имя связи = Связь с мед. работником</para>
		/// <para>Постоянное имя связи = F004Expert</para>
		/// <para>Внешняя сущность = IES.F004_EXPERT</para>
		/// </summary>
		public F004_EXPERT F004Expert
		{
			// The cast fails if the relation holds an object of another type; an unset relation
			// returns null.
			get { return (F004_EXPERT)Fields[pF004Expert].Value; }
			set { Fields[pF004Expert].Value = value; }
		}
		
		/// <summary>
		/// F003Mo
		/// <para>Пользовательское имя связи = Связь со справочником F003</para>
		/// <para>Постоянное имя связи = F003Mo</para>
		/// <para>Внешняя сущность = IES.F003_MO</para>
		/// </summary>
		public F003_MO F003Mo
		{
			get { return (F003_MO)Fields[pF003Mo].Value; }
			set { Fields[pF003Mo].Value = value; }
		}
		
		/// <summary>
		/// Userss
		/// <para>Пользовательское имя коллекции = Пользователи</para>
		/// <para>Постоянное имя коллекции = Userss</para>
		/// <para>Дочерняя сущность = IES.USERS</para>
		/// <para>Крайняя сущность = IES.USERS</para>
		/// <para>Цепочка связей = WorkerID:F004_EXPERT.WorkerID:USERS.AdUserID</para>
		/// </summary>
		public ChildList Userss { get { return (ChildList)Fields[cUserss]; } }
		
		
		/// <summary>
		/// Получить экземпляр WORKER
		/// </summary>
		/// <param name="isNew">Создавать новый экземпляр</param>
		/// <param name="apartment">Базовый объект для создания</param>
		public static WORKER GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// With no apartment the instance comes from the global BaseObject factory; otherwise
			// it is created inside the given apartment.
			if (apartment==null)
			return (WORKER)BaseObject.GetInstance(_Entity, isNew);
			else
			return (WORKER)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Loads an existing WORKER by key; isNew is not involved here.
		/// </summary>
		public static WORKER GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment==null)
			return (WORKER)BaseObject.GetInstance(_Entity, primaryKey);
			else
			return (WORKER)apartment.GetInstance(_Entity, primaryKey);
		}
		
		
		protected override void Initialize()
		{
			// Base defaults must be set first so the value below is not overwritten.
			base.Initialize();
			
			// New workers start as not redundant, so IsRedundant is false rather than null.
			IsRedundant.Value = false;
			
		}
		

		
		#region Имена атрибутов в виде объектов для параметра SourceAttribute ValueHandler
		/// <summary>WorkerID</summary>
		public static readonly StepString siaWorkerID = new StepString(aWorkerID);
		/// <summary>FirstName</summary>
		public static readonly StepString siaFirstName = new StepString(aFirstName);
		/// <summary>LastName</summary>
		public static readonly StepString siaLastName = new StepString(aLastName);
		/// <summary>Patronymic</summary>
		public static readonly StepString siaPatronymic = new StepString(aPatronymic);
		/// <summary>Code</summary>
		public static readonly StepString siaCode = new StepString(aCode);
		/// <summary>IsRedundant</summary>
		public static readonly StepString siaIsRedundant = new StepString(aIsRedundant);
		#endregion

		
		#region Имена связей в виде объектов для параметра SourceAttribute ValueHandler
		/// <summary>F004Expert</summary>
		public static readonly StepString sipF004Expert = new StepString(pF004Expert);
		/// <summary>F003Mo</summary>
		public static readonly StepString sipF003Mo = new StepString(pF003Mo);
		#endregion

		
		#region Имена коллекций в виде объектов для параметра SourceAttribute ValueHandler
		/// <summary>Userss</summary>
		public static readonly StepString sicUserss = new StepString(cUserss);
		#endregion

	}
}
