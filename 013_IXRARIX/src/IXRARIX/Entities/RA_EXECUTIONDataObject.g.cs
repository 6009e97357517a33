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
	/// Исполнение судебного акта
	/// </summary>
	[Serializable]
	public class RA_EXECUTION : IESDataObject
	{
		#region Constants
		/// <summary>
		/// Имя свойства RaExecutionID
		/// </summary>
		public const string aRaExecutionID = "RaExecutionID";

		/// <summary>
		/// Имя свойства NUM_ISP
		/// </summary>
		public const string aNUM_ISP = "NUM_ISP";

		/// <summary>
		/// Имя свойства DATE_ISP
		/// </summary>
		public const string aDATE_ISP = "DATE_ISP";

		/// <summary>
		/// Имя свойства SN_ISP_LIST
		/// </summary>
		public const string aSN_ISP_LIST = "SN_ISP_LIST";

		/// <summary>
		/// Имя свойства DATE_ISP_LIST
		/// </summary>
		public const string aDATE_ISP_LIST = "DATE_ISP_LIST";

		/// <summary>
		/// Имя свойства DATE_ACT_RET
		/// </summary>
		public const string aDATE_ACT_RET = "DATE_ACT_RET";

		/// <summary>
		/// Имя свойства DATE_POST_RET
		/// </summary>
		public const string aDATE_POST_RET = "DATE_POST_RET";

		/// <summary>
		/// Имя свойства FIO_SERG_RET
		/// </summary>
		public const string aFIO_SERG_RET = "FIO_SERG_RET";

		/// <summary>
		/// Имя свойства END_ISP
		/// </summary>
		public const string aEND_ISP = "END_ISP";

		/// <summary>
		/// Имя отношения на родительские объекты
		/// </summary>
		public const string pRaDefendant = "RaDefendant";

		/// <summary>
		/// Имя отношения на родительские объекты
		/// </summary>
		public const string pCOD_SERG = "COD_SERG";

		/// <summary>
		/// Имя отношения на родительские объекты
		/// </summary>
		public const string pCOD_SUD_OUT = "COD_SUD_OUT";
		/// <summary>
		/// Человекопонятное наименование объекта
		/// </summary>
		public const string ObjectDescription = "Исполнение судебного акта";
		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.RA_EXECUTION";
		#endregion Constants

		#region Constructors
		/// <summary>
		/// Создает новый объект
		/// </summary>
		public RA_EXECUTION() : base("IES.RA_EXECUTION")
		{
		}
		/// <summary>
		/// Создает новый объект
		/// </summary>
		/// <param name="DataName">Имя объекта из словаря</param>
		protected RA_EXECUTION(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Апартамет</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected RA_EXECUTION(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Used when deserializing
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RA_EXECUTION(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new RA_EXECUTION(od, apartment, pkValue);
		}
		/// <summary>
		/// Этот метод создает новый экземпляр наследника класса BaseObject
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new RA_EXECUTION(DataName);
		}
		#endregion Constructors

		#region Fields properies
		/// <summary>
		/// Индефикатор исполнения
		/// </summary>
		public GuidField RaExecutionID { get { return (GuidField)Fields[aRaExecutionID]; } }
		/// <summary>
		/// Регистрационный номер исполнительного производства
		/// </summary>
		public StringField NUM_ISP { get { return (StringField)Fields[aNUM_ISP]; } }
		/// <summary>
		/// Дата исполнительного производства
		/// </summary>
		public DateTimeField DATE_ISP { get { return (DateTimeField)Fields[aDATE_ISP]; } }
		/// <summary>
		/// Номер исполнительного листа
		/// </summary>
		public StringField SN_ISP_LIST { get { return (StringField)Fields[aSN_ISP_LIST]; } }
		/// <summary>
		/// Дата исполнительного листа
		/// </summary>
		public DateTimeField DATE_ISP_LIST { get { return (DateTimeField)Fields[aDATE_ISP_LIST]; } }
		/// <summary>
		/// Дата возврата исполнительного листа (акта о невозможности исполнения)
		/// </summary>
		public DateTimeField DATE_ACT_RET { get { return (DateTimeField)Fields[aDATE_ACT_RET]; } }
		/// <summary>
		/// Дата получения постановления об окончании производства
		/// </summary>
		public DateTimeField DATE_POST_RET { get { return (DateTimeField)Fields[aDATE_POST_RET]; } }
		/// <summary>
		/// ФИО судебного пристава-исполнителя, вернувшего ислист
		/// </summary>
		public StringField FIO_SERG_RET { get { return (StringField)Fields[aFIO_SERG_RET]; } }
		/// <summary>
		/// Основание окончания производства
		/// </summary>
		public StringField END_ISP { get { return (StringField)Fields[aEND_ISP]; } }
		#endregion Fields properies

		#region Links properies
		/// <summary>
		/// Ответчик
		/// </summary>
		public RA_DEFENDANT RaDefendant
		{
			get { return (RA_DEFENDANT)Fields[pRaDefendant].Value; }
			set { Fields[pRaDefendant].Value = value; }
		}
		/// <summary>
		/// Фамилия судебного пристава-исполнителя
		/// </summary>
		public RAD_SERG_OFF COD_SERG
		{
			get { return (RAD_SERG_OFF)Fields[pCOD_SERG].Value; }
			set { Fields[pCOD_SERG].Value = value; }
		}
		/// <summary>
		/// Судебный пристав-исполнитель
		/// </summary>
		public RAD_SUD COD_SUD_OUT
		{
			get { return (RAD_SUD)Fields[pCOD_SUD_OUT].Value; }
			set { Fields[pCOD_SUD_OUT].Value = value; }
		}
		#endregion Links properies

		#region static GetInstance()
		/// <summary>
		/// Этот метод получает новый экземпляр объекта RA_EXECUTION
		/// </summary>
		/// <param name="isNew">Статус создания объекта: true - новый объект; false - существующий объект</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>
		public static new RA_EXECUTION GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_EXECUTION)BaseObject.GetInstance(_Entity, isNew);
			return (RA_EXECUTION)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Этот метод получает новый экземпляр объекта RA_EXECUTION
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта</param>
		/// <param name="apartment">Подразделение (если не указано, то соответствует значению текущего подразделения)</param>		
		public static RA_EXECUTION GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RA_EXECUTION)BaseObject.GetInstance(_Entity, primaryKey);
			return (RA_EXECUTION)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion static GetInstance()
		public static readonly StepString siaRaExecutionID = new StepString("RaExecutionID");
		public static readonly StepString siaNUM_ISP = new StepString("NUM_ISP");
		public static readonly StepString siaDATE_ISP = new StepString("DATE_ISP");
		public static readonly StepString siaSN_ISP_LIST = new StepString("SN_ISP_LIST");
		public static readonly StepString siaDATE_ISP_LIST = new StepString("DATE_ISP_LIST");
		public static readonly StepString siaDATE_ACT_RET = new StepString("DATE_ACT_RET");
		public static readonly StepString siaDATE_POST_RET = new StepString("DATE_POST_RET");
		public static readonly StepString siaFIO_SERG_RET = new StepString("FIO_SERG_RET");
		public static readonly StepString siaEND_ISP = new StepString("END_ISP");
		public static readonly StepString sipRaDefendant = new StepString("RaDefendant");
		public static readonly StepString sipCOD_SERG = new StepString("COD_SERG");
		public static readonly StepString sipCOD_SUD_OUT = new StepString("COD_SUD_OUT");

	}
}
