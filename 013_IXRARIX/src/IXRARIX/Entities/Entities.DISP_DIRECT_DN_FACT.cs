namespace IXRARIX.Entities
{
	using System;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Description;
	using GEst.Expression;
	using RaldaVia;
	
	/// <summary>
	/// ItemObject DISP_DIRECT_DN_FACT  :  Запись о факте диспансерного наблюдения
	/// </summary>
	[System.Serializable()]
	public class DISP_DIRECT_DN_FACT : IESDataObject
	{
		#region Элементы объекта DISP_DIRECT_DN_FACT
		/// <summary>
		/// Name constants must match the object description's field names, because the properties
		/// use them as lookup keys.
		/// </summary>
		public const string aDispDirectDnFactID = "DispDirectDnFactID"; //Идентификатор
		public const string aDATE_IN = "DATE_IN"; //Дата взятия на учет
		public const string aSNILS_VR = "SNILS_VR"; //СНИЛС врача, взявшего на учет
		public const string aDATE_POC = "DATE_POC"; //Дата последнего посещения
		public const string aDATE_OUT = "DATE_OUT"; //Дата снятия с наблюдения
		public const string chRESULT_OUT = "RESULT_OUT"; //Причина снятия с диспансерного учета
		public const string pDS_DISP = "DS_DISP"; //Заболевание, по поводу которого осуществляется диспансерное наблюдение
		/// <summary>
		/// Reference back to the owning DISP_DIRECT, whose DispDirectDnFacts collection lists these
		/// records.
		/// </summary>
		public const string pDispDirect = "DispDirect"; //Запись о факте диспансерного наблюдения
		public const string ObjectDescription = "Запись о факте диспансерного наблюдения"; //Описание объекта
		/// <summary>
		/// The type string used by the factories; it must equal the name passed by the
		/// parameterless constructor.
		/// </summary>
		public const string _Entity = "IXRARIX.DISP_DIRECT_DN_FACT"; //Тип объекта
		#endregion Элементы объекта DISP_DIRECT_DN_FACT

		#region Constructors

		/// <summary>
		/// Инициализация нового экземпляра класса DISP_DIRECT_DN_FACT
		/// </summary>
		public DISP_DIRECT_DN_FACT()
			: base("IXRARIX.DISP_DIRECT_DN_FACT")
		{
		}

		/// <summary>
		/// Инициализация нового экземпляра класса DISP_DIRECT_DN_FACT
		/// </summary>
		protected DISP_DIRECT_DN_FACT(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Конструктор объекта. Должен использоваться для создания объекта
		/// при извлечении его из хранилища
		/// </summary>
		/// <param name=" od ">Описатель объекта</param>
		/// <param name="apartment">Подразделение, из файлового кэша<br />
		/// которого создается данный объект</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected DISP_DIRECT_DN_FACT(IObjectDescription od, Apartment apartment, object pkValue)
			: 
				base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor required by the Serializable attribute.
		/// </summary>
		protected DISP_DIRECT_DN_FACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) 
		{
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 DISP_DIRECT_DN_FACT
		/// </summary>
		/// <param name="od">Описатель объекта</param>
		/// <param name="apartment">Подразделение</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{ 
			// This lets the kernel materialize this type when loading by key, as the factory casts
			// expect.
			return new DISP_DIRECT_DN_FACT(od, apartment, pkValue);
		}
		/// <summary>
		/// Создание нового экземпляра объекта класса 
		///                 DISP_DIRECT_DN_FACT
		/// </summary>
		protected override BaseObject KernelGetObject()
		{ 
			// Keeps DataName so subclasses keep their own entity name.
			return new DISP_DIRECT_DN_FACT(DataName);
		}
		#endregion Constructors

		#region Simple fields
		/// <summary>
		/// Поле DispDirectDnFactID (Идентификатор).
		/// </summary>
		public GuidField DispDirectDnFactID 
		{
			get {return (GuidField)Fields[aDispDirectDnFactID];}
		}
		/// <summary>
		/// Поле DATE_IN (Дата взятия на учет).
		/// </summary>
		public DateTimeField DATE_IN 
		{
			get {return (DateTimeField)Fields[aDATE_IN];}
		}
		/// <summary>
		/// Поле SNILS_VR (СНИЛС врача, взявшего на учет).
		/// </summary>
		public StringField SNILS_VR 
		{
			get {return (StringField)Fields[aSNILS_VR];}
		}
		/// <summary>
		/// Поле DATE_POC (Дата последнего посещения).
		/// </summary>
		public DateTimeField DATE_POC 
		{
			get {return (DateTimeField)Fields[aDATE_POC];}
		}
		/// <summary>
		/// Поле DATE_OUT (Дата снятия с наблюдения).
		/// </summary>
		public DateTimeField DATE_OUT 
		{
			// Date fields are independent; this class does not check that DATE_OUT is later than
			// DATE_IN or DATE_POC.
			get {return (DateTimeField)Fields[aDATE_OUT];}
		}
		/// <summary>
		/// Поле RESULT_OUT (Причина снятия с диспансерного учета).
		/// </summary>
		public ChoiceField RESULT_OUT 
		{
			// Values stored here are expected to be codes from _RESULT_OUT. Nothing here ties a
			// code to DATE_OUT being set.
			get {return (ChoiceField)Fields[chRESULT_OUT];}
		}
		#endregion Simple fields

		#region Complex fields
		/// <summary>
		/// Поле DS_DISP (Заболевание, по поводу которого осуществляется диспансерное наблюдение).
		/// </summary>
		public MKB DS_DISP 
		{
			// The cast requires an MKB entity; an unset link returns null.
			get {return (MKB)Fields[pDS_DISP].Value;}
			set {Fields[pDS_DISP].Value = value;}
		}
		/// <summary>
		/// Поле DispDirect (Запись о факте диспансерного наблюдения).
		/// </summary>
		public DISP_DIRECT DispDirect 
		{
			// Setting this links the fact to its parent; a null value leaves the fact without an
			// owner.
			get {return (DISP_DIRECT)Fields[pDispDirect].Value;}
			set {Fields[pDispDirect].Value = value;}
		}
		#endregion Complex fields

		#region Collections
		#endregion Collections

		#region Methods
		/// <summary>
		/// Создание нового экземпляра объекта DISP_DIRECT_DN_FACT
		/// </summary>
		/// <param name="isNew">Признак создания временного объекта.<br />
		/// Если данный параметр равен false, то объект будет создан во временном хранилище</param>
		/// <param name="apartment">Подразделение, в кэше которого создается объект</param>
		/// <returns>Новый экземпляр объекта DISP_DIRECT_DN_FACT</returns>
		static public DISP_DIRECT_DN_FACT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the shared factory; a no-argument call binds to this overload.
			if (apartment == null)
				return (DISP_DIRECT_DN_FACT)GetInstance(_Entity, isNew);
			else
				return (DISP_DIRECT_DN_FACT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Извлечение из файлового кэша ранее созданного экземпляра объекта DISP_DIRECT_DN_FACT
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Подразделение, в кэше которого создается (отыскивается) объект</param>
		/// <returns>Экземпляр объекта DISP_DIRECT_DN_FACT</returns>
		static public DISP_DIRECT_DN_FACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A bool argument binds to the isNew overload. The cast throws if the stored object is
			// of another type.
			if (apartment == null)
				return (DISP_DIRECT_DN_FACT)GetInstance(_Entity, primaryKey);
			else
				return (DISP_DIRECT_DN_FACT)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion Methods

		#region Implementation of static data access interface
		/// <summary>
		/// Must stay in step with the name constants above.
		/// </summary>
		public static readonly StepString siaDispDirectDnFactID = new StepString("DispDirectDnFactID");	// Идентификатор
		public static readonly StepString siaDATE_IN = new StepString("DATE_IN");	// Дата взятия на учет
		public static readonly StepString siaSNILS_VR = new StepString("SNILS_VR");	// СНИЛС врача, взявшего на учет
		public static readonly StepString siaDATE_POC = new StepString("DATE_POC");	// Дата последнего посещения
		public static readonly StepString siaDATE_OUT = new StepString("DATE_OUT");	// Дата снятия с наблюдения
		public static readonly StepString sichRESULT_OUT = new StepString("RESULT_OUT");	// Причина снятия с диспансерного учета
		public static readonly StepString sipDS_DISP = new StepString("DS_DISP");	// Заболевание, по поводу которого осуществляется диспансерное наблюдение
		public static readonly StepString sipDispDirect = new StepString("DispDirect");	// Запись о факте диспансерного наблюдения
		/// <summary>
		/// Codes are matched as ints against RESULT_OUT; renumbering them would misread stored
		/// records.
		/// </summary>
		public static class _RESULT_OUT
		{
			public const int _1 = 1;	//Смерть
			public const int _2 = 2;	//Выздоровление
			public const int _3 = 3;	//Выезд на постоянное место жительство за пределы субъект РФ
			public const int _4 = 4;	//Перенос диспансерного наблюдения в другую медицинскую организацию в пределах субъекта РФ
			public const int _5 = 5;	//Снятие с учета по истечении диспансерного наблюдения
			public const int _6 = 6;	//Перевод внутри медицинской организации для использования иной модели динамического наблюдения в ангиологии
		}
		#endregion Implementation of static data access interface

	}
}
