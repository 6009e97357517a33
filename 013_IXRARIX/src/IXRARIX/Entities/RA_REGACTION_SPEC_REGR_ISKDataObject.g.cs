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
	/// Вид лица участвующего в деле
	/// </summary>
	[Serializable]
	public class RA_REGACTION_SPEC_REGR_ISK : IESDataObject
	{
		#region Constants
		/// <summary>
		/// Имя свойства RaRegactionSpecRegrIskID
		/// </summary>
		public const string aRaRegactionSpecRegrIskID = "RaRegactionSpecRegrIskID";

		/// <summary>
		/// Имя отношения на родительские объекты
		/// </summary>
		public const string pRegressionAction = "RegressionAction";

		/// <summary>
		/// Имя отношения на родительские объекты
		/// </summary>
		public const string pRadSpecRegrIsk = "RadSpecRegrIsk";
		/// <summary>
		/// Человекопонятное наименование объекта
		/// </summary>
		public const string ObjectDescription = "Вид лица участвующего в деле";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.RA_REGACTION_SPEC_REGR_ISK";
		#endregion Constants

		#region Constructors
		/// <summary>
		/// Создает новый объект
		/// </summary>
		public RA_REGACTION_SPEC_REGR_ISK() : base("IES.RA_REGACTION_SPEC_REGR_ISK")
		{
		}
		/// <summary>
		/// Создает новый объект
		/// </summary>
		/// <param name="DataName">Имя объекта из словаря</param>
		protected RA_REGACTION_SPEC_REGR_ISK(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Апартамет</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected RA_REGACTION_SPEC_REGR_ISK(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Used when deserializing
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RA_REGACTION_SPEC_REGR_ISK(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new RA_REGACTION_SPEC_REGR_ISK(od, apartment, pkValue);
		}
		/// <summary>
		/// Этот метод создает новый экземпляр наследника класса BaseObject
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new RA_REGACTION_SPEC_REGR_ISK(DataName);
		}
		#endregion Constructors

		#region Fields properies
		/// <summary>
		/// Индефикатор запись в объекте
		/// </summary>
		public GuidField RaRegactionSpecRegrIskID { get { return (GuidField)Fields[aRaRegactionSpecRegrIskID]; } }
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
		/// <summary>
		/// Рег НСИ для участников спора
		/// </summary>
		public RAD_SPEC_REGR_ISK RadSpecRegrIsk
		{
			get { return (RAD_SPEC_REGR_ISK)Fields[pRadSpecRegrIsk].Value; }
			set { Fields[pRadSpecRegrIsk].Value = value; }
		}
		#endregion Links properies

		#region static GetInstance()
		/// <summary>
		/// Этот метод получает новый экземпляр объекта RA_REGACTION_SPEC_REGR_ISK
		/// </summary>
		/// <param name="isNew">Статус создания объекта: true - новый объект; false - существующий объект</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>
		public static new RA_REGACTION_SPEC_REGR_ISK GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_REGACTION_SPEC_REGR_ISK)BaseObject.GetInstance(_Entity, isNew);
			return (RA_REGACTION_SPEC_REGR_ISK)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Этот метод получает новый экземпляр объекта RA_REGACTION_SPEC_REGR_ISK
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>		
		public static RA_REGACTION_SPEC_REGR_ISK GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_REGACTION_SPEC_REGR_ISK)BaseObject.GetInstance(_Entity, primaryKey);
			return (RA_REGACTION_SPEC_REGR_ISK)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion static GetInstance()
		public static readonly StepString siaRaRegactionSpecRegrIskID = new StepString("RaRegactionSpecRegrIskID");
		public static readonly StepString sipRegressionAction = new StepString("RegressionAction");
		public static readonly StepString sipRadSpecRegrIsk = new StepString("RadSpecRegrIsk");

	}
}
