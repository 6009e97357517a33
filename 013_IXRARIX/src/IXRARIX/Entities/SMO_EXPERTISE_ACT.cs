using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using Path = GEst.Expression.Path;

using RaldaVia.Entities;

using IXRARIX.Entities;
using System.IO;

using Newtonsoft.Json;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Заголовок акта экспертизы. Сущность.
	/// </summary>
	[Serializable]
	public class SMO_EXPERTISE_ACT : IESDataObject
	{
		#region Класс

		#region Атрибуты

		/// <summary>
		/// Each a-constant is the key for looking the field up in Fields. Its text must stay equal
		/// to the stored attribute name and to the matching sia-step below. "VESRION" is used
		/// exactly as it stands.
		/// </summary>
		public const string aSmoexpertiseactID = "SmoexpertiseactID";
		public const string aVESRION = "VESRION";
		public const string aDATA = "DATA";
		public const string aYEAR = "YEAR";
		public const string aFILENAME = "FILENAME";
		public const string aReceivedDate = "ReceivedDate";
		public const string aReceivedTime = "ReceivedTime";
		public const string aIsFromTFOMS = "IsFromTFOMS";

		#endregion

		#region Выборы

		/// <summary>
		/// Month is a choice field, and its allowed codes are listed in _MONTH at the end of the
		/// class.
		/// </summary>
		public const string chMONTH = "MONTH";

		#endregion

		#region Связи

		/// <summary>
		/// The link properties read and write the linked object through Fields[...].Value, not
		/// through the field object itself.
		/// </summary>
		public const string pOmsSchet = "OmsSchet";
		public const string pF002Smo = "F002Smo";
		public const string pWorker = "Worker";

		#endregion

		#region Классы агрегации

		/// <summary>
		/// This is the aggregated file object. GetRequiredAttributes reaches through this link to
		/// the file's Status.
		/// </summary>
		public const string lSmoExpertiseActFile = "SmoExpertiseActFile";

		#endregion

		#region Коллекции

		/// <summary>
		/// The child list properties cast the field itself to ChildList, not its Value.
		/// </summary>
		public const string cSmoActs = "SmoActs";
		public const string cMainSmoActs = "MainSmoActs";
		public const string cSmoExpertiseDocuments = "SmoExpertiseDocuments";

		#endregion

		#region Константы класса

		public const string ObjectDescription = "Заголовок акта экспертизы.";
		public const string _Entity = "IXRARIX.SMO_EXPERTISE_ACT";

		#endregion

		#endregion

		/// <summary>
		/// This builds a new object of the IXRARIX.SMO_EXPERTISE_ACT entity.
		/// </summary>
		public SMO_EXPERTISE_ACT()
			: base(_Entity)
		{ }
		/// <summary>
		/// This keeps the entity name passed in, so KernelGetObject() can build a copy under the
		/// same DataName.
		/// </summary>
		protected SMO_EXPERTISE_ACT(string DataName)
			: base(DataName)
		{ }
		protected SMO_EXPERTISE_ACT(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{ }
		/// <summary>
		/// This restores a serialized instance through the base and is needed because the class is
		/// marked [Serializable].
		/// </summary>
		protected SMO_EXPERTISE_ACT(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// The base calls this factory for a loaded object. Returning this exact type is what lets
		/// the casts in GetInstance succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SMO_EXPERTISE_ACT(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new SMO_EXPERTISE_ACT(DataName);
		}

		#region Свойства

		#region Атрибуты

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField SmoexpertiseactID { get { return (GuidField)this.Fields[aSmoexpertiseactID]; } }
		/// <summary>
		/// Версия формата
		/// </summary>
		public StringField VESRION { get { return (StringField)this.Fields[aVESRION]; } }
		/// <summary>
		/// Дата формирования 
		/// </summary>
		public DateTimeField DATA { get { return (DateTimeField)this.Fields[aDATA]; } }
		/// <summary>
		/// Отчетный период (год)
		/// </summary>
		public IntField YEAR { get { return (IntField)this.Fields[aYEAR]; } }
		/// <summary>
		/// Имя файла
		/// </summary>
		public StringField FILENAME { get { return (StringField)this.Fields[aFILENAME]; } }
		/// <summary>
		/// Дата получения
		/// </summary>
		public DateTimeField ReceivedDate { get { return (DateTimeField)this.Fields[aReceivedDate]; } }
		/// <summary>
		/// Время получения 
		/// </summary>
		public DateTimeField ReceivedTime { get { return (DateTimeField)this.Fields[aReceivedTime]; } }
		/// <summary>
		/// Данные из ТФОМС 
		/// </summary>
		public BoolField IsFromTFOMS { get { return (BoolField)this.Fields[aIsFromTFOMS]; } }

		#endregion

		#region Выборы

		/// <summary>
		/// Отчетный период (месяц)
		/// </summary>
		public ChoiceField MONTH { get { return (ChoiceField)this.Fields[chMONTH]; } }

		#endregion

		#region Связи

		/// <summary>
		/// Связь со счетом
		/// </summary>
		public OMS_SCHET OmsSchet { get { return (OMS_SCHET)this.Fields[pOmsSchet].Value; } set { this.Fields[pOmsSchet].Value = value; } }
		/// <summary>
		/// Реестр счетов от СМО в ТФОМС
		/// </summary>
		public F002_SMO F002Smo { get { return (F002_SMO)this.Fields[pF002Smo].Value; } set { this.Fields[pF002Smo].Value = value; } }
		/// <summary>
		/// Сотрудник
		/// </summary>
		public WORKER Worker { get { return (WORKER)this.Fields[pWorker].Value; } set { this.Fields[pWorker].Value = value; } }

		#endregion

		#region Классы агрегации

		/// <summary>
		/// Файл акта экспертизы
		/// </summary>
		public SMO_EXPERTISE_ACT_FILE SmoExpertiseActFile { get { return (SMO_EXPERTISE_ACT_FILE)this.Fields[lSmoExpertiseActFile].Value; } set { this.Fields[lSmoExpertiseActFile].Value = value; } }

		#endregion

		#region Коллекции

		/// <summary>
		/// Акты
		/// </summary>
		public ChildList SmoActs { get { return (ChildList)this.Fields[cSmoActs]; } }

		/// <summary>
		/// This is the same ChildList cast as SmoActs, written as an expression body.
		/// </summary>
		public ChildList MainSmoActs => (ChildList)this.Fields[cMainSmoActs];
		/// <summary>
		/// Относящиеся к экспертизе документы
		/// </summary>

		public ChildList SmoExpertiseDocuments { get { return (ChildList)this.Fields[cSmoExpertiseDocuments]; } }

		#endregion
		#endregion


		#region Проверки
		#endregion

		#region Пути выражения атрибутов

		#region Атрибуты
		/// <summary>
		///Идентификатор 
		/// </summary>
		public static readonly StepString siaSmoexpertiseactID = new StepString("SmoexpertiseactID");
		/// <summary>
		///Версия формата 
		/// </summary>
		public static readonly StepString siaVESRION = new StepString("VESRION");
		/// <summary>
		///Дата формирования 
		/// </summary>
		public static readonly StepString siaDATA = new StepString("DATA");
		/// <summary>
		///Отчетный период (год)
		/// </summary>
		public static readonly StepString siaYEAR = new StepString("YEAR");
		/// <summary>
		///Имя файла 
		/// </summary>
		public static readonly StepString siaFILENAME = new StepString("FILENAME");
		/// <summary>
		///Дата получения 
		/// </summary>
		public static readonly StepString siaReceivedDate = new StepString("ReceivedDate");
		/// <summary>
		///Время получения 
		/// </summary>
		public static readonly StepString siaReceivedTime = new StepString("ReceivedTime");
		/// <summary>
		///Данные из ТФОМС 
		/// </summary>
		public static readonly StepString siaIsFromTFOMS = new StepString("IsFromTFOMS");

		#endregion

		#region Выборы
		/// <summary>
		///Отчетный период (месяц)
		/// </summary>
		public static readonly StepString sichMONTH = new StepString("MONTH");
		#endregion

		#region Связи
		/// <summary>
		///Связь со счетом 
		/// </summary>
		public static readonly StepString sipOmsSchet = new StepString("OmsSchet");
		/// <summary>
		///Реестр счетов от СМО в ТФОМС 
		/// </summary>
		public static readonly StepString sipF002Smo = new StepString("F002Smo");
		/// <summary>
		///Сотрудник
		/// </summary>
		public static readonly StepString sipWorker = new StepString("Worker");
		#endregion

		#region Классы
		/// <summary>
		///Файл акта экспертизы
		/// </summary>
		public static readonly StepString silSmoExpertiseActFile = new StepString("SmoExpertiseActFile");
		#endregion

		#region Коллекции
		/// <summary>
		///Акты 
		/// </summary>
		public static readonly StepString sicSmoActs = new StepString("SmoActs");

		public static readonly StepString sicMainSmoActs = new StepString("MainSmoActs");
		/// <summary>
		/// Относящиеся к экспертизе документы
		/// </summary>
		public static readonly StepString sicSmoExpertiseDocuments = new StepString("SmoExpertiseDocuments");

		#endregion
		#endregion

		#region Пути выражения объектов

		#endregion
		#region Статические методы

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="isNew">Новый объект или уже существующий в БД</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого объекта(для WEB сервисов)</param>
		public static SMO_EXPERTISE_ACT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the object comes from the shared cache; with one it comes from
			// that apartment's cache. If the entity name resolves to another type, the cast throws
			// InvalidCastException.
			if (apartment == null)
				return (SMO_EXPERTISE_ACT)GetInstance(_Entity, isNew);
			else
				return (SMO_EXPERTISE_ACT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="primaryKey">Первичный ключ запрашиваемого объекта</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого экземпляра объекта(для WEB сервисов)</param>
		public static SMO_EXPERTISE_ACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			// This makes the same cache choice as above, but looks the object up by primary key.
			if (apartment == null)
				return (SMO_EXPERTISE_ACT)GetInstance(_Entity, primaryKey);
			else
				return (SMO_EXPERTISE_ACT)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		/// <summary>
		/// The result holds just one path, the Status of the aggregated act file, so that value is
		/// loaded together with the act.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			var result = new PathsCollection();

			// The path starts with the link step and then names Status on SMO_EXPERTISE_ACT_FILE.
			// Renaming either step string breaks it.
			result.Add(
				new Path(silSmoExpertiseActFile,
						SMO_EXPERTISE_ACT_FILE.sichStatus
						));
			return result;
		}

		#region Значения выборов

		/// <summary>
		/// Отчетный период (месяц)
		/// </summary>
		public static class _MONTH
		{
			/// <summary>
			/// The codes are calendar month numbers, from 1 to 12. For example, a March report
			/// stores 3, and the year is kept separately in YEAR.
			/// </summary>
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
			public const int _6 = 6;
			public const int _7 = 7;
			public const int _8 = 8;
			public const int _9 = 9;
			public const int _10 = 10;
			public const int _11 = 11;
			public const int _12 = 12;
		}

		#endregion
	}
}
