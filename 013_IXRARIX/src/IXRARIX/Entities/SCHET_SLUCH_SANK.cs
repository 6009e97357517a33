/*
 * Declares four persisted data classes on the GEst object framework, and all of them share one
 * pattern. Each keeps its values in the inherited Fields collection, keyed by string constants.
 * Typed properties cast those entries, and reference properties read and write an entry's Value.
 * Static GetInstance methods get objects either from a given Apartment or from BaseObject.
 * StepString statics wrap the same keys so validation paths can be built from them. Only
 * SCHET_SLUCH_SANK adds behaviour: defaults in Initialize, extra required paths while validating,
 * and cross-object checks in InternalValidate.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Entity whose S_SUM is checked against SUMV of its linked case objects, and whose S_OSN
	/// reason must suit the control code of S_TIP_F006. The rest is field plumbing shared with the
	/// other classes here.
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_SANK : IESDataObject
	{
		/// <summary>
		/// Each of these constants is the key of one entry in Fields. The same string feeds the
		/// matching StepString below, so changing a value changes both the field lookup and every
		/// validation path built from that step.
		/// </summary>
		public const string aSchetSluchSankID        = "SchetSluchSankID"       ; //Системный идентификатор
		public const string aS_CODE                  = "S_CODE"                 ; //Код санкции
		public const string aS_SUM                   = "S_SUM"                  ; //Сумма санкции
		public const string chS_IST                  = "S_IST"                  ; //Уровень принятия санкции
		public const string aS_COM                   = "S_COM"                  ; //Описание нарушения
		public const string aS_PER_F                 = "S_PER_F"                ; //ФИО (при наличии) работника, совершившего нарушение
		public const string aEXPERT                  = "EXPERT"                 ; //ФИО эксперта (при наличии)
		public const string aDATE_ACT                = "DATE_ACT"               ; //Дата составления акта
		public const string aNUM_ACT                 = "NUM_ACT"                ; //Номер акта
		public const string aIS_SANK                 = "IS_SANK"                ; //Признак соответствия выявленного нарушения перечню замечаний для применения санкций МЭЭ, ЭКМП
		public const string lSchetSluchSankLink      = "SchetSluchSankLink"     ; //Ссылка на более Санкцию
		public const string lMedicalActSanks         = "MedicalActSanks"        ; //Связка в акте
		public const string cSchetSluchSankExps      = "SchetSluchSankExps"     ; //Экспертные диагнозы
		public const string cSchetSluchSankHistorys  = "SchetSluchSankHistorys" ; //Уточнения санкций
		public const string aFine                    = "Fine"                   ; //Признак штрафной санкции
		public const string aCreatedByUser           = "CreatedByUser"          ; //Признак создан пользователем
		
		public const string ObjectDescription = "Санкция по случаю";
		/// <summary>
		/// The p-prefixed keys name reference entries whose Value holds another entity. The
		/// properties further down cast that Value to the referenced class.
		/// </summary>
		public const string pSchetSluch = "SchetSluch";
		public const string pS_OSN = "S_OSN";
		public const string pSmoActItem = "SmoActItem";
		public const string pMedicalError = "MedicalError";
		public const string pSchetSluchAccomplished = "SchetSluchAccomplished";
		public const string pSchetSluchSank = "SchetSluchSank";
		public const string pS_TIP_F006 = "S_TIP_F006";
		/// <summary>
		/// Must equal the literal passed by the public constructor, because GetInstance asks the
		/// framework for objects by this name and casts the result to this class.
		/// </summary>
		public const string _Entity = "IXRARIX.SCHET_SLUCH_SANK";
		/// <summary>
		/// Binds a new object to the entity name. The protected overloads below only forward to the
		/// base class.
		/// </summary>
		public SCHET_SLUCH_SANK() 
			: base("IXRARIX.SCHET_SLUCH_SANK")
		{}

		protected SCHET_SLUCH_SANK(string DataName) 
			: base(DataName)
		{}

		protected SCHET_SLUCH_SANK(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{}

		/// <summary>
		/// Deserialization constructor that hands the stored state to the base class. Formatters
		/// that rebuild an ISerializable object look up this exact signature.
		/// </summary>
		protected SCHET_SLUCH_SANK(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{}

		/// <summary>
		/// Factory hook overridden so that objects built by the base class through it are of this
		/// class. The typed accessors and the validation overrides then apply to them.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new SCHET_SLUCH_SANK(od, apartment, pkValue);
		}

		/// <summary>
		/// Same hook without a key; it reuses the current DataName, so the copy has the same entity
		/// name as this object.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new SCHET_SLUCH_SANK(DataName);
		}

		/// <summary>
		/// Typed accessors return the field object itself, not its value. Callers read and write
		/// through .Value and can test IsNull, as InternalValidate does with S_SUM. If the stored
		/// field is of another kind, the cast throws InvalidCastException.
		/// </summary>
		public GuidField SchetSluchSankID
		{
			get { return (GuidField)Fields[aSchetSluchSankID]; }
		}

		public StringField S_CODE
		{
			get { return (StringField)Fields[aS_CODE]; }
		}

		public DecimalField S_SUM
		{
			get { return (DecimalField)Fields[aS_SUM]; }
		}

		public StringField S_COM
		{
			get { return (StringField)Fields[aS_COM]; }
		}

		public StringField S_PER_F
		{
			get { return (StringField)Fields[aS_PER_F]; }
		}

		public StringField EXPERT
		{
			get { return (StringField)Fields[aEXPERT]; }
		}

		public DateTimeField DATE_ACT
		{
			get { return (DateTimeField)Fields[aDATE_ACT]; }
		}

		public StringField NUM_ACT
		{
			get { return (StringField)Fields[aNUM_ACT]; }
		}

		public BoolField IS_SANK
		{
			get { return (BoolField)Fields[aIS_SANK]; }
		}
		public  DecimalField Fine
		{
			get { return (DecimalField)Fields[aFine]; }
		}

		/// <summary>
		/// Choice field whose listed integers are in _S_IST. Initialize gives it 1.
		/// </summary>
		public ChoiceField S_IST
		{
			get { return (ChoiceField)Fields[chS_IST]; }
		}

		/// <summary>
		///	Ссылка на более Санкцию
		/// </summary>
		public SCHET_SLUCH_SANK SchetSluchSankLink
		{
			// A null Value casts to null, so an unset link yields null instead of throwing. A
			// Value of any other class throws InvalidCastException.
			get { return (SCHET_SLUCH_SANK)Fields[lSchetSluchSankLink].Value; }
			set { Fields[lSchetSluchSankLink].Value = value; }
		}

		/// <summary>
		///	Связка в акте
		/// </summary>
		public MEDICAL_ACT_SANKS MedicalActSanks
		{
			get { return (MEDICAL_ACT_SANKS)Fields[lMedicalActSanks].Value; }
			set { Fields[lMedicalActSanks].Value = value; }
		}

		/// <summary>
		///	Экспертные диагнозы
		/// </summary>
		public ChildList SchetSluchSankExps
		{
			// Returns the child collection entry itself. It has no setter, so children are changed
			// through the list, not by replacing it.
			get { return (ChildList)Fields[cSchetSluchSankExps]; }
		}

		/// <summary>
		///	Уточнения санкций
		/// </summary>
		public ChildList SchetSluchSankHistorys
		{
			get { return (ChildList)Fields[cSchetSluchSankHistorys]; }
		}

		/// <summary>
		/// Called with no arguments or with a bool, this overload is chosen. The object-typed
		/// overload below is picked only for a non-bool key. With a null apartment, BaseObject's
		/// static factory is used; otherwise the apartment's.
		/// </summary>
		public static SCHET_SLUCH_SANK GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) return (SCHET_SLUCH_SANK)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			else return (SCHET_SLUCH_SANK)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Looks an instance up by primary key. Any key type other than bool, once boxed to object,
		/// selects this overload.
		/// </summary>
		public static SCHET_SLUCH_SANK GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) return (SCHET_SLUCH_SANK)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			else return (SCHET_SLUCH_SANK)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Reference properties store the given object in the field's Value and cast it back on
		/// read. Assigning null clears the link, and reading it then returns null.
		/// </summary>
		public SCHET_SLUCH SchetSluch
		{
			get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; }
			set { Fields[pSchetSluch].Value = value; }
		}
		
		public F014_DENY_REASON S_OSN
		{
			get { return (F014_DENY_REASON)Fields[pS_OSN].Value; }
			set { Fields[pS_OSN].Value = value; }
		}
		
		public SMO_ACT_ITEM SmoActItem
		{
			get { return (SMO_ACT_ITEM)Fields[pSmoActItem].Value; }
			set { Fields[pSmoActItem].Value = value; }
		}
		
		public MEDICAL_ERROR MedicalError
		{
			get { return (MEDICAL_ERROR)Fields[pMedicalError].Value; }
			set { Fields[pMedicalError].Value = value; }
		}
		
		public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished
		{
			get { return (SCHET_SLUCH_ACCOMPLISHED)Fields[pSchetSluchAccomplished].Value; }
			set { Fields[pSchetSluchAccomplished].Value = value; }
		}
		
		/// <summary>
		/// Holds another object of this same class, like SchetSluchSankLink but under a different
		/// key, so the two references are set independently.
		/// </summary>
		public SCHET_SLUCH_SANK SchetSluchSank
		{
			get { return (SCHET_SLUCH_SANK)Fields[pSchetSluchSank].Value; }
			set { Fields[pSchetSluchSank].Value = value; }
		}
		
		public F006_CONTROL_TYPE S_TIP_F006
		{
			get { return (F006_CONTROL_TYPE)Fields[pS_TIP_F006].Value; }
			set { Fields[pS_TIP_F006].Value = value; }
		}
		/// <summary>
		/// The integer codes listed for S_IST: 1 to 5 and 7, with no 6. Initialize picks _1's
		/// value.
		/// </summary>
		public static class _S_IST
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
			public const int _7 = 7;
		}

		/// <summary>
		/// Runs the base step first and then sets S_IST to 1 and IS_SANK to false. Any value the
		/// base step gave these two fields is replaced by these defaults.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			S_IST.Value = 1;
			IS_SANK.Value = false;
		}

		#region Валидация

		#region GetRequiredAttributes

		/// <summary>
		/// StepString wrappers over the key constants, used as steps in ILexem path arrays. The
		/// sip-prefixed ones start a path through a reference, and another class's static step
		/// continues it, as GetRequiredAttributes does.
		/// </summary>
		public static readonly StepString siaSchetSluchSankID        = new StepString(aSchetSluchSankID       ); //Системный идентификатор
		public static readonly StepString siaS_CODE                  = new StepString(aS_CODE                 ); //Код санкции
		public static readonly StepString siaS_SUM                   = new StepString(aS_SUM                  ); //Сумма санкции
		public static readonly StepString sichS_IST                  = new StepString(chS_IST                 ); //Уровень принятия санкции
		public static readonly StepString siaS_COM                   = new StepString(aS_COM                  ); //Описание нарушения
		public static readonly StepString siaS_PER_F                 = new StepString(aS_PER_F                ); //ФИО (при наличии) работника, совершившего нарушение
		public static readonly StepString siaEXPERT                  = new StepString(aEXPERT                 ); //ФИО эксперта (при наличии)
		public static readonly StepString siaDATE_ACT                = new StepString(aDATE_ACT               ); //Дата составления акта
		public static readonly StepString siaNUM_ACT                 = new StepString(aNUM_ACT                ); //Номер акта
		public static readonly StepString siaIS_SANK                 = new StepString(aIS_SANK                ); //Признак соответствия выявленного нарушения перечню замечаний для применения санкций МЭЭ, ЭКМП
		public static readonly StepString silSchetSluchSankLink      = new StepString(lSchetSluchSankLink     ); //Ссылка на более Санкцию
		public static readonly StepString silMedicalActSanks         = new StepString(lMedicalActSanks        ); //Связка в акте
		public static readonly StepString sicSchetSluchSankExps      = new StepString(cSchetSluchSankExps     ); //Экспертные диагнозы
		public static readonly StepString sicSchetSluchSankHistorys  = new StepString(cSchetSluchSankHistorys ); //Уточнения санкций
		public static readonly StepString siaFine                    = new StepString(aFine                   ); //Признак штрафной санкции
		public static readonly StepString siaCreatedByUser           = new StepString(aCreatedByUser          ); //Признак создан пользователем
		public static readonly StepString sipSchetSluch              = new StepString(pSchetSluch             );
		public static readonly StepString sipS_OSN                   = new StepString(pS_OSN                  );
		public static readonly StepString sipSmoActItem              = new StepString(pSmoActItem             );
		public static readonly StepString sipMedicalError            = new StepString(pMedicalError           );
		public static readonly StepString sipSchetSluchAccomplished  = new StepString(pSchetSluchAccomplished );
		public static readonly StepString sipSchetSluchSank          = new StepString(pSchetSluchSank         );
		public static readonly StepString sipS_TIP_F006              = new StepString(pS_TIP_F006             );

		/// <summary>
		/// Extends the base set of required paths only for validation, so that values from
		/// referenced objects are part of what validation needs.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection rav = base.GetRequiredAttributes(context);
			// Outside a ValidationContext the base collection is returned with nothing added.
			if (context is ValidationContext)
			{
				// Each Path runs from a reference on this object to one attribute of the
				// referenced object. The first and third paths reach data that InternalValidate
				// reads: the deny type under S_OSN and SUMV under SchetSluchAccomplished.
				rav.Add(new Path(new ILexem[] { sipS_OSN, F014_DENY_REASON.sichDenyType }));
				rav.Add(new Path(new ILexem[] { sipS_TIP_F006, F006_CONTROL_TYPE.siaIDVID }));
				rav.Add(new Path(new ILexem[] { sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV }));
			}
			
			return rav;
		}

		#endregion GetRequiredAttributes

		#region InternalValidate

		/// <summary>
		/// Adds four rule checks on top of the base validation. Three tie the bit flags of
		/// S_OSN.DenyType to the code in S_TIP_F006.ControlType, and one caps S_SUM by billed sums.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection errors = base.InternalValidate(context);

			// DenyType is tested as bit flags and ControlType as an exact code; ControlType 1
			// requires bit 2. Example: DenyType 5 (bits 1 and 4) gives 5 & 2 = 0, so the error is
			// raised, while DenyType 6 passes. If S_OSN or S_TIP_F006 is null, the rule is
			// skipped.
			if (S_OSN != null && (S_OSN.DenyType.Value & 2) != 2 && S_TIP_F006 != null && S_TIP_F006.ControlType.Value == 1)
			{
				// Errors are keyed by object and path, so the same message is attached to both
				// fields the rule involves.
				errors[this, sipS_OSN] = "Основание отказа не применяется для МЭЭ";
				errors[this, sipS_TIP_F006] = "Основание отказа не применяется для МЭЭ";
			}

			// ControlType 2 requires bit 4; DenyType 5 gives 5 & 4 = 4 and passes. ControlType
			// holds one value, so at most one of these three rules fires. Their writes to the same
			// two error keys therefore never overwrite each other.
			if (S_OSN != null && (S_OSN.DenyType.Value & 4) != 4 && S_TIP_F006 != null && S_TIP_F006.ControlType.Value == 2)
			{
				errors[this, sipS_OSN] = "Основание отказа не применяется для ЭКМП";
				errors[this, sipS_TIP_F006] = "Основание отказа не применяется для ЭКМП";
			}
			
			// ControlType 0 requires bit 1. Example: DenyType 6 gives 6 & 1 = 0, so the error is
			// raised.
			if (S_OSN != null && (S_OSN.DenyType.Value & 1) != 1 && S_TIP_F006 != null && S_TIP_F006.ControlType.Value == 0)
			{
				errors[this, sipS_OSN] = "Основание отказа не применяется для МЭК";
				errors[this, sipS_TIP_F006] = "Основание отказа не применяется для МЭК";
			}

			// A null S_SUM skips the check. Otherwise S_SUM must not exceed SUMV of either linked
			// object that is set. Example: S_SUM 1500 against SchetSluchAccomplished.SUMV 2000 and
			// SchetSluch.SUMV 1200 fails on the second comparison. With neither link set, nothing
			// is compared.
			if (!S_SUM.IsNull && ((SchetSluchAccomplished != null && S_SUM.Value > SchetSluchAccomplished.SUMV.Value) || (SchetSluch != null && S_SUM.Value > SchetSluch.SUMV.Value)))
			{
				errors[this, siaS_SUM] = "Сумма санкции не может превышать сумму выставленную";
			}
					
			// Returns the collection from the base call, with any entries added above.
			return errors;
		}

		#endregion InternalValidate

		#endregion Валидация
	}

	/// <summary>
	/// Entity of decimal amounts linked to SchetSluch and SchetTariffType. It overrides neither
	/// Initialize nor any validation method, so no defaults or checks of its own apply.
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_SUM : IESDataObject
	{
		public const string aSchetSluchSumID   = "SchetSluchSumID"  ; 
		public const string aTARIF             = "TARIF"            ; //Тариф по случаю
		public const string aSUMV              = "SUMV"             ; //Стоимость случая
		public const string aSUMP              = "SUMP"             ; //Стомость случая к оплате
		public const string aSANK_MEK          = "SANK_MEK"         ; //Сумма финансовых санкций за дефекты оказания медицинской помощи, выявленных при проведении контроля объёмов, сроков, качества и условий предоставлениямедицинской помощи (ст. 40, п. 6 ст. 41 ФОМС)
		public const string aSANK_MEE          = "SANK_MEE"         ; //Сумма санкций по результатам проведения медико-экономического контроля
		public const string aSANK_EKMP         = "SANK_EKMP"        ; //Сумма санкций по результатам проведения экспертизы качества медицинской помощи

		public const string ObjectDescription = "Дополнительные суммы по случаю";
		public const string pSchetSluch = "SchetSluch";
		public const string pSchetTariffType = "SchetTariffType";
		public const string _Entity = "IXRARIX.SCHET_SLUCH_SUM";
		/// <summary>
		/// The literal must match _Entity, as in the other classes, since GetInstance casts by that
		/// name.
		/// </summary>
		public SCHET_SLUCH_SUM() 
			: base("IXRARIX.SCHET_SLUCH_SUM")
		{}

		protected SCHET_SLUCH_SUM(string DataName) 
			: base(DataName)
		{}

		protected SCHET_SLUCH_SUM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{}

		protected SCHET_SLUCH_SUM(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{}

		/// <summary>
		/// Factory hook returning this class, so objects the base class builds keep these typed
		/// accessors.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new SCHET_SLUCH_SUM(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new SCHET_SLUCH_SUM(DataName);
		}

		public GuidField SchetSluchSumID
		{
			get { return (GuidField)Fields[aSchetSluchSumID]; }
		}

		/// <summary>
		/// Each accessor casts its entry to DecimalField. Nothing in this class derives SUMP or the
		/// SANK_* amounts from TARIF or SUMV; they hold whatever callers store.
		/// </summary>
		public DecimalField TARIF
		{
			get { return (DecimalField)Fields[aTARIF]; }
		}

		public DecimalField SUMV
		{
			get { return (DecimalField)Fields[aSUMV]; }
		}

		public DecimalField SUMP
		{
			get { return (DecimalField)Fields[aSUMP]; }
		}

		public DecimalField SANK_MEK
		{
			get { return (DecimalField)Fields[aSANK_MEK]; }
		}

		public DecimalField SANK_MEE
		{
			get { return (DecimalField)Fields[aSANK_MEE]; }
		}

		public DecimalField SANK_EKMP
		{
			get { return (DecimalField)Fields[aSANK_EKMP]; }
		}

		/// <summary>
		/// Same factory pattern as SCHET_SLUCH_SANK: a null apartment uses BaseObject's static
		/// GetInstance, otherwise the apartment's. Call it with a bool to create and with any other
		/// key to load.
		/// </summary>
		public static SCHET_SLUCH_SUM GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) return (SCHET_SLUCH_SUM)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			else return (SCHET_SLUCH_SUM)apartment.GetInstance(_Entity, isNew);
		}

		public static SCHET_SLUCH_SUM GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) return (SCHET_SLUCH_SUM)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			else return (SCHET_SLUCH_SUM)apartment.GetInstance(_Entity, primaryKey);
		}
		public SCHET_SLUCH SchetSluch
		{
			get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; }
			set { Fields[pSchetSluch].Value = value; }
		}
		
		/// <summary>
		/// Reads return null when no tariff type is linked; setting stores the object in the field.
		/// </summary>
		public SCHET_TARIFF_TYPE SchetTariffType
		{
			get { return (SCHET_TARIFF_TYPE)Fields[pSchetTariffType].Value; }
			set { Fields[pSchetTariffType].Value = value; }
		}

		#region Валидация

		#region GetRequiredAttributes

		/// <summary>
		/// Path steps over this class's keys, so paths can pass through or end at it, the way
		/// SCHET_SLUCH_SANK ends a path with SCHET_SLUCH_ACCOMPLISHED.siaSUMV.
		/// </summary>
		public static readonly StepString siaSchetSluchSumID   = new StepString(aSchetSluchSumID  ); 
		public static readonly StepString siaTARIF             = new StepString(aTARIF            ); //Тариф по случаю
		public static readonly StepString siaSUMV              = new StepString(aSUMV             ); //Стоимость случая
		public static readonly StepString siaSUMP              = new StepString(aSUMP             ); //Стомость случая к оплате
		public static readonly StepString siaSANK_MEK          = new StepString(aSANK_MEK         ); //Сумма финансовых санкций за дефекты оказания медицинской помощи, выявленных при проведении контроля объёмов, сроков, качества и условий предоставлениямедицинской помощи (ст. 40, п. 6 ст. 41 ФОМС)
		public static readonly StepString siaSANK_MEE          = new StepString(aSANK_MEE         ); //Сумма санкций по результатам проведения медико-экономического контроля
		public static readonly StepString siaSANK_EKMP         = new StepString(aSANK_EKMP        ); //Сумма санкций по результатам проведения экспертизы качества медицинской помощи
		public static readonly StepString sipSchetSluch        = new StepString(pSchetSluch       );
		public static readonly StepString sipSchetTariffType  = new StepString(pSchetTariffType );

		#endregion GetRequiredAttributes

		#endregion Валидация
	}

	/// <summary>
	/// Entity holding one amount and one tariff, linked to SchetSluch, SchetUsl and
	/// SchetSumvpartType. Nothing in this class requires any link to be set or limits how many are
	/// set.
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_SUMVPART : IESDataObject
	{
		public const string aSchetSluchSumvpartID   = "SchetSluchSumvpartID"  ; 
		public const string aSUM                    = "SUM"                   ; //Сумма выставленная
		public const string aTARIF                  = "TARIF"                 ; //Тариф выставленный

		public const string ObjectDescription = "Составляющие выставленной суммы";
		public const string pSchetSluch = "SchetSluch";
		public const string pSchetUsl = "SchetUsl";
		public const string pSchetSumvpartType = "SchetSumvpartType";
		public const string _Entity = "IXRARIX.SCHET_SLUCH_SUMVPART";
		/// <summary>
		/// The entity name literal must match _Entity below, or GetInstance casts would fail.
		/// </summary>
		public SCHET_SLUCH_SUMVPART() 
			: base("IXRARIX.SCHET_SLUCH_SUMVPART")
		{}

		protected SCHET_SLUCH_SUMVPART(string DataName) 
			: base(DataName)
		{}

		protected SCHET_SLUCH_SUMVPART(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{}

		protected SCHET_SLUCH_SUMVPART(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{}

		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new SCHET_SLUCH_SUMVPART(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new SCHET_SLUCH_SUMVPART(DataName);
		}

		public GuidField SchetSluchSumvpartID
		{
			get { return (GuidField)Fields[aSchetSluchSumvpartID]; }
		}

		/// <summary>
		/// SUM and TARIF are separate decimal entries; this class neither derives nor compares
		/// them.
		/// </summary>
		public DecimalField SUM
		{
			get { return (DecimalField)Fields[aSUM]; }
		}

		public DecimalField TARIF
		{
			get { return (DecimalField)Fields[aTARIF]; }
		}

		/// <summary>
		/// A null apartment falls back to BaseObject's factory; the bool overload is the one chosen
		/// for creation calls.
		/// </summary>
		public static SCHET_SLUCH_SUMVPART GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) return (SCHET_SLUCH_SUMVPART)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			else return (SCHET_SLUCH_SUMVPART)apartment.GetInstance(_Entity, isNew);
		}

		public static SCHET_SLUCH_SUMVPART GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) return (SCHET_SLUCH_SUMVPART)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			else return (SCHET_SLUCH_SUMVPART)apartment.GetInstance(_Entity, primaryKey);
		}
		public SCHET_SLUCH SchetSluch
		{
			get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; }
			set { Fields[pSchetSluch].Value = value; }
		}
		
		public SCHET_USL SchetUsl
		{
			get { return (SCHET_USL)Fields[pSchetUsl].Value; }
			set { Fields[pSchetUsl].Value = value; }
		}
		
		public SCHET_SUMVPART_TYPE SchetSumvpartType
		{
			get { return (SCHET_SUMVPART_TYPE)Fields[pSchetSumvpartType].Value; }
			set { Fields[pSchetSumvpartType].Value = value; }
		}

		#region Валидация

		#region GetRequiredAttributes

		/// <summary>
		/// Path steps over this class's keys, mirroring the constants above one for one.
		/// </summary>
		public static readonly StepString siaSchetSluchSumvpartID   = new StepString(aSchetSluchSumvpartID  ); 
		public static readonly StepString siaSUM                    = new StepString(aSUM                   ); //Сумма выставленная
		public static readonly StepString siaTARIF                  = new StepString(aTARIF                 ); //Тариф выставленный
		public static readonly StepString sipSchetSluch             = new StepString(pSchetSluch            );
		public static readonly StepString sipSchetUsl               = new StepString(pSchetUsl              );
		public static readonly StepString sipSchetSumvpartType      = new StepString(pSchetSumvpartType     );

		#endregion GetRequiredAttributes

		#endregion Валидация
	}

	/// <summary>
	/// Per-SCHET counterpart of SCHET_SLUCH_SUM. It has the same SANK_* keys, SUMMAV and SUMMAP in
	/// place of SUMV and SUMP, and a single reference to SCHET. No values are computed or checked
	/// here.
	/// </summary>
	[Serializable]
	public class SCHET_SUM : IESDataObject
	{
		
		public const string aSchetSumID      = "SchetSumID"     ; //Системный идентификатор
		public const string aSUMMAV          = "SUMMAV"         ; //Сумма выставленная
		public const string aSUMMAP          = "SUMMAP"         ; //Стомость к оплате
		public const string aSANK_MEK        = "SANK_MEK"       ; //Сумма финансовых санкций за дефекты оказания медицинской помощи, выявленных при проведении контроля объёмов, сроков, качества и условий предоставления медицинской помощи (ст. 40, п. 6 ст. 41 ФОМС)
		public const string aSANK_MEE        = "SANK_MEE"       ; //Сумма санкций по результатам проведения медико-экономического контроля
		public const string aSANK_EKMP       = "SANK_EKMP"      ; //Сумма санкций по результатам проведения экспертизы качества медицинской помощи

		public const string ObjectDescription = "Дополнительные суммы по счету";
		public const string pSchet = "Schet";
		public const string _Entity = "IXRARIX.SCHET_SUM";
		/// <summary>
		/// The literal must equal _Entity, since both name the same entity for the framework.
		/// </summary>
		public SCHET_SUM() 
			: base("IXRARIX.SCHET_SUM")
		{}

		protected SCHET_SUM(string DataName) 
			: base(DataName)
		{}

		protected SCHET_SUM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{}

		protected SCHET_SUM(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{}

		/// <summary>
		/// Factory hook returning this class for objects the base class creates.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new SCHET_SUM(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new SCHET_SUM(DataName);
		}

		public GuidField SchetSumID
		{
			get { return (GuidField)Fields[aSchetSumID]; }
		}

		public DecimalField SUMMAV
		{
			get { return (DecimalField)Fields[aSUMMAV]; }
		}

		public DecimalField SUMMAP
		{
			get { return (DecimalField)Fields[aSUMMAP]; }
		}

		public DecimalField SANK_MEK
		{
			get { return (DecimalField)Fields[aSANK_MEK]; }
		}

		public DecimalField SANK_MEE
		{
			get { return (DecimalField)Fields[aSANK_MEE]; }
		}

		public DecimalField SANK_EKMP
		{
			get { return (DecimalField)Fields[aSANK_EKMP]; }
		}

		/// <summary>
		/// A null apartment uses BaseObject's static factory, otherwise the apartment's; the result
		/// is cast to SCHET_SUM.
		/// </summary>
		public static SCHET_SUM GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) return (SCHET_SUM)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			else return (SCHET_SUM)apartment.GetInstance(_Entity, isNew);
		}

		public static SCHET_SUM GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null) return (SCHET_SUM)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			else return (SCHET_SUM)apartment.GetInstance(_Entity, primaryKey);
		}
		/// <summary>
		/// Setting stores the given SCHET in the field's Value; reading returns null when it is
		/// unset.
		/// </summary>
		public SCHET Schet
		{
			get { return (SCHET)Fields[pSchet].Value; }
			set { Fields[pSchet].Value = value; }
		}

		#region Валидация

		#region GetRequiredAttributes

		/// <summary>
		/// Path steps over this class's keys; sipSchet starts a path through the SCHET reference.
		/// </summary>
		public static readonly StepString siaSchetSumID      = new StepString(aSchetSumID     ); //Системный идентификатор
		public static readonly StepString siaSUMMAV          = new StepString(aSUMMAV         ); //Сумма выставленная
		public static readonly StepString siaSUMMAP          = new StepString(aSUMMAP         ); //Стомость к оплате
		public static readonly StepString siaSANK_MEK        = new StepString(aSANK_MEK       ); //Сумма финансовых санкций за дефекты оказания медицинской помощи, выявленных при проведении контроля объёмов, сроков, качества и условий предоставления медицинской помощи (ст. 40, п. 6 ст. 41 ФОМС)
		public static readonly StepString siaSANK_MEE        = new StepString(aSANK_MEE       ); //Сумма санкций по результатам проведения медико-экономического контроля
		public static readonly StepString siaSANK_EKMP       = new StepString(aSANK_EKMP      ); //Сумма санкций по результатам проведения экспертизы качества медицинской помощи
		public static readonly StepString sipSchet           = new StepString(pSchet          );

		#endregion GetRequiredAttributes

		#endregion Валидация
	}
}
