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
	public class IVF_SLUCH : IESDataObject
	{
		/// <summary>
		/// Attribute names are the keys into Fields; the prefix marks the kind: a plain attribute,
		/// ch choice, p reference, c child list.
		/// </summary>
		public const string aIvfSluchID = "IvfSluchID";
		public const string chIvfSluchType = "IvfSluchType";
		public const string pIvfMonitor = "IvfMonitor";
		public const string pSchetSluch = "SchetSluch";
		public const string ObjectDescription = "ЭКО случай";
		/// <summary>
		/// Entity name used for the base constructor and for lookups in GetInstance.
		/// </summary>
		public const string _Entity = "IXRARIX.IVF_SLUCH";
		/// <summary>
		/// Конструктор. Созадет новый объект, настроенный по умолчанию. 
		/// </summary>
		public IVF_SLUCH() : base (_Entity)
		{
		}
		/// <summary>
		/// Конструктор. Используется только в методе Copy в GEst.BaseObjectUtils!
		/// </summary>
		protected IVF_SLUCH(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор. Используется при загрузке сделать.
		/// </summary>
		protected IVF_SLUCH(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Serialization constructor required by [Serializable]; without it this type cannot be
		/// deserialized.
		/// </summary>
		protected IVF_SLUCH(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Returns the concrete type so loaded objects are IVF_SLUCH, not the base class.
			return new IVF_SLUCH(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, реализующий создание копии объекта. Не вызывать!
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new IVF_SLUCH(DataName);
		}
		public GuidField IvfSluchID
		{ 
			get
			{
				return (GuidField)this.Fields[aIvfSluchID];
			}
		}
		public static readonly StepString siaIvfSluchID = new StepString(aIvfSluchID);
		public ChoiceField IvfSluchType
		{ 
			get
			{
				// Holds one of the codes in _IvfSluchType below.
				return (ChoiceField)this.Fields[chIvfSluchType];
			}
		}
		public static readonly StepString sichIvfSluchType = new StepString(chIvfSluchType);
		public IVF_MONITOR IvfMonitor
		{
			get
			{
				// Owning monitor; null when the case is not attached to one.
				return (IVF_MONITOR)Fields[pIvfMonitor].Value;
			}
			set
			{
				Fields[pIvfMonitor].Value = value;
			}
		}
		public static readonly StepString sipIvfMonitor = new StepString(pIvfMonitor);
		public SCHET_SLUCH SchetSluch
		{
			get
			{
				// Cast fails if the stored value is not a SCHET_SLUCH; an empty value gives null.
				return (SCHET_SLUCH)Fields[pSchetSluch].Value;
			}
			set
			{
				Fields[pSchetSluch].Value = value;
			}
		}
		public static readonly StepString sipSchetSluch = new StepString(pSchetSluch);
		/// <summary>
		/// Allowed values for IvfSluchType; the numbers must stay in step with the configured
		/// choice list.
		/// </summary>
		public static class _IvfSluchType
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта, если isNew = true, то данные
		/// берутся из XML-файла, иначе можно передать готовый объект.
		/// ВНИМАНИЕ! Не работает с ненастроенными объектами.
		/// </summary>
		public static IVF_SLUCH GetInstance(bool isNew = true, Apartment apartment = null) 
		{ 
			// A null apartment selects the static base lookup instead of an apartment-scoped
			// instance.
			if (apartment == null)
				return (IVF_SLUCH)GetInstance(_Entity, isNew);
			else
				return (IVF_SLUCH)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземпляр класса объекта.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <returns>Объект.</returns>
		public static IVF_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (IVF_SLUCH)GetInstance(_Entity, primaryKey);
			else
				return (IVF_SLUCH)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
