using System;
using System.Xml.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;
using ZENDATRA.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// <para>Пакетная выгрузка из списочного отчета</para>
	/// </summary>
	[Serializable]
	public class REPORT_UNLOAD_SIMPLE : REPORT_UNLOAD
	{
		#region field names
		//=====================Имена полей===================
		public const string aCondition = "Condition";
		/// <summary>
		/// These keys are declared separately from the ones in REPORT_UNLOAD_ITEM. This type
		/// derives from REPORT_UNLOAD, not from the item.
		/// </summary>
		public const string aGroupByPaths = "GroupByPaths";
		public const string pReport = "Report";
		#endregion

		#region fields steps
		//=====================Шаги по атрибутам===================
		public static readonly StepString siaCondition = new StepString(aCondition);
		public static readonly StepString siaGroupByPaths = new StepString(aGroupByPaths);
		#endregion

		#region entities steps
		//=====================Шаги по связям===================
		public static readonly StepString sipReport = new StepString(pReport);
		#endregion

		#region Конструкторы
		//======================Конструкторы=====================
		public const string ObjectDescription = "Пакетная выгрузка из списочного отчета";

		/// <summary>
		/// Registered entity name. The public constructor and GetInstance pass it to the
		/// REPORT_UNLOAD base.
		/// </summary>
		public  const string _Entity = "IXRARIX.REPORT_UNLOAD_SIMPLE";

		/// <summary>
		/// Конструктор используемый при создании объекта в пользовательском интерфейсе
		/// </summary>
		public REPORT_UNLOAD_SIMPLE() : base(_Entity)
		{
		}

		protected REPORT_UNLOAD_SIMPLE(string DataName) : base(DataName) 
		{	
		}

		protected REPORT_UNLOAD_SIMPLE(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		protected REPORT_UNLOAD_SIMPLE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REPORT_UNLOAD_SIMPLE(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new REPORT_UNLOAD_SIMPLE(DataName);
		}
		#endregion

		/// <summary>
		/// <para>Поле для ввода условного выражения, ограничивающего объекты для пакетной выгрузки</para>
		/// </summary>
		/// <value>
		/// <para>Тип значений - <see cref="GEst.Common.Fields.StringField" /> (<see cref="GEst.Common.Fields.StringField" />)</para>
		/// </value>
		public StringField Condition 
		{
			get { return (StringField)(Fields[aCondition]); }
		}

		/// <summary>
		/// <para>Строка с группировками</para>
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
		/// <value>
		/// <para>Тип значений - <see cref="RaldaVia.Entities.Report" /> (<see cref="RaldaVia.Entities.Report" />)</para>
		/// </value>
		public RaldaVia.Entities.Report Report 
		{
			get { return (RaldaVia.Entities.Report)(Fields[pReport].Value); }
			set { Fields[pReport].Value = value; }
		}

		public static new REPORT_UNLOAD_SIMPLE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (REPORT_UNLOAD_SIMPLE)BaseObject.GetInstance(_Entity, isNew);
			return (REPORT_UNLOAD_SIMPLE)apartment.GetInstance(_Entity, isNew);
		}

		public static new REPORT_UNLOAD_SIMPLE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (REPORT_UNLOAD_SIMPLE)BaseObject.GetInstance(_Entity, primaryKey);
			return (REPORT_UNLOAD_SIMPLE)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Метод возвращает коллекцию атрибутов, которые необходимо загрузить для объекта бизнес-модели, основываясь на контексте, в котором выполняется запрос к хранимой процедуре.
		/// </summary>
		///<param name="context">
		/// <para>Контекст, в котором выполняется запрос</para>
		/// <para>Контекст может быть одним из следующих: </para>
		/// <para>Загрузка дочернего объекта в связке (ChildInRelation), </para>
		/// <para>Загрузка родительского объекта в связке (ParentInRelation), </para>
		/// <para>Общая загрузка объекта (Общая загрузка объекта), </para>
		/// <para>Загрузка объекта в динамическом состояниии (Объект в динамическом состояниии).</para>
		/// </param>
		/// <returns>Возвращает коллекцию атрибутов (<see cref="GEst.Expression.PathsCollection"/>), которые необходимо загрузить для объекта бизнес-модели</returns>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			// Starts from the base set so inherited attributes stay loaded. Any other context
			// returns that set unchanged.
			PathsCollection RegAttrs = base.GetRequiredAttributes(context);
			// Extra paths are added only for an unload request context. Ordinary loads do not pull
			// the whole report tree.
			var requiredAttributeContext = context as ReportUnloadRequiredAttributes;
			if (requiredAttributeContext != null)
			{
				RegAttrs.Add(siaCondition);
				RegAttrs.Add(siaGroupByPaths);
				// Step.All loads every attribute of the linked report itself.
				RegAttrs.Add(new Path(sipReport, Step.All));
				// The entity name and schema are reached through the report's EntityID link.
				// Loading the link alone would not fetch them.
				RegAttrs.Add(new Path(sipReport, RaldaVia.Entities.Report.sipEntityID, RaldaVia.Entities.ENTITIES.siaEntName));
				RegAttrs.Add(new Path(sipReport, RaldaVia.Entities.Report.sipEntityID, RaldaVia.Entities.ENTITIES.sipSchema));
				// The paths go one level deeper each time: file groups, then their files, then
				// each file's parameters. Every level needs its own path to be loaded.
				RegAttrs.Add(new Path(sipReport, RaldaVia.Entities.Report.sicFileGroups, Step.All));
				RegAttrs.Add(new Path(sipReport, RaldaVia.Entities.Report.sicFileGroups, ReportFileGroup.sicFiles, Step.All));
				RegAttrs.Add(new Path(sipReport, RaldaVia.Entities.Report.sicFileGroups, ReportFileGroup.sicFiles, ReportFile.sicParameters, Step.All));
				RegAttrs.Add(new Path(siaCondition));
			}
			return RegAttrs;
		}

		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			// If no object is given, the commands are built for this instance. The base
			// DefineCommands is not called, so only the standard set is offered.
			RaldaViaDataObject.CreateStandardCommands(collection, bo ?? this, context, requestType);
		}
	}
}
