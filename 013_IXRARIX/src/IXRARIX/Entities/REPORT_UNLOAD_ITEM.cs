using System;
using System.Xml.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System.Runtime.Serialization;
using RaldaVia.Entities;
using ZENDATRA.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// <para>Элемент пакетной выгрузки</para>
	/// </summary>
	[Serializable]
	public class REPORT_UNLOAD_ITEM : IESDataObject
	{
		#region field names
		//=====================Имена полей===================
		public const string aReportUnloadItemID = "ReportUnloadItemID";
		/// <summary>
		/// Each name is the key used in Fields lookups and in the StepString paths below, so
		/// renaming it breaks both.
		/// </summary>
		public const string aCondition = "Condition";
		public const string aGroupByPaths = "GroupByPaths";
		public const string aRealCondition = "RealCondition";
		public const string aRealReportID = "RealReportID";
		public const string pReportUnload = "ReportUnload";
		public const string pEntities = "Entities";
		#endregion

		#region fields steps
		//=====================Шаги по атрибутам===================
		public static readonly StepString siaReportUnloadItemID = new StepString(aReportUnloadItemID);
		public static readonly StepString siaCondition = new StepString(aCondition);
		public static readonly StepString siaGroupByPaths = new StepString(aGroupByPaths);
		public static readonly StepString siaRealCondition = new StepString(aRealCondition);
		public static readonly StepString siaRealReportID = new StepString(aRealReportID);
		#endregion

		#region entities steps
		//=====================Шаги по связям===================
		public static readonly StepString sipReportUnload = new StepString(pReportUnload);
		public static readonly StepString sipEntities = new StepString(pEntities);
		#endregion

		#region Конструкторы
		//======================Конструкторы=====================
		public const string ObjectDescription = "Элемент пакетной выгрузки";

		/// <summary>
		/// Registered entity name. Subtypes pass their own name instead, so this value is used only
		/// for plain items.
		/// </summary>
		public  const string _Entity = "IXRARIX.REPORT_UNLOAD_ITEM";

		/// <summary>
		/// Конструктор используемый при создании объекта в пользовательском интерфейсе
		/// </summary>
		public REPORT_UNLOAD_ITEM() : base(_Entity)
		{
		}

		/// <summary>
		/// Used by KernelGetObject() to create an empty instance that keeps the current DataName,
		/// including a subtype's name passed through.
		/// </summary>
		protected REPORT_UNLOAD_ITEM(string DataName) : base(DataName) 
		{	
		}

		protected REPORT_UNLOAD_ITEM(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		protected REPORT_UNLOAD_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		/// <summary>
		/// The kernel calls these to create instances. Each subtype overrides them to return its
		/// own type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REPORT_UNLOAD_ITEM(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new REPORT_UNLOAD_ITEM(DataName);
		}
		#endregion

		/// <summary>
		/// <para>Строковое представление идентификатора</para>
		/// </summary>
		/// <value>
		/// <para>Тип значений - <see cref="GEst.Common.Fields.GuidField" /> (<see cref="GEst.Common.Fields.GuidField" />)</para>
		/// </value>
		public GuidField ReportUnloadItemID 
		{
			// Returns the field object itself, not its value, so callers read and write through
			// the field. There is no setter.
			get { return (GuidField)(Fields[aReportUnloadItemID]); }
		}

		/// <summary>
		/// <para>Поле для ввода условного выражения, ограничивающего объект для пакетной выгрузки</para>
		/// </summary>
		/// <value>
		/// <para>Тип значений - <see cref="GEst.Common.Fields.StringField" /> (<see cref="GEst.Common.Fields.StringField" />)</para>
		/// </value>
		public StringField Condition 
		{
			get { return (StringField)(Fields[aCondition]); }
		}

		/// <summary>
		/// <para>Строка с путями. Задает столбцы, группировки выгружаемых файлов</para>
		/// </summary>
		/// <value>
		/// <para>Тип значений - <see cref="GEst.Common.Fields.StringField" /> (<see cref="GEst.Common.Fields.StringField" />)</para>
		/// </value>
		public StringField GroupByPaths 
		{
			get { return (StringField)(Fields[aGroupByPaths]); }
		}


		/// <summary>
		/// <para>Связь с отчетом</para>
		/// </summary>
		/// <remarks>
		/// <para>В связке входят объекты типа <strong>REPORT_UNLOAD_ITEM</strong></para>
		/// </remarks>
		/// <value>
		/// <para>Тип значений - <see cref="ZENDATRA.Entities.REPORT_UNLOAD" /> (<see cref="ZENDATRA.Entities.REPORT_UNLOAD" />)</para>
		/// </value>
		public REPORT_UNLOAD ReportUnload 
		{
			// Unlike the attribute properties, links expose the value. The cast throws if the
			// field holds another type, and an empty link gives null.
			get { return (REPORT_UNLOAD)(Fields[pReportUnload].Value); }
			set { Fields[pReportUnload].Value = value; }
		}

		/// <summary>
		/// isNew defaults to true, so a call with no arguments asks for a new object. Pass an
		/// apartment to create it there instead of in the shared store.
		/// </summary>
		public static new REPORT_UNLOAD_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (REPORT_UNLOAD_ITEM)BaseObject.GetInstance(_Entity, isNew);
			return (REPORT_UNLOAD_ITEM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Looks up an existing object by primary key. With no apartment, it is read from the
		/// shared BaseObject store.
		/// </summary>
		public static new REPORT_UNLOAD_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (REPORT_UNLOAD_ITEM)BaseObject.GetInstance(_Entity, primaryKey);
			return (REPORT_UNLOAD_ITEM)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
