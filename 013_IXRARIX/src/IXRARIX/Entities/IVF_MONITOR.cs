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
	public class IVF_MONITOR : IESDataObject
	{
		/// <summary>
		/// Attribute names are the keys into Fields; renaming a constant breaks the typed getters
		/// below and any path built from its StepString.
		/// </summary>
		public const string aIvfMonitorID = "IvfMonitorID";
		public const string pPeople = "People";
		public const string cIvfSluchs = "IvfSluchs";
		public const string ObjectDescription = "ЭКО мониторинг";
		/// <summary>
		/// Entity name passed to the base constructor and to GetInstance; it must match the
		/// configured description, or lookups fail.
		/// </summary>
		public const string _Entity = "IXRARIX.IVF_MONITOR";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public IVF_MONITOR() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected IVF_MONITOR(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected IVF_MONITOR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Needed because the class is [Serializable] and the base has a serialization constructor;
		/// removing it breaks deserialization of this type.
		/// </summary>
		protected IVF_MONITOR(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Each subclass returns its own type here, so copies and loaded objects keep the
			// concrete class.
			return new IVF_MONITOR(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new IVF_MONITOR(DataName);
		}
		public GuidField IvfMonitorID
		{ 
			get
			{
				// Throws InvalidCastException if the configured field is not a GuidField.
				return (GuidField)this.Fields[aIvfMonitorID];
			}
		}
		public static readonly StepString siaIvfMonitorID = new StepString(aIvfMonitorID);
		public PEOPLE People
		{
			get
			{
				// Returns null when no person is set; the cast fails only if the stored value is
				// another type.
				return (PEOPLE)Fields[pPeople].Value;
			}
			set
			{
				Fields[pPeople].Value = value;
			}
		}
		public static readonly StepString sipPeople = new StepString(pPeople);
		public ChildList IvfSluchs
		{ 
			get
			{
				// The child collection of cases; each IVF_SLUCH points back through its IvfMonitor
				// attribute.
				return (ChildList)this.Fields[cIvfSluchs];
			}
		}
		public static readonly StepString sicIvfSluchs = new StepString(cIvfSluchs);
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public static IVF_MONITOR GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			// With no apartment the static base lookup is used; otherwise the object is created or
			// loaded within that apartment.
			if (apartment == null)
				return (IVF_MONITOR)GetInstance(_Entity, isNew);
			else
				return (IVF_MONITOR)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public static IVF_MONITOR GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (IVF_MONITOR)GetInstance(_Entity, primaryKey);
			else
				return (IVF_MONITOR)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
