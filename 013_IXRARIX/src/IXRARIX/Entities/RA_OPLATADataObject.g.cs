using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using IXRARIX.Entities;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Фактическая оплата
	/// </summary>
	[Serializable]
	public class RA_OPLATA : IESDataObject
	{
		#region Constants
		/// <summary>
		/// Имя свойства RaOplataID
		/// </summary>
		public const string aRaOplataID = "RaOplataID";

		/// <summary>
		/// Имя свойства SUM_PP
		/// </summary>
		public const string aSUM_PP = "SUM_PP";

		/// <summary>
		/// Имя свойства DATE_PP
		/// </summary>
		public const string aDATE_PP = "DATE_PP";

		/// <summary>
		/// Имя свойства NUM_PP
		/// </summary>
		public const string aNUM_PP = "NUM_PP";

		/// <summary>
		/// Имя свойства Data_buh
		/// </summary>
		public const string aData_buh = "Data_buh";

		/// <summary>
		/// Имя отношения на родительские объекты
		/// </summary>
		public const string pRegressionAction = "RegressionAction";
		/// <summary>
		/// Человекопонятное наименование объекта
		/// </summary>
		public const string ObjectDescription = "Фактическая оплата";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.RA_OPLATA";
		#endregion Constants

		#region Constructors
		/// <summary>
		/// Создает новый объект
		/// </summary>
		public RA_OPLATA() : base("IES.RA_OPLATA")
		{
		}
		/// <summary>
		/// Создает новый объект
		/// </summary>
		/// <param name="DataName">Имя объекта из словаря</param>
		protected RA_OPLATA(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Апартамет</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected RA_OPLATA(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Used when deserializing
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RA_OPLATA(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Этот метод создает новый экземпляр наследника класса BaseObject
		/// </summary>
		/// <param name="od">Словарные данные</param>
		/// <param name="apartment">Подразделение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new RA_OPLATA(od, apartment, pkValue);
		}
		/// <summary>
		/// Этот метод создает новый экземпляр наследника класса BaseObject
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new RA_OPLATA(DataName);
		}
		#endregion Constructors

		#region Fields properies
		/// <summary>
		/// Индентификатор оплаты
		/// </summary>
		public GuidField RaOplataID { get { return (GuidField)Fields[aRaOplataID]; } }
		/// <summary>
		/// Сумма пп
		/// </summary>
		public DecimalField SUM_PP { get { return (DecimalField)Fields[aSUM_PP]; } }
		/// <summary>
		/// Дата пп
		/// </summary>
		public DateTimeField DATE_PP { get { return (DateTimeField)Fields[aDATE_PP]; } }
		/// <summary>
		/// Номер пп
		/// </summary>
		public StringField NUM_PP { get { return (StringField)Fields[aNUM_PP]; } }
		/// <summary>
		/// Дата п/п бух платежа
		/// </summary>
		public DateTimeField Data_buh { get { return (DateTimeField)Fields[aData_buh]; } }
		#endregion Fields properies

		#region Links properies
		/// <summary>
		/// Регресс
		/// </summary>
		public REGRESSION_ACTION RegressionAction
		{
			get { return (REGRESSION_ACTION)Fields[pRegressionAction].Value; }
			set { Fields[pRegressionAction].Value = value; }
		}
		#endregion Links properies

		#region static GetInstance()
		/// <summary>
		/// Этот метод получает новый экземпляр объекта RA_OPLATA
		/// </summary>
		/// <param name="isNew">Статус создания объекта: true - новый объект; false - существующий объект</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>
		public static new RA_OPLATA GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_OPLATA)BaseObject.GetInstance(_Entity, isNew);
			return (RA_OPLATA)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Этот метод получает новый экземпляр объекта RA_OPLATA
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>		
		public static RA_OPLATA GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_OPLATA)BaseObject.GetInstance(_Entity, primaryKey);
			return (RA_OPLATA)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion static GetInstance()
		public static readonly StepString siaRaOplataID = new StepString("RaOplataID");
		public static readonly StepString siaSUM_PP = new StepString("SUM_PP");
		public static readonly StepString siaDATE_PP = new StepString("DATE_PP");
		public static readonly StepString siaNUM_PP = new StepString("NUM_PP");
		public static readonly StepString siaData_buh = new StepString("Data_buh");
		public static readonly StepString sipRegressionAction = new StepString("RegressionAction");

	}
}
