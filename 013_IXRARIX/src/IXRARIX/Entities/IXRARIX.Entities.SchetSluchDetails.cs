namespace IXRARIX.Entities{
	using System;
	using GEst;
	using GEst.Common;
	using GEst.Common.Collections;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;
	using System.Runtime.Serialization;



	// Назначения
	[Serializable]
	public class SCHET_SLUCH_NAZ : IESDataObject
	{

	
		#region Static Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public const string aSchetSluchNazID = "SchetSluchNazID";
	
		/// <summary>
		/// Номер.
		/// </summary>
		public const string aNAZ_N = "NAZ_N";

		/// <summary>
		/// Код услуги. Классификатор медицинских услуг (V001), https://portal.alrito.gov.ru/approvalInfo?approval_id=e8ce3333-bbca-438f-8dba-40f672c8cf69, Услуги при исследованиях
		/// </summary>
		public const string aNAZ_USL = "NAZ_USL";

		/// <summary>
		/// Дата назначения.
		/// </summary>
		public const string aNAPR_DATE = "NAPR_DATE";

		/// <summary>
		/// Идентификатор врача (Идентификатор вида integer 
		/// в правиле приёма присутствует XSD-тип integer, требуется изменение на NO_LAT265), Идентификатор врача
		/// Система является предметно-независимой, строковое поле длинной 36 символов для хранения идентификатора (integer или GUID) любого типа регистратуры.
		/// </summary>
		public const string aNAZ_IDDOKT = "NAZ_IDDOKT";

		/// <summary>
		/// Номер оформленной медицинской карты.
		/// </summary>
		public const string aNAPR_NUM = "NAPR_NUM";

		/// <summary>
		/// Код вида назначенного обследования или консультации. Назначения (R020)
		/// </summary>
		public const string pNAZR = "NAZR";

		/// <summary>
		/// Код специальности врача, к которому направляется пациент. Классификатор специальностей медицинских работников в сфере ОМС (V021)
		/// </summary>
		public const string pNAZ_SP = "NAZ_SP";

		/// <summary>
		/// Код профиля койки. Классификатор профилей медицинской помощи (V002)
		/// </summary>
		public const string pNAZ_PMP = "NAZ_PMP";

		/// <summary>
		/// Код метода исследования. Классификатор методов диагностических и/или лечебных процедур (медицинские услуги) в сфере ОМС (V029)
		/// </summary>
		public const string pNAZ_V = "NAZ_V";
	
		/// <summary>
		/// Код профиля койки, на которую направляется пациент, для обследования. Классификатор профилей коек (V020)
		/// </summary>
		public const string pNAZ_PK = "NAZ_PK";

		/// <summary>
		/// SCHET_SLUCH (One)
		/// </summary>
		public const string pSchetSluch = "SchetSluch"; 

		/// <summary>
		/// Код МО, куда направлен больной.
		/// </summary>
		public const string pNAPR_MO = "NAPR_MO"; 

		/// <summary>
		/// Имя объекта "Назначения".
		/// </summary>
		public const string ObjectDescription = "Назначения"; 
		

		/// <summary>
		/// Идентификатор элемента данных.
		/// </summary>
		public const string _Entity = "IES.SCHET_SLUCH_NAZ";
		#endregion
	
		#region Constructors

			public SCHET_SLUCH_NAZ(): base(_Entity)
		{
	
		}

		protected SCHET_SLUCH_NAZ(string DataName) : base(DataName)
		{
	
		}
	
		protected SCHET_SLUCH_NAZ(IObjectDescription od, Apartment apartment,object pkValue) : base(od, apartment, pkValue)
		{
	
		}

		#region ISerializable Members
		protected SCHET_SLUCH_NAZ(SerializationInfo info, StreamingContext context) : base( info, context)
		{
	
		}
		
		
		#endregion

		#endregion

		#region Abstract BaseObject Members

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,object pkValue)
		{
	
			return new SCHET_SLUCH_NAZ(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
	
			return new SCHET_SLUCH_NAZ(DataName);
		}
	
		#endregion
	
		#region Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public GuidField SchetSluchNazID
		{
			get
			{
	
				return (GuidField)Fields[aSchetSluchNazID]; 
			}
		}
		
		
		/// <summary>
		/// Номер.
		/// </summary>
		public IntField NAZ_N
		{
			get
			{
	
				return (IntField)Fields[aNAZ_N]; 
			}
		}
		
		
		/// <summary>
		/// Код услуги. Классификатор медицинских услуг (V001), https://portal.alrito.gov.ru/approvalInfo?approval_id=e8ce3333-bbca-438f-8dba-40f672c8cf69, Услуги при исследованиях
		/// </summary>
		public StringField NAZ_USL
		{
			get
			{
	
				return (StringField)Fields[aNAZ_USL]; 
			}
		}
		
		
		/// <summary>
		/// Дата назначения.
		/// </summary>
		public DateTimeField NAPR_DATE
		{
			get
			{
	
				return (DateTimeField)Fields[aNAPR_DATE]; 
			}
		}
		
		
		/// <summary>
		/// Идентификатор врача (Идентификатор вида integer 
		/// в правиле приёма присутствует XSD-тип integer, требуется изменение на NO_LAT265), Идентификатор врача
		/// Система является предметно-независимой, строковое поле длинной 36 символов для хранения идентификатора (integer или GUID) любого типа регистратуры.
		/// </summary>
		public StringField NAZ_IDDOKT
		{
			get
			{
	
				return (StringField)Fields[aNAZ_IDDOKT]; 
			}
		}
		
		
		/// <summary>
		/// Номер оформленной медицинской карты.
		/// </summary>
		public StringField NAPR_NUM
		{
			get
			{
	
				return (StringField)Fields[aNAPR_NUM]; 
			}
		}
		

		/// <summary>
		/// Код вида назначенного обследования или консультации. Назначения (R020)
		/// </summary> 
		public DESTINATION_TYPE NAZR
		{
			get
			{
	
				return (DESTINATION_TYPE)Fields[pNAZR].Value;
			}
			set
			{
	
				Fields[pNAZR].Value = value;
			}
		}
	
	
			/// <summary>
		/// Код специальности врача, к которому направляется пациент. Классификатор специальностей медицинских работников в сфере ОМС (V021)
		/// </summary> 
		public V021_MED_SPEC NAZ_SP
		{
			get
			{
	
				return (V021_MED_SPEC)Fields[pNAZ_SP].Value;
			}
			set
			{
	
				Fields[pNAZ_SP].Value = value;
			}
		}
	
	
			/// <summary>
		/// Код профиля койки. Классификатор профилей медицинской помощи (V002)
		/// </summary> 
		public V002_PROFILE NAZ_PMP
		{
			get
			{
	
				return (V002_PROFILE)Fields[pNAZ_PMP].Value;
			}
			set
			{
	
				Fields[pNAZ_PMP].Value = value;
			}
		}
	
	
			/// <summary>
		/// Код метода исследования. Классификатор методов диагностических и/или лечебных процедур (медицинские услуги) в сфере ОМС (V029)
		/// </summary> 
		public V029_MET_ISSL NAZ_V
		{
			get
			{
	
				return (V029_MET_ISSL)Fields[pNAZ_V].Value;
			}
			set
			{
	
				Fields[pNAZ_V].Value = value;
			}
		}
	
	
			/// <summary>
		/// Код профиля койки, на которую направляется пациент, для обследования. Классификатор профилей коек (V020)
		/// </summary> 
		public V020_BED_PROFILE NAZ_PK
		{
			get
			{
	
				return (V020_BED_PROFILE)Fields[pNAZ_PK].Value;
			}
			set
			{
	
				Fields[pNAZ_PK].Value = value;
			}
		}
	
	
			/// <summary>
		/// SCHET_SLUCH (One)
		/// </summary> 
		public SCHET_SLUCH SchetSluch
		{
			get
			{
	
				return (SCHET_SLUCH)Fields[pSchetSluch].Value;
			}
			set
			{
	
				Fields[pSchetSluch].Value = value;
			}
		}
	
	
			/// <summary>
		/// Код МО, куда направлен больной.
		/// </summary> 
		public F003_MO NAPR_MO
		{
			get
			{
	
				return (F003_MO)Fields[pNAPR_MO].Value;
			}
			set
			{
	
				Fields[pNAPR_MO].Value = value;
			}
		}
	
	
		#endregion

		
		#region public object methods

		
		public static SCHET_SLUCH_NAZ GetInstance(bool isNew = true, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_NAZ)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
			
				return (SCHET_SLUCH_NAZ)apartment.GetInstance(_Entity, isNew);
				
			}
			
		}

		public static SCHET_SLUCH_NAZ GetInstance(object primaryKey, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_NAZ)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
			
				return (SCHET_SLUCH_NAZ)apartment.GetInstance(_Entity, primaryKey);
				
			}
			
		}

		
		#endregion
		
		
		#region Structures

		public static readonly StepString siaSchetSluchNazID = new StepString("SchetSluchNazID");
		public static readonly StepString siaNAZ_N = new StepString("NAZ_N");
		public static readonly StepString siaNAZ_USL = new StepString("NAZ_USL");
		public static readonly StepString siaNAPR_DATE = new StepString("NAPR_DATE");
		public static readonly StepString siaNAZ_IDDOKT = new StepString("NAZ_IDDOKT");
		public static readonly StepString siaNAPR_NUM = new StepString("NAPR_NUM");
		public static readonly StepString sipNAZR = new StepString("NAZR");
		public static readonly StepString sipNAZ_SP = new StepString("NAZ_SP");
		public static readonly StepString sipNAZ_PMP = new StepString("NAZ_PMP");
		public static readonly StepString sipNAZ_V = new StepString("NAZ_V");
		public static readonly StepString sipNAZ_PK = new StepString("NAZ_PK");
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
		public static readonly StepString sipNAPR_MO = new StepString("NAPR_MO");
		
		#endregion
	}
	
	// Сведения о случае лечения онкологического заболевания
	[Serializable]
	public class SCHET_SLUCH_ONK : IESDataObject
	{

	
		#region Static Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public const string aSchetSluchOnkID = "SchetSluchOnkID";
	
		/// <summary>
		/// Количество единиц метастазов.
		/// </summary>
		public const string aMTSTZ = "MTSTZ";

		/// <summary>
		/// Площадь поверхности тела человека (расчётная).
		/// </summary>
		public const string aSOD = "SOD";

		/// <summary>
		/// Количество сеансов проведения лекарственной терапии.
		/// </summary>
		public const string aK_FR = "K_FR";

		/// <summary>
		/// Масса тела.
		/// </summary>
		public const string aWEI = "WEI";

		/// <summary>
		/// Рост пациента.
		/// </summary>
		public const string aHEI = "HEI";

		/// <summary>
		/// Индекс массы тела.
		/// </summary>
		public const string aBSA = "BSA";

		/// <summary>
		/// Первичный повод обращения.
		/// </summary>
		public const string pDS1_T = "DS1_T";

		/// <summary>
		/// Стадия заболевания.
		/// </summary>
		public const string pSTAD = "STAD";

		/// <summary>
		/// Т (стадия опухоли).
		/// </summary>
		public const string pONK_T = "ONK_T";

		/// <summary>
		/// N (стадия вовлечения региональных лимфоузлов).
		/// </summary>
		public const string pONK_N = "ONK_N";

		/// <summary>
		/// M(наличие отдаленных метастазов).
		/// </summary>
		public const string pONK_M = "ONK_M";

		/// <summary>
		/// SCHET_SLUCH (One)
		/// </summary>
		public const string pSchetSluch = "SchetSluch"; 
		public const string cSchetSluchOnkDiags = "SchetSluchOnkDiags";
		public const string cSchetSluchOnkProts = "SchetSluchOnkProts";
		public const string cSchetUslOnks = "SchetUslOnks";

		/// <summary>
		/// Имя объекта "Сведения о случае лечения онкологического заболевания".
		/// </summary>
		public const string ObjectDescription = "Сведения о случае лечения онкологического заболевания"; 
		

		/// <summary>
		/// Идентификатор элемента данных.
		/// </summary>
		public const string _Entity = "IES.SCHET_SLUCH_ONK";
		#endregion
	
		#region Constructors

			public SCHET_SLUCH_ONK(): base(_Entity)
		{
	
		}

		protected SCHET_SLUCH_ONK(string DataName) : base(DataName)
		{
	
		}
	
		protected SCHET_SLUCH_ONK(IObjectDescription od, Apartment apartment,object pkValue) : base(od, apartment, pkValue)
		{
	
		}

		#region ISerializable Members
		protected SCHET_SLUCH_ONK(SerializationInfo info, StreamingContext context) : base( info, context)
		{
	
		}
		
		
		#endregion

		#endregion

		#region Abstract BaseObject Members

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,object pkValue)
		{
	
			return new SCHET_SLUCH_ONK(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
	
			return new SCHET_SLUCH_ONK(DataName);
		}
	
		#endregion
	
		#region Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public GuidField SchetSluchOnkID
		{
			get
			{
	
				return (GuidField)Fields[aSchetSluchOnkID]; 
			}
		}
		
		
		/// <summary>
		/// Количество единиц метастазов.
		/// </summary>
		public IntField MTSTZ
		{
			get
			{
	
				return (IntField)Fields[aMTSTZ]; 
			}
		}
		
		
		/// <summary>
		/// Площадь поверхности тела человека (расчётная).
		/// </summary>
		public DecimalField SOD
		{
			get
			{
	
				return (DecimalField)Fields[aSOD]; 
			}
		}
		
		
		/// <summary>
		/// Количество сеансов проведения лекарственной терапии.
		/// </summary>
		public IntField K_FR
		{
			get
			{
	
				return (IntField)Fields[aK_FR]; 
			}
		}
		
		
		/// <summary>
		/// Масса тела.
		/// </summary>
		public DecimalField WEI
		{
			get
			{
	
				return (DecimalField)Fields[aWEI]; 
			}
		}
		
		
		/// <summary>
		/// Рост пациента.
		/// </summary>
		public IntField HEI
		{
			get
			{
	
				return (IntField)Fields[aHEI]; 
			}
		}
		
		
		/// <summary>
		/// Индекс массы тела.
		/// </summary>
		public DecimalField BSA
		{
			get
			{
	
				return (DecimalField)Fields[aBSA]; 
			}
		}
		

		/// <summary>
		/// Первичный повод обращения.
		/// </summary> 
		public N018_ONK_REAS DS1_T
		{
			get
			{
	
				return (N018_ONK_REAS)Fields[pDS1_T].Value;
			}
			set
			{
	
				Fields[pDS1_T].Value = value;
			}
		}
	
	
			/// <summary>
		/// Стадия заболевания.
		/// </summary> 
		public N002_STADIUM STAD
		{
			get
			{
	
				return (N002_STADIUM)Fields[pSTAD].Value;
			}
			set
			{
	
				Fields[pSTAD].Value = value;
			}
		}
	
	
			/// <summary>
		/// Т (стадия опухоли).
		/// </summary> 
		public N003_TUMOR ONK_T
		{
			get
			{
	
				return (N003_TUMOR)Fields[pONK_T].Value;
			}
			set
			{
	
				Fields[pONK_T].Value = value;
			}
		}
	
	
			/// <summary>
		/// N (стадия вовлечения региональных лимфоузлов).
		/// </summary> 
		public N004_NODUS ONK_N
		{
			get
			{
	
				return (N004_NODUS)Fields[pONK_N].Value;
			}
			set
			{
	
				Fields[pONK_N].Value = value;
			}
		}
	
	
			/// <summary>
		/// M(наличие отдаленных метастазов).
		/// </summary> 
		public N005_METASTASIS ONK_M
		{
			get
			{
	
				return (N005_METASTASIS)Fields[pONK_M].Value;
			}
			set
			{
	
				Fields[pONK_M].Value = value;
			}
		}
	
	
			/// <summary>
		/// SCHET_SLUCH (One)
		/// </summary> 
		public SCHET_SLUCH SchetSluch
		{
			get
			{
	
				return (SCHET_SLUCH)Fields[pSchetSluch].Value;
			}
			set
			{
	
				Fields[pSchetSluch].Value = value;
			}
		}
	
	
		public ChildList SchetSluchOnkDiags
		{
			get
			{
				
				return (ChildList)Fields[cSchetSluchOnkDiags];
			}
		}
		
		public ChildList SchetSluchOnkProts
		{
			get
			{
				
				return (ChildList)Fields[cSchetSluchOnkProts];
			}
		}
		
		public ChildList SchetUslOnks
		{
			get
			{
				
				return (ChildList)Fields[cSchetUslOnks];
			}
		}
		
		#endregion

		
		#region public object methods

		
		public static SCHET_SLUCH_ONK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_ONK)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
			
				return (SCHET_SLUCH_ONK)apartment.GetInstance(_Entity, isNew);
				
			}
			
		}

		public static SCHET_SLUCH_ONK GetInstance(object primaryKey, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_ONK)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
			
				return (SCHET_SLUCH_ONK)apartment.GetInstance(_Entity, primaryKey);
				
			}
			
		}


		/// <summary>
		/// Defines the commands of the object; instances can not be added or deleted manually.
		/// </summary>
		/// <param name="collection">Collection of commands to update.</param>
		/// <param name="bo">the base object requesting the commands.</param>
		/// <param name="context">request context</param>
		/// <param name="requestType">contextual request type</param>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{

			//SCHET_SLUCH_ONK - can not add or delete

			base.DefineCommands(collection, bo, context, requestType);
			
			collection.RemoveByName(BaseObject.DeleteObjectCommandName);
			collection.RemoveByName(BaseObject.NewObjectCommandName);
			

		}

		
		#endregion
		
		
		#region Structures

		public static readonly StepString siaSchetSluchOnkID = new StepString("SchetSluchOnkID");
		public static readonly StepString siaMTSTZ = new StepString("MTSTZ");
		public static readonly StepString siaSOD = new StepString("SOD");
		public static readonly StepString siaK_FR = new StepString("K_FR");
		public static readonly StepString siaWEI = new StepString("WEI");
		public static readonly StepString siaHEI = new StepString("HEI");
		public static readonly StepString siaBSA = new StepString("BSA");
		public static readonly StepString sipDS1_T = new StepString("DS1_T");
		public static readonly StepString sipSTAD = new StepString("STAD");
		public static readonly StepString sipONK_T = new StepString("ONK_T");
		public static readonly StepString sipONK_N = new StepString("ONK_N");
		public static readonly StepString sipONK_M = new StepString("ONK_M");
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
		public static readonly StepString sicSchetSluchOnkDiags = new StepString("SchetSluchOnkDiags");
		public static readonly StepString sicSchetSluchOnkProts = new StepString("SchetSluchOnkProts");
		public static readonly StepString sicSchetUslOnks = new StepString("SchetUslOnks");
		
		#endregion
	}
	
	// Диагностический блок
	[Serializable]
	public class SCHET_SLUCH_ONK_DIAG : IESDataObject
	{

	
		#region Static Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public const string aSchetSluchOnkDiagID = "SchetSluchOnkDiagID";
	
		/// <summary>
		/// Код диагноза по МКБ 10.
		/// </summary>
		public const string aDIAG_CODE = "DIAG_CODE";

		/// <summary>
		/// Результат диагностического исследования подтвердил онкологическое заболевание?(diagRslt)
		/// </summary>
		public const string aDIAG_RSLT = "DIAG_RSLT";

		/// <summary>
		/// Дата проведения диагностического исследования.
		/// </summary>
		public const string aDIAG_DATE = "DIAG_DATE";

		/// <summary>
		/// Были ли противопоказания для проведения диагностического исследования?(recRslt)
		/// </summary>
		public const string aREC_RSLT = "REC_RSLT";

		/// <summary>
		/// Код вида диагностического блока.
		/// </summary>
		public const string chDIAG_TIP = "DIAG_TIP";

		/// <summary>
		/// Случай госпитализации
		/// </summary>
		public const string pSchetSluchOnk = "SchetSluchOnk"; 

		/// <summary>
		/// Имя объекта "Диагностический блок".
		/// </summary>
		public const string ObjectDescription = "Диагностический блок"; 
		

		/// <summary>
		/// Идентификатор элемента данных.
		/// </summary>
		public const string _Entity = "IES.SCHET_SLUCH_ONK_DIAG";
		#endregion
	
		#region Constructors

			public SCHET_SLUCH_ONK_DIAG(): base(_Entity)
		{
	
		}

		protected SCHET_SLUCH_ONK_DIAG(string DataName) : base(DataName)
		{
	
		}
	
		protected SCHET_SLUCH_ONK_DIAG(IObjectDescription od, Apartment apartment,object pkValue) : base(od, apartment, pkValue)
		{
	
		}

		#region ISerializable Members
		protected SCHET_SLUCH_ONK_DIAG(SerializationInfo info, StreamingContext context) : base( info, context)
		{
	
		}
		
		
		#endregion

		#endregion

		#region Abstract BaseObject Members

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,object pkValue)
		{
	
			return new SCHET_SLUCH_ONK_DIAG(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
	
			return new SCHET_SLUCH_ONK_DIAG(DataName);
		}
	
		#endregion
	
		#region Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public GuidField SchetSluchOnkDiagID
		{
			get
			{
	
				return (GuidField)Fields[aSchetSluchOnkDiagID]; 
			}
		}
		
		
		/// <summary>
		/// Код диагноза по МКБ 10.
		/// </summary>
		public StringField DIAG_CODE
		{
			get
			{
	
				return (StringField)Fields[aDIAG_CODE]; 
			}
		}
		
		
		/// <summary>
		/// Результат диагностического исследования подтвердил онкологическое заболевание?(diagRslt)
		/// </summary>
		public IntField DIAG_RSLT
		{
			get
			{
	
				return (IntField)Fields[aDIAG_RSLT]; 
			}
		}
		
		
		/// <summary>
		/// Дата проведения диагностического исследования.
		/// </summary>
		public DateTimeField DIAG_DATE
		{
			get
			{
	
				return (DateTimeField)Fields[aDIAG_DATE]; 
			}
		}
		
		
		/// <summary>
		/// Были ли противопоказания для проведения диагностического исследования?(recRslt)
		/// </summary>
		public IntField REC_RSLT
		{
			get
			{
	
				return (IntField)Fields[aREC_RSLT]; 
			}
		}
		
		
		/// <summary>
		/// Код вида диагностического блока.
		/// </summary>
		public ChoiceField DIAG_TIP
		{
			get
			{
	
				return (ChoiceField)Fields[chDIAG_TIP]; 
			}
		}
		public static class _DIAG_TIP
		{
			public const int _1 = 1; // Диагностический блок для определения стадии заболевания
			public const int _2 = 2; // Диагностический блок для контроля эффективности проводимого лечения
		}

		/// <summary>
		/// Случай госпитализации
		/// </summary> 
		public SCHET_SLUCH_ONK SchetSluchOnk
		{
			get
			{
	
				return (SCHET_SLUCH_ONK)Fields[pSchetSluchOnk].Value;
			}
			set
			{
	
				Fields[pSchetSluchOnk].Value = value;
			}
		}
	
	
		#endregion

		
		#region public object methods

		
		public static SCHET_SLUCH_ONK_DIAG GetInstance(bool isNew = true, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_ONK_DIAG)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
			
				return (SCHET_SLUCH_ONK_DIAG)apartment.GetInstance(_Entity, isNew);
				
			}
			
		}

		public static SCHET_SLUCH_ONK_DIAG GetInstance(object primaryKey, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_ONK_DIAG)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
			
				return (SCHET_SLUCH_ONK_DIAG)apartment.GetInstance(_Entity, primaryKey);
				
			}
			
		}


		/// <summary>
		/// Defines the commands of the object; instances can not be added or deleted manually.
		/// </summary>
		/// <param name="collection">Collection of commands to update.</param>
		/// <param name="bo">the base object requesting the commands.</param>
		/// <param name="context">request context</param>
		/// <param name="requestType">contextual request type</param>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{

			//SCHET_SLUCH_ONK_DIAG - can not add or delete

			base.DefineCommands(collection, bo, context, requestType);
			
			collection.RemoveByName(BaseObject.DeleteObjectCommandName);
			collection.RemoveByName(BaseObject.NewObjectCommandName);
			

		}

		
		#endregion
		
		
		#region Structures

		public static readonly StepString siaSchetSluchOnkDiagID = new StepString("SchetSluchOnkDiagID");
		public static readonly StepString siaDIAG_CODE = new StepString("DIAG_CODE");
		public static readonly StepString siaDIAG_RSLT = new StepString("DIAG_RSLT");
		public static readonly StepString siaDIAG_DATE = new StepString("DIAG_DATE");
		public static readonly StepString siaREC_RSLT = new StepString("REC_RSLT");
		public static readonly StepString sichDIAG_TIP = new StepString("DIAG_TIP");
		public static readonly StepString sipSchetSluchOnk = new StepString("SchetSluchOnk");
		
		#endregion
	}
	
	// Сведения об имеющихся противопоказаниях и отказах
	[Serializable]
	public class SCHET_SLUCH_ONK_PROT : IESDataObject
	{

	
		#region Static Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public const string aSchetSluchOnkProtID = "SchetSluchOnkProtID";
	
		/// <summary>
		/// Дата регистрации отказа или противопоказания.
		/// </summary>
		public const string aD_PROT = "D_PROT";

		/// <summary>
		/// Случай госпитализации
		/// </summary>
		public const string pSchetSluchOnk = "SchetSluchOnk";

		/// <summary>
		/// Код противопоказания или отказа пациентом.
		/// </summary>
		public const string pPROT = "PROT"; 

		/// <summary>
		/// Имя объекта "Сведения об имеющихся противопоказаниях и отказах".
		/// </summary>
		public const string ObjectDescription = "Сведения об имеющихся противопоказаниях и отказах"; 
		

		/// <summary>
		/// Идентификатор элемента данных.
		/// </summary>
		public const string _Entity = "IES.SCHET_SLUCH_ONK_PROT";
		#endregion
	
		#region Constructors

			public SCHET_SLUCH_ONK_PROT(): base(_Entity)
		{
	
		}

		protected SCHET_SLUCH_ONK_PROT(string DataName) : base(DataName)
		{
	
		}
	
		protected SCHET_SLUCH_ONK_PROT(IObjectDescription od, Apartment apartment,object pkValue) : base(od, apartment, pkValue)
		{
	
		}

		#region ISerializable Members
		protected SCHET_SLUCH_ONK_PROT(SerializationInfo info, StreamingContext context) : base( info, context)
		{
	
		}
		
		
		#endregion

		#endregion

		#region Abstract BaseObject Members

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,object pkValue)
		{
	
			return new SCHET_SLUCH_ONK_PROT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
	
			return new SCHET_SLUCH_ONK_PROT(DataName);
		}
	
		#endregion
	
		#region Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public GuidField SchetSluchOnkProtID
		{
			get
			{
	
				return (GuidField)Fields[aSchetSluchOnkProtID]; 
			}
		}
		
		
		/// <summary>
		/// Дата регистрации отказа или противопоказания.
		/// </summary>
		public DateTimeField D_PROT
		{
			get
			{
	
				return (DateTimeField)Fields[aD_PROT]; 
			}
		}
		

		/// <summary>
		/// Случай госпитализации
		/// </summary> 
		public SCHET_SLUCH_ONK SchetSluchOnk
		{
			get
			{
	
				return (SCHET_SLUCH_ONK)Fields[pSchetSluchOnk].Value;
			}
			set
			{
	
				Fields[pSchetSluchOnk].Value = value;
			}
		}
	
	
			/// <summary>
		/// Код противопоказания или отказа пациентом.
		/// </summary> 
		public N001_PrOt PROT
		{
			get
			{
	
				return (N001_PrOt)Fields[pPROT].Value;
			}
			set
			{
	
				Fields[pPROT].Value = value;
			}
		}
	
	
		#endregion

		
		#region public object methods

		
		public static SCHET_SLUCH_ONK_PROT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_ONK_PROT)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
			
				return (SCHET_SLUCH_ONK_PROT)apartment.GetInstance(_Entity, isNew);
				
			}
			
		}

		public static SCHET_SLUCH_ONK_PROT GetInstance(object primaryKey, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_ONK_PROT)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
			
				return (SCHET_SLUCH_ONK_PROT)apartment.GetInstance(_Entity, primaryKey);
				
			}
			
		}


		/// <summary>
		/// Defines the commands of the object; instances can not be added or deleted manually.
		/// </summary>
		/// <param name="collection">Collection of commands to update.</param>
		/// <param name="bo">the base object requesting the commands.</param>
		/// <param name="context">request context</param>
		/// <param name="requestType">contextual request type</param>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{

			//SCHET_SLUCH_ONK_PROT - can not add or delete

			base.DefineCommands(collection, bo, context, requestType);
			
			collection.RemoveByName(BaseObject.DeleteObjectCommandName);
			collection.RemoveByName(BaseObject.NewObjectCommandName);
			

		}

		
		#endregion
		
		
		#region Structures

		public static readonly StepString siaSchetSluchOnkProtID = new StepString("SchetSluchOnkProtID");
		public static readonly StepString siaD_PROT = new StepString("D_PROT");
		public static readonly StepString sipSchetSluchOnk = new StepString("SchetSluchOnk");
		public static readonly StepString sipPROT = new StepString("PROT");
		
		#endregion
	}
	
	// Информация об оплате случая
	[Serializable]
	public class SCHET_SLUCH_PAY : IESDataObject
	{

	
		#region Static Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public const string aSchetSluchPayID = "SchetSluchPayID";

		/// <summary>
		/// Стоимость выполнения объемов медицинской помощи по данному случаю из видов и условий оказания медицинской помощи, установленных Территориальной программой.
		/// </summary>
		public const string aPaySum = "PaySum";

		/// <summary>
		/// Стоимость медицинской помощи, превышающей объемы медицинской помощи по данному случаю, установленные Территориальной программой.
		/// </summary>
		public const string aSUMP = "SUMP";

		/// <summary>
		/// Месяц выполнения законченного случая лечения.
		/// </summary>
		public const string chPAY_MONTH = "PAY_MONTH";

		/// <summary>
		/// Месяц выполнения объемов медицинской помощи, превышающих объемы предоставления медицинской помощи, установленные Территориальной программой.
		/// </summary>
		public const string chUNPAY_MONTH = "UNPAY_MONTH"; 

		/// <summary>
		/// Случай госпитализации
		/// </summary>
		public const string pSchetSluch = "SchetSluch"; 

		/// <summary>
		/// Имя объекта "Оплата случая".
		/// </summary>
		public const string ObjectDescription = "Оплата случая"; 
		

		/// <summary>
		/// Идентификатор элемента данных.
		/// </summary>
		public const string _Entity = "IES.SCHET_SLUCH_PAY";
		#endregion
	
		#region Constructors

			public SCHET_SLUCH_PAY(): base(_Entity)
		{
	
		}

		protected SCHET_SLUCH_PAY(string DataName) : base(DataName)
		{
	
		}
	
		protected SCHET_SLUCH_PAY(IObjectDescription od, Apartment apartment,object pkValue) : base(od, apartment, pkValue)
		{
	
		}

		#region ISerializable Members
		protected SCHET_SLUCH_PAY(SerializationInfo info, StreamingContext context) : base( info, context)
		{
	
		}
		
		
		#endregion

		#endregion

		#region Abstract BaseObject Members

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,object pkValue)
		{
	
			return new SCHET_SLUCH_PAY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
	
			return new SCHET_SLUCH_PAY(DataName);
		}
	
		#endregion
	
		#region Fields
	
		
		/// <summary>
		/// Первичный ключ брифа.
		/// </summary>
		public GuidField SchetSluchPayID
		{
			get
			{
	
				return (GuidField)Fields[aSchetSluchPayID]; 
			}
		}
		
		
		/// <summary>
		/// Стоимость выполнения объемов медицинской помощи по данному случаю из видов и условий оказания медицинской помощи, установленных Территориальной программой.
		/// </summary>
		public DecimalField PaySum
		{
			get
			{
	
				return (DecimalField)Fields[aPaySum]; 
			}
		}
		
		
		/// <summary>
		/// Стоимость медицинской помощи, превышающей объемы медицинской помощи по данному случаю, установленные Территориальной программой.
		/// </summary>
		public DecimalField SUMP
		{
			get
			{
	
				return (DecimalField)Fields[aSUMP]; 
			}
		}
		
		
		/// <summary>
		/// Месяц выполнения законченного случая лечения.
		/// </summary>
		public ChoiceField PAY_MONTH
		{
			get
			{
	
				return (ChoiceField)Fields[chPAY_MONTH]; 
			}
		}
		public static class _PAY_MONTH
		{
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

		/// <summary>
		/// Месяц выполнения объемов медицинской помощи, превышающих объемы предоставления медицинской помощи, установленные Территориальной программой.
		/// </summary>
		public ChoiceField UNPAY_MONTH
		{
			get
			{
	
				return (ChoiceField)Fields[chUNPAY_MONTH]; 
			}
		}
		public static class _UNPAY_MONTH
		{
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

		/// <summary>
		/// Случай госпитализации
		/// </summary> 
		public SCHET_SLUCH SchetSluch
		{
			get
			{
	
				return (SCHET_SLUCH)Fields[pSchetSluch].Value;
			}
			set
			{
	
				Fields[pSchetSluch].Value = value;
			}
		}
	
	
		#endregion

		
		#region public object methods

		
		public static SCHET_SLUCH_PAY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_PAY)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
			
				return (SCHET_SLUCH_PAY)apartment.GetInstance(_Entity, isNew);
				
			}
			
		}

		public static SCHET_SLUCH_PAY GetInstance(object primaryKey, Apartment apartment = null)
		{
			
			if(apartment == null)
			{
			
				return (SCHET_SLUCH_PAY)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
			
				return (SCHET_SLUCH_PAY)apartment.GetInstance(_Entity, primaryKey);
				
			}
			
		}

		
		#endregion
		
		
		#region Structures

		public static readonly StepString siaSchetSluchPayID = new StepString("SchetSluchPayID");
		public static readonly StepString siaPaySum = new StepString("PaySum");
		public static readonly StepString siaSUMP = new StepString("SUMP");
		public static readonly StepString sichPAY_MONTH = new StepString("PAY_MONTH");
		public static readonly StepString sichUNPAY_MONTH = new StepString("UNPAY_MONTH");
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
		
		#endregion
	}
	

}
