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
	/// Судья
	/// </summary>
	[Serializable]
	public class RA_REFEREE : IESDataObject
	{
		#region Constants
		/// <summary>
		/// Имя свойства RaRefereeID
		/// </summary>
		public const string aRaRefereeID = "RaRefereeID";

		/// <summary>
		/// Имя свойства FAM_JUD
		/// </summary>
		public const string aFAM_JUD = "FAM_JUD";

		/// <summary>
		/// Имя свойства IM_JUD
		/// </summary>
		public const string aIM_JUD = "IM_JUD";

		/// <summary>
		/// Имя свойства OT_JUD
		/// </summary>
		public const string aOT_JUD = "OT_JUD";

		/// <summary>
		/// Имя свойства POST_JUD
		/// </summary>
		public const string aPOST_JUD = "POST_JUD";

		/// <summary>
		/// Имя отношения на родительские объекты
		/// </summary>
		public const string pRegressionAction = "RegressionAction";
		/// <summary>
		/// Человекопонятное наименование объекта
		/// </summary>
		public const string ObjectDescription = "Судья";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.RA_REFEREE";
		#endregion Constants

		#region Constructors
		/// <summary>
		/// Создает новый объект
		/// </summary>
		public RA_REFEREE() : base("IES.RA_REFEREE")
		{
		}
		/// <summary>
		/// Создает новый объект
		/// </summary>
		/// <param name="DataName">Имя объекта из словаря</param>
		protected RA_REFEREE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Апартамет</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected RA_REFEREE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Used when deserializing
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RA_REFEREE(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new RA_REFEREE(od, apartment, pkValue);
		}
		/// <summary>
		/// Этот метод создает новый экземпляр наследника класса BaseObject
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new RA_REFEREE(DataName);
		}
		#endregion Constructors

		#region Fields properies
		/// <summary>
		/// Код судьи
		/// </summary>
		public GuidField RaRefereeID { get { return (GuidField)Fields[aRaRefereeID]; } }
		/// <summary>
		/// Фамилия
		/// </summary>
		public StringField FAM_JUD { get { return (StringField)Fields[aFAM_JUD]; } }
		/// <summary>
		/// Имя
		/// </summary>
		public StringField IM_JUD { get { return (StringField)Fields[aIM_JUD]; } }
		/// <summary>
		/// Отчество
		/// </summary>
		public StringField OT_JUD { get { return (StringField)Fields[aOT_JUD]; } }
		/// <summary>
		/// Локализация из ПКР
		/// </summary>
		public StringField POST_JUD { get { return (StringField)Fields[aPOST_JUD]; } }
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
		/// Этот метод получает новый экземпляр объекта RA_REFEREE
		/// </summary>
		/// <param name="isNew">Статус создания объекта: true - новый объект; false - существующий объект</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>
		public static new RA_REFEREE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_REFEREE)BaseObject.GetInstance(_Entity, isNew);
			return (RA_REFEREE)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Этот метод получает новый экземпляр объекта RA_REFEREE
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>		
		public static RA_REFEREE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_REFEREE)BaseObject.GetInstance(_Entity, primaryKey);
			return (RA_REFEREE)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion static GetInstance()
		public static readonly StepString siaRaRefereeID = new StepString("RaRefereeID");
		public static readonly StepString siaFAM_JUD = new StepString("FAM_JUD");
		public static readonly StepString siaIM_JUD = new StepString("IM_JUD");
		public static readonly StepString siaOT_JUD = new StepString("OT_JUD");
		public static readonly StepString siaPOST_JUD = new StepString("POST_JUD");
		public static readonly StepString sipRegressionAction = new StepString("RegressionAction");

	}
}
