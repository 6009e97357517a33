using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

using RaldaVia.Entities;

using IXRARIX.Entities;
using Newtonsoft.Json;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Сведения об исполнении по банку результатов экспертиз. Сущность.
	/// </summary>
	[Serializable]
	public class SMO_EXPERTISE_BANK : IESDataObject
	{
		#region Класс

		#region Атрибуты

		/// <summary>
		/// Each key must stay equal to the stored attribute name and to its sia-step. This entity
		/// spells its fields VERSION and DATE, while the act header uses VESRION and DATA, so the
		/// two classes cannot share these constants.
		/// </summary>
		public const string aSmoExpertiseBankID = "SmoExpertiseBankID";
		public const string aVERSION = "VERSION";
		public const string aDATE = "DATE";
		public const string aYEAR = "YEAR";
		public const string aFILENAME = "FILENAME";
		public const string aReceivedDate = "ReceivedDate";
		public const string aReceivedTime = "ReceivedTime";

		#endregion

		#region Выборы

		/// <summary>
		/// The month choice takes the codes listed in _MONTH.
		/// </summary>
		public const string chMONTH = "MONTH";

		#endregion

		#region Связи

		public const string pWorker = "Worker";
		public const string pF002Smo = "F002Smo";

		#endregion

		#region Классы агрегации

		/// <summary>
		/// This is the aggregated file object. It is linked back to this report through
		/// SMO_EXPERTISE_BANK_FILE.SmoExpertiseBank.
		/// </summary>
		public const string lSmoExpertiseBankFile = "SmoExpertiseBankFile";

		#endregion

		#region Коллекции

		/// <summary>
		/// The property casts the field itself to ChildList, not its Value.
		/// </summary>
		public const string cSmoBankItems = "SmoBankItems";

		#endregion

		#region Константы класса

		public const string ObjectDescription = "Сведения об исполнении по банку результатов экспертиз";
		public const string _Entity = "IXRARIX.SMO_EXPERTISE_BANK";

		#endregion

		#endregion

		public SMO_EXPERTISE_BANK()
			: base(_Entity)
		{ }
		protected SMO_EXPERTISE_BANK(string DataName)
			: base(DataName)
		{ }
		/// <summary>
		/// KernelGetObject uses this when the base loads an existing object by key.
		/// </summary>
		protected SMO_EXPERTISE_BANK(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{ }
		/// <summary>
		/// This restores a serialized instance through the base and is needed because the class is
		/// marked [Serializable].
		/// </summary>
		protected SMO_EXPERTISE_BANK(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Returning this exact type keeps the casts in GetInstance valid.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SMO_EXPERTISE_BANK(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new SMO_EXPERTISE_BANK(DataName);
		}

		#region Свойства

		#region Атрибуты

		/// <summary>
		/// The property returns the field object, and the identifier itself is read or set through
		/// its Value.
		/// </summary>
		public GuidField SmoExpertiseBankID { get { return (GuidField)this.Fields[aSmoExpertiseBankID]; } }
		/// <summary>
		/// Версия формата 
		/// </summary>
		public StringField VERSION { get { return (StringField)this.Fields[aVERSION]; } }
		/// <summary>
		/// Дата формирования 
		/// </summary>
		public DateTimeField DATE { get { return (DateTimeField)this.Fields[aDATE]; } }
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

		#endregion

		#region Выборы

		/// <summary>
		/// Отчетный период (месяц)
		/// </summary>
		public ChoiceField MONTH { get { return (ChoiceField)this.Fields[chMONTH]; } }

		#endregion

		#region Связи

		/// <summary>
		/// Сотрудник
		/// </summary>
		public WORKER Worker { get { return (WORKER)this.Fields[pWorker].Value; } set { this.Fields[pWorker].Value = value; } }
		/// <summary>
		/// Реестр счетов от СМО в ТФОМС
		/// </summary>
		public F002_SMO F002Smo { get { return (F002_SMO)this.Fields[pF002Smo].Value; } set { this.Fields[pF002Smo].Value = value; } }

		#endregion

		#region Классы агрегации

		/// <summary>
		/// Файл сведений об исполнении по банку результатов экспертиз
		/// </summary>
		public SMO_EXPERTISE_BANK_FILE SmoExpertiseBankFile { get { return (SMO_EXPERTISE_BANK_FILE)this.Fields[lSmoExpertiseBankFile].Value; } set { this.Fields[lSmoExpertiseBankFile].Value = value; } }

		#endregion

		#region Коллекции

		/// <summary>
		/// Бланки экспертизе по отдельному счету
		/// </summary>
		public ChildList SmoBankItems { get { return (ChildList)this.Fields[cSmoBankItems]; } }

		#endregion

		#endregion

		#region Проверки
		#endregion

		#region Пути выражения атрибутов

		#region Атрибуты
		/// <summary>
		/// Step strings name the same fields in query paths. Renaming a field means changing both
		/// the a-constant and this step.
		/// </summary>
		public static readonly StepString siaSmoExpertiseBankID = new StepString("SmoExpertiseBankID");
		/// <summary>
		///Версия формата 
		/// </summary>
		public static readonly StepString siaVERSION = new StepString("VERSION");
		/// <summary>
		///Дата формирования 
		/// </summary>
		public static readonly StepString siaDATE = new StepString("DATE");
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

		#endregion

		#region Выборы
		/// <summary>
		///Отчетный период (месяц)
		/// </summary>
		public static readonly StepString sichMONTH = new StepString("MONTH");

		#endregion

		#region Связи
		/// <summary>
		///Сотрудник
		/// </summary>
		public static readonly StepString sipWorker = new StepString("Worker");
		/// <summary>
		///Реестр счетов от СМО в ТФОМС 
		/// </summary>
		public static readonly StepString sipF002Smo = new StepString("F002Smo");

		#endregion

		#region Классы
		/// <summary>
		///Файл сведений об исполнении по банку результатов экспертиз
		/// </summary>
		public static readonly StepString silSmoExpertiseBankFile = new StepString("SmoExpertiseBankFile");
		#endregion

		#region Коллекции
		/// <summary>
		///Бланки экспертизе по отдельному счету
		/// </summary>
		public static readonly StepString sicSmoBankItems = new StepString("SmoBankItems");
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
		public static SMO_EXPERTISE_BANK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the shared cache; otherwise the apartment's own cache is used.
			if (apartment == null)
				return (SMO_EXPERTISE_BANK)GetInstance(_Entity, isNew);
			else
				return (SMO_EXPERTISE_BANK)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="primaryKey">Первичный ключ запрашиваемого объекта</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого экземпляра объекта(для WEB сервисов)</param>
		public static SMO_EXPERTISE_BANK GetInstance(object primaryKey, Apartment apartment = null)
		{
			// This makes the same cache choice, looking the object up by primary key.
			if (apartment == null)
				return (SMO_EXPERTISE_BANK)GetInstance(_Entity, primaryKey);
			else
				return (SMO_EXPERTISE_BANK)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region Значения выборов

		/// <summary>
		/// Отчетный период (месяц)
		/// </summary>
		public static class _MONTH
		{
			/// <summary>
			/// The codes are calendar month numbers from 1 to 12. For example, a November report
			/// stores 11 and keeps the year in YEAR.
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
