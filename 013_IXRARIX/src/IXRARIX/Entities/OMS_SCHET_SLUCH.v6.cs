/*
 * Defines a case-record entity on top of SCHET_SLUCH whose data lives in the framework's Fields
 * collection and is reached by string attribute names. Each name exists three times: as a
 * constant, as a StepString alias for building paths, and as a typed property that casts
 * Fields[name] to its field class. Instances are obtained through GetInstance, either from the
 * static store or from a given Apartment, and the KernelGetObject overrides construct this subtype
 * so the casts in GetInstance hold. Initialize sets six boolean flags to false, CalculateAttribute
 * computes USLCODES from the child services under a per-instance lock, DefineCommands strips the
 * create and delete commands, and GetRequiredAttributes adds parent paths for command validation.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable]
	public class OMS_SCHET_SLUCH: SCHET_SLUCH
	{
		/// <summary>
		/// Integer codes grouped under the PR_D_N name, matching the chPR_D_N choice column below
		/// by name; only the values 1 to 3 are defined.
		/// </summary>
		public static class _PR_D_N {
		public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}
		/// <summary>
		/// Integer codes grouped under the CEL name, matching the chCEL choice column; only the
		/// values 1 to 4 are defined.
		/// </summary>
		public static class _CEL {
		public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}

		#region => Поля, псевдонимы и коллекции сущности

		// Поля сущности объявлены в базовом классе SCHET_SLUCH

		// Атрибуты
		public const String aPODR = "PODR";
		/// <summary>
		/// These names are the keys that the typed properties pass to the Fields indexer and that
		/// CalculateAttribute compares against of.Description.Name, so each must match the
		/// attribute name in the entity description exactly; a mismatch only shows up at run time.
		/// </summary>
		public const String aIDDOKT = "IDDOKT";
		public const String aOS_SLUCH = "OS_SLUCH";
		public const String aIsSmoMEE = "IsSmoMEE";
		public const String aIsSmoEKMP = "IsSmoEKMP";
		public const String aRealPrice = "RealPrice";
		public const String aSANK_MEK_REC = "SANK_MEK_REC";
		public const String aSANK_MEE_REC = "SANK_MEE_REC";
		public const String aSANK_EKMP_REC = "SANK_EKMP_REC";
		public const String aSANK_IT_REC = "SANK_IT_REC";
		public const String aSUMP_REC = "SUMP_REC";
		public const String aTAL_P = "TAL_P";
		public const String aVBR = "VBR";
		public const String aP_OTK = "P_OTK";
		public const String aDS1_PR = "DS1_PR";
		public const String aTAL_NUM = "TAL_NUM";
		public const String aIsSmoMEK = "IsSmoMEK";
		public const String aUSLCODES = "USLCODES";

		// Колонки перечислений
		public const String chPR_D_N = "PR_D_N";
		/// <summary>
		/// Choice columns are exposed below as ChoiceField; their codes are the nested _PR_D_N and
		/// _CEL constants.
		/// </summary>
		public const String chCEL = "CEL";

		// Ссылки
		public const String pNPR_MO = "NPR_MO";
		/// <summary>
		/// Names prefixed with c are exposed below as ChildList fields, while the p and l names
		/// used by properties are read as single values from Fields or through GetAttribute.
		/// </summary>
		public const String pMoDivision = "MoDivision";
		public const String pRSLT_D = "RSLT_D";
		public const String pP_PER = "P_PER";
		public const String pMtrSchetSluch = "MtrSchetSluch";
		public const String pHoldedMtrSchetSluch = "HoldedMtrSchetSluch";
		public const String lRemekItem = "RemekItem";
		public const String cSmoActItems = "SmoActItems";
		public const String cNAZR = "NAZR";
		public const String cNAZ_SP = "NAZ_SP";
		public const String cNAZ_V = "NAZ_V";
		public const String cNAZ_PMP = "NAZ_PMP";
		public const String cNAZ_PK = "NAZ_PK";
		public const String cSchetSluchLss = "SchetSluchLss";
		public const String cKslps = "Kslps";
		public const String cMtrSchetSluchs = "MtrSchetSluchs";

		// Псевдонимы
		public static readonly StepString siaPODR = new StepString(aPODR);
		/// <summary>
		/// Each alias wraps the same string as its constant so it can serve as a step in a Path, as
		/// GetRequiredAttributes does with sipSchetZap.
		/// </summary>
		public static readonly StepString siaIDDOKT = new StepString(aIDDOKT);
		public static readonly StepString siaOS_SLUCH = new StepString(aOS_SLUCH);
		public static readonly StepString siaIsSmoMEE = new StepString(aIsSmoMEE);
		public static readonly StepString siaIsSmoEKMP = new StepString(aIsSmoEKMP);
		public static readonly StepString siaRealPrice = new StepString(aRealPrice);
		public static readonly StepString siaSANK_MEK_REC = new StepString(aSANK_MEK_REC);
		public static readonly StepString siaSANK_MEE_REC = new StepString(aSANK_MEE_REC);
		public static readonly StepString siaSANK_EKMP_REC = new StepString(aSANK_EKMP_REC);
		public static readonly StepString siaSANK_IT_REC = new StepString(aSANK_IT_REC);
		public static readonly StepString siaSUMP_REC = new StepString(aSUMP_REC);
		public static readonly StepString siaTAL_P = new StepString(aTAL_P);
		public static readonly StepString siaVBR = new StepString(aVBR);
		public static readonly StepString siaP_OTK = new StepString(aP_OTK);
		public static readonly StepString siaDS1_PR = new StepString(aDS1_PR);
		public static readonly StepString siaTAL_NUM = new StepString(aTAL_NUM);
		public static readonly StepString siaIsSmoMEK = new StepString(aIsSmoMEK);
		public static readonly StepString sichPR_D_N = new StepString(chPR_D_N);
		public static readonly StepString sichCEL = new StepString(chCEL);
		public static readonly StepString sipNPR_MO = new StepString(pNPR_MO);
		public static readonly StepString sipMoDivision = new StepString(pMoDivision);
		public static readonly StepString sipRSLT_D = new StepString(pRSLT_D);
		public static readonly StepString sipP_PER = new StepString(pP_PER);
		public static readonly StepString sipMtrSchetSluch = new StepString(pMtrSchetSluch);
		public static readonly StepString sipHoldedMtrSchetSluch = new StepString(pHoldedMtrSchetSluch);
		public static readonly StepString silRemekItem = new StepString(lRemekItem);
		public static readonly StepString sicSmoActItems = new StepString(cSmoActItems);
		public static readonly StepString sicNAZR = new StepString(cNAZR);
		public static readonly StepString sicNAZ_SP = new StepString(cNAZ_SP);
		public static readonly StepString sicNAZ_V = new StepString(cNAZ_V);
		public static readonly StepString sicNAZ_PMP = new StepString(cNAZ_PMP);
		public static readonly StepString sicNAZ_PK = new StepString(cNAZ_PK);
		public static readonly StepString sicSchetSluchLss = new StepString(cSchetSluchLss);
		public static readonly StepString sicKslps = new StepString(cKslps);
		public static readonly StepString sicMtrSchetSluchs = new StepString(cMtrSchetSluchs);
		/// <summary>
		/// Alias for the computed USLCODES attribute, whose value CalculateAttribute builds rather
		/// than reads from storage.
		/// </summary>
		public static readonly StepString siaUSLCODES = new StepString(aUSLCODES);

		// Локальные переменные
		Object lockobject = new Object();
		#endregion

		#region => Конструкторы и динамическое создание объекта

		public const String ObjectDescription = @"Сведения о случае";
		/// <summary>
		/// Entity type name passed to the base constructor and to both GetInstance overloads; all
		/// of them depend on this string naming the registered description.
		/// </summary>
		public const String _Entity = "IES.OMS_SCHET_SLUCH";

		///<summary>Динамическое создание экземпляра сущности</summary>
		public OMS_SCHET_SLUCH()
			:
			base(_Entity)
		{
		
		}
		#region служебные конструкторы

		/// <summary>
		/// Used by the parameterless KernelGetObject to create a blank object under the same
		/// DataName as an existing instance.
		/// </summary>
		protected OMS_SCHET_SLUCH(String DataName)
			: base(DataName)
		{ }

		/// <summary>
		/// Used by the framework-facing KernelGetObject to bind a new object to a description, an
		/// apartment and a primary key value.
		/// </summary>
		protected OMS_SCHET_SLUCH(IObjectDescription od, Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{ }

		/// <summary>
		/// Deserialization constructor paired with [Serializable]; the base restores the state.
		/// </summary>
		protected OMS_SCHET_SLUCH(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		#endregion // служебные конструкторы

		/// <summary>
		/// Returns this subtype rather than the base, so objects the framework builds from a
		/// description can be cast to OMS_SCHET_SLUCH by GetInstance and by callers.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new OMS_SCHET_SLUCH(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Copies this instance's DataName, so the clone is created under the same entity name
			// even when that name is not _Entity.
			return new OMS_SCHET_SLUCH(DataName);
		}

		#endregion // Конструкторы и динамическое создание объекта

		#region => Типизированные Поля, Ссылки и Коллекции
		/// <summary>
		/// Every access re-reads Fields by name and casts; the cast requires the description to
		/// declare the attribute with exactly this field class.
		/// </summary>
		public StringField PODR => (StringField) Fields[aPODR];
		public StringField IDDOKT => (StringField) Fields[aIDDOKT];
		public StringField OS_SLUCH => (StringField) Fields[aOS_SLUCH];
		public BoolField IsSmoMEE => (BoolField) Fields[aIsSmoMEE];
		public BoolField IsSmoEKMP => (BoolField) Fields[aIsSmoEKMP];
		public DecimalField RealPrice => (DecimalField) Fields[aRealPrice];
		public DecimalField SANK_MEK_REC => (DecimalField) Fields[aSANK_MEK_REC];
		public DecimalField SANK_MEE_REC => (DecimalField) Fields[aSANK_MEE_REC];
		public DecimalField SANK_EKMP_REC => (DecimalField) Fields[aSANK_EKMP_REC];
		public DecimalField SANK_IT_REC => (DecimalField) Fields[aSANK_IT_REC];
		public DecimalField SUMP_REC => (DecimalField) Fields[aSUMP_REC];
		public DateTimeField TAL_P => (DateTimeField) Fields[aTAL_P];
		public BoolField VBR => (BoolField) Fields[aVBR];
		public BoolField P_OTK => (BoolField) Fields[aP_OTK];
		public BoolField DS1_PR => (BoolField) Fields[aDS1_PR];
		public StringField TAL_NUM => (StringField) Fields[aTAL_NUM];
		public BoolField IsSmoMEK => (BoolField) Fields[aIsSmoMEK];
		/// <summary>
		/// PR_D_N and CEL hold the codes listed in _PR_D_N and _CEL.
		/// </summary>
		public ChoiceField PR_D_N => (ChoiceField) Fields[chPR_D_N];
		public ChoiceField CEL => (ChoiceField) Fields[chCEL];

		//P_PER	Признак повторности обращения (Входит в справочник «Условия оказания медицинской помощи»)
		// Внутренний тип поля: VcEnumToScalarConverterDbField, а в коде возможно преобразование к следующим базовым типам: IntegerDbField
		public SLUCH_ENTRANCE_TYPE P_PER
		{
			// Value is unboxed straight to SLUCH_ENTRANCE_TYPE, so the getter needs the field to
			// hold that enum; an empty (null) value throws on unboxing, whereas reference-typed
			// properties such as HoldedMtrSchetSluch just return null.
			get { return (SLUCH_ENTRANCE_TYPE)Fields[pP_PER].Value; }
			set { Fields[pP_PER].Value = value; }
		}

		//HoldedMtrSchetSluch	Случай удержания
		public MTR_SCHET_SLUCH HoldedMtrSchetSluch
		{
			// A class-typed cast, so an unset reference comes back as null.
			get { return (MTR_SCHET_SLUCH)Fields[pHoldedMtrSchetSluch].Value; }
			set { Fields[pHoldedMtrSchetSluch].Value = value; }
		}

		//RemekItem	Единица реестра экспертиз
		public REMEK_ITEM RemekItem
		{
			get { return (REMEK_ITEM)Fields[lRemekItem].Value; }
			set { Fields[lRemekItem].Value = value; }
		}

		//SmoActItems	Акты СМО по случаю
		public ChildList SmoActItems => (ChildList) Fields[cSmoActItems];

		//NAZR	Сведения о назначениях (представленных в случае)
		public ChildList NAZR => (ChildList) Fields[cNAZR];

		//NAZ_SP	Сведения о направлениях в специализированные медицинские организации, оказывающие медицинскую помощь в стационарных условиях
		public ChildList NAZ_SP => (ChildList) Fields[cNAZ_SP];

		//NAZ_V	Сведения о выбранных медицинской организации и враче при выборе лечащего врача врачом - специалистом медицинской организации для оказания первичной специализированной медико-санитарной помощи в плановой форме (второй и последующие разы)
		public ChildList NAZ_V => (ChildList) Fields[cNAZ_V];

		//NAZ_PMP	Сведения о направлении (перенаправлении) пациента на прием (осмотр, консультацию, оказание иных медицинских услуг) к врачу-специалисту при оказании первичной медико-санитарной помощи
		public ChildList NAZ_PMP => (ChildList) Fields[cNAZ_PMP];

		//NAZ_PK	Сведения о направлении пациента на профильное исследование в кардиологический диспансер или первичное сосудистое отделение медицинской организации
		public ChildList NAZ_PK => (ChildList) Fields[cNAZ_PK];

		//SchetSluchLss	Сведения об услугах (медицинских вмешательствах, посещениях и других медицинских услугах)
		public ChildList SchetSluchLss => (ChildList) Fields[cSchetSluchLss];

		//Kslps	Сведения о классе КСЛП
		public ChildList Kslps => (ChildList) Fields[cKslps];

		//MtrSchetSluchs	Случай злоупотребления в медицинском учреждении
		public ChildList MtrSchetSluchs => (ChildList) Fields[cMtrSchetSluchs];
		#endregion

		#region => Методы доступа к экземплярам объекта

		public static OMS_SCHET_SLUCH GetInstance(Boolean isNew = true, Apartment apartment = null)   
		{
			// With no apartment the static base store resolves the instance; otherwise the given
			// apartment does. isNew defaults to true.
			if (apartment == null) 
				return (OMS_SCHET_SLUCH)GetInstance(_Entity, isNew);
			else return (OMS_SCHET_SLUCH)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Overload for loading by key: GetInstance(42) binds here, but a bool argument such as
		/// GetInstance(false) binds to the isNew overload instead, so a boolean primary key cannot
		/// be passed this way.
		/// </summary>
		public static OMS_SCHET_SLUCH GetInstance(Object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) 
				return (OMS_SCHET_SLUCH)GetInstance(_Entity, primaryKey);
			else return (OMS_SCHET_SLUCH)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion // Методы доступа к экземплярам объекта

		#region => Вычисление значений атрибутов 
		protected override void Initialize()
		{
			// The base initialization runs first and the six flags are set afterwards, so each
			// starts as false instead of empty.
			base.Initialize();
			IsSmoMEE.Value = false;
			IsSmoEKMP.Value = false;
			VBR.Value = false;
			P_OTK.Value = false;
			DS1_PR.Value = false;
			IsSmoMEK.Value = false;
		}

		protected override void CalculateAttribute(IObjectField of, StepString step)
		{ 
			// The per-instance lockobject serializes every attribute calculation on this object,
			// including those passed on to the base in the default branch.
			lock (lockobject)
			{
				switch (of.Description.Name)
				{
					// Joins the non-empty CODE_USL values of SchetUsls in collection order; for
					// services with codes "A", empty and "B" the result is "A, B". The counter i
					// counts only the codes already appended, so the separator goes before the
					// second and later codes. With no services, or only empty codes, the value is
					// an empty string.
					case aUSLCODES:
						StringBuilder s = new StringBuilder();
						Int32 i = 0;
						// The foreach casts each element to OMS_SCHET_USL, so any other item type
						// in SchetUsls throws InvalidCastException.
						foreach (OMS_SCHET_USL item in SchetUsls)
						{
							if (item.CODE_USL.IsEmpty == false)
							{
								if (i > 0)
								{
									s.Append(@", ");
								}
								i++;
								s.Append(item.CODE_USL.Value);
							}
						}
						of.Value = s.ToString();
						break;
					default:
						// Every attribute other than USLCODES is left to the base calculation.
						base.CalculateAttribute(of, step);
						break;
				}
			}
		}
		#endregion

		#region => Атрибуты ИСОД сущности
		/// <summary> Определяет минимум необходимой информации для исполнения контекста</summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			// Starts from the base set so that only the extra paths are added here.
			PathsCollection result = base.GetRequiredAttributes(context);

			// Only for command validation are the SchetZap reference and its Schet reference
			// requested, so the check can reach both without further loading.
			if (context is CommandValidationContext)
			{
				// Требуется для исполнения проверки
				result.Add(new Path(sipSchetZap, SCHET_ZAP.sipSchet));
				result.Add(new Path(sipSchetZap));
			}

			return result;
		}
		#endregion // Атрибуты

		#region => Команды ИСОД сущности
		public override void DefineCommands(CommandCollection collection, BaseObject bo, String context,
		                                    CommandsRequestType requestType)
		{
			base.DefineCommands(collection, bo, context, requestType);
			// The base call has to come first, because the create and delete commands it adds are
			// then removed by name; as a result both are never offered for this entity.
			collection.RemoveByName(BaseObject.NewObjectCommandName);
			collection.RemoveByName(BaseObject.DeleteObjectCommandName);
		}
		#endregion

		#region => Методы перехода по ссылкам

		public F003_MO NPR_MO
		{
			get
			{
				// Not read from Fields: the value is navigated over the path
				// SchetSluchAccomplished then NPR_MO and cast to F003_MO, and it has no setter.
				return (F003_MO)GetAttribute(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, 
					SCHET_SLUCH_ACCOMPLISHED.sipNPR_MO));
			}
		}

		public MTR_SCHET_SLUCH MtrSchetSluch
		{
			// Read-only and resolved through GetAttribute with the alias, unlike
			// HoldedMtrSchetSluch, which goes through Fields and can be set.
			get { return (MTR_SCHET_SLUCH)GetAttribute(sipMtrSchetSluch); }
		}

		#endregion

	}
}
