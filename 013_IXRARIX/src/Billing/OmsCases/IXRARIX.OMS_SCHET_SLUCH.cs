using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;



namespace Billing.OmsCases
{
	/// <summary>
	/// Тип данных "счет за случай" (IXRARIX.OMS_SCHET_SLUCH) для оплаты медицинской помощи по ОМС.
	/// </summary>
	[Serializable]
	public class OmsCase : Insurance.Claims.AccountCase
	{				
	#region "Constructors & initializers" 
		/// <summary>
		/// Конструктор без параметров.
		/// </summary>
		public OmsCase()
            : base("IXRARIX.OMS_SCHET_SLUCH")
		{
			
			
			// Each constructor assigns syncRoot, including the serialization constructor.
			// ReadField locks on this object, so every way of creating an instance must set it
			// before any field is read.
			syncRoot = new Object();
			
		}

		/// <summary>
		/// Конструктор с указанием имени типа данных. Не следует вызывать напрямую.
		/// </summary>
		/// <param name="DataName">Имя типа данных.</param>
		protected OmsCase(string DataName)
            : base(DataName)
		{
			
			
			syncRoot = new Object();
			
		}

		/// <summary>
		/// Конструктор по данным объекта. Не следует вызывать напрямую.
		/// </summary>
		/// <param name="od">Описание типа объекта</param>
		/// <param name="apartment">Сессия, в которой создается объект</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected OmsCase(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue)
		{
			
			
			syncRoot = new Object();
			
		}

		/// <summary>
		/// Конструктор по SerializationInfo. Не следует вызывать напрямую.
		/// </summary>
		/// <param name="info">SerializationInfo объекта</param>
		/// <param name="context">Контекст сериализации</param>
		protected OmsCase(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
			
			
			// A deserialized instance also gets a fresh lock object of its own.
			syncRoot = new Object();
			
		}
        #endregion

    #region "Methods"
		
		/// <summary>
		/// Создание нового объекта этого типа данных.
		/// </summary>
		/// <param name="od">Описание типа объекта</param>
		/// <param name="session">Сессия, в которой создается объект</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Новый экземпляр объекта этого типа</returns>
		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition od, Domain.Session session, object pkValue)
		{
			// Session-bound instances are created through the object-definition constructor, which
			// carries the primary key.
			return new OmsCase(od, session, pkValue);
		}

		/// <summary>
		/// Метод создает новый экземпляр объекта этого типа данных.
		/// </summary>
		/// <returns>новый объект этого типа</returns>
		protected override EntityModels.EntityInstance CloneEntity()
		{
			// The clone is created with this instance's data name rather than the fixed type name.
			// A type built through the DataName constructor keeps its own name when cloned.
			return new OmsCase(Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Значение поля PODR.
		/// </summary>
		public TextValue Department()
		{
			// Field names are matched as plain text, so each literal must match the stored name.
			// The same names are kept in the static key fields at the end of the class.
			return (TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PODR");
		}


		/// <summary>
		/// Значение поля LPU_1.
		/// </summary>
		public TextValue HealthFacilityCode()
		{
			return (TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LPU_1");
		}


		/// <summary>
		/// Значение поля IDDOKT.
		/// </summary>
		public TextValue DocumentId()
		{
			return (TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IDDOKT");
		}


		/// <summary>
		/// Значение поля OS_SLUCH.
		/// </summary>
		public TextValue MedicalCases()
		{
			return (TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OS_SLUCH");
		}


		/// <summary>
		/// Значение поля IsSmoMEE.
		/// </summary>
		public FlagValue IsInsurerMee()
		{
			return (FlagValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsSmoMEE");
		}


		/// <summary>
		/// Значение поля IsSmoEKMP.
		/// </summary>
		public FlagValue IsInsurerEkmp()
		{
			return (FlagValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsSmoEKMP");
		}


		/// <summary>
		/// Расчетная стоимость случая.
		/// </summary>
		public MoneyValue RealPrice()
		{
			// The cast to MoneyValue assumes RealPrice is stored as a money field. A different
			// stored type would fail at this cast.
			return (MoneyValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "RealPrice");
		}


		/// <summary>
		/// Значение поля SANK_MEK_REC.
		/// </summary>
		public MoneyValue SanctionMekRecord()
		{
			return (MoneyValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SANK_MEK_REC");
		}


		/// <summary>
		/// Значение поля SANK_MEE_REC.
		/// </summary>
		public MoneyValue SanctionMeeRecord()
		{
			return (MoneyValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SANK_MEE_REC");
		}


		/// <summary>
		/// Значение поля SANK_EKMP_REC.
		/// </summary>
		public MoneyValue SanctionEkmpRecord()
		{
			return (MoneyValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SANK_EKMP_REC");
		}


		/// <summary>
		/// Значение поля SANK_IT_REC.
		/// </summary>
		public MoneyValue SanctionItRecord()
		{
			return (MoneyValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SANK_IT_REC");
		}


		/// <summary>
		/// Значение поля SUMP_REC.
		/// </summary>
		public MoneyValue PaymentRecord()
		{
			return (MoneyValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SUMP_REC");
		}


		/// <summary>
		/// Значение поля TAL_P.
		/// </summary>
		public DateValue VoucherPlan()
		{
			return (DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TAL_P");
		}


		/// <summary>
		/// Значение поля VBR.
		/// </summary>
		public FlagValue VbrFlag()
		{
			return (FlagValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "VBR");
		}


		/// <summary>
		/// Значение поля P_OTK.
		/// </summary>
		public FlagValue DeviationCode()
		{
			return (FlagValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "P_OTK");
		}


		/// <summary>
		/// Значение поля DS1_PR.
		/// </summary>
		public FlagValue MainDiagnosisSign()
		{
			return (FlagValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DS1_PR");
		}


		/// <summary>
		/// Значение поля TAL_NUM.
		/// </summary>
		public TextValue VoucherNumber()
		{
			return (TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TAL_NUM");
		}


		/// <summary>
		/// Значение поля IsSmoMEK.
		/// </summary>
		public FlagValue IsInsurerMek()
		{
			return (FlagValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsSmoMEK");
		}


		/// <summary>
		/// Значение поля PR_D_N.
		/// </summary>
		public CodeValue DispensaryRegistration()
		{
			return (CodeValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PR_D_N");
		}


		/// <summary>
		/// Цель посещения.
		/// </summary>
		public CodeValue VisitPurpose()
		{
			return (CodeValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CEL");
		}


		/// <summary>
		/// Значение поля P_PER.
		/// </summary>
		public Ixrarix.SluchEntranceTypes.SluchEntranceType PersonRecord()
		{
			// The stored P_PER value goes through the value converter before the cast to the entry
			// type. The getter and setter below must keep using the same field name.
			return (Ixrarix.SluchEntranceTypes.SluchEntranceType)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "P_PER"));
		}

		public void SetPersonRecord(Ixrarix.SluchEntranceTypes.SluchEntranceType value)
		{
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "P_PER"), value);
		}


		/// <summary>
		/// Обратная ссылка на удерживаемый файл-заказчик.
		/// </summary>
		public SchetSluch.SchetSluch2 HeldCaseRecord()
		{
			// The storage field name is spelled "HoldedMtrSchetSluch", and it must match the
			// stored name exactly.
			return (SchetSluch.SchetSluch2)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HoldedMtrSchetSluch"));
		}

		public void SetHeldCaseRecord(SchetSluch.SchetSluch2 value)
		{
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HoldedMtrSchetSluch"), value);
		}


		/// <summary>
		/// Обратная ссылка на запись РЭМЭК.
		/// </summary>
		public Invoicing.Items.RemarkItem RemarkItem()
		{
			// The storage field name is spelled "RemekItem", and it must match the stored name
			// exactly.
			return (Invoicing.Items.RemarkItem)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "RemekItem"));
		}

		public void SetRemarkItem(Invoicing.Items.RemarkItem value)
		{
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "RemekItem"), value);
		}


		/// <summary>
		/// Значение поля SmoActItems.
		/// </summary>
		public EntityCollection ActItems()
		{
			// The collection returned is the stored field itself, not a copy built here.
			return (EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoActItems");
		}


		/// <summary>
		/// Значение поля NAZR.
		/// </summary>
		public EntityCollection Referrals()
		{
			return (EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NAZR");
		}


		/// <summary>
		/// Значение поля NAZ_SP.
		/// </summary>
		public EntityCollection SpecialistReferrals()
		{
			return (EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NAZ_SP");
		}


		/// <summary>
		/// Значение поля NAZ_V.
		/// </summary>
		public EntityCollection ReferralsV()
		{
			return (EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NAZ_V");
		}


		/// <summary>
		/// Значение поля NAZ_PMP.
		/// </summary>
		public EntityCollection ReferralsPmp()
		{
			return (EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NAZ_PMP");
		}


		/// <summary>
		/// Значение поля NAZ_PK.
		/// </summary>
		public EntityCollection ReferralsPk()
		{
			return (EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NAZ_PK");
		}


		/// <summary>
		/// Значение поля SchetSluchLss.
		/// </summary>
		public EntityCollection CaseLss()
		{
			return (EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluchLss");
		}


		/// <summary>
		/// Значение поля Kslps.
		/// </summary>
		public EntityCollection CaseKslp()
		{
			return (EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Kslps");
		}


		/// <summary>
		/// Значение поля MtrSchetSluchs.
		/// </summary>
		public EntityCollection CaseMtrs()
		{
			return (EntityCollection)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MtrSchetSluchs");
		}

		
		/// <summary>
		/// Метод создает новый объект этого типа данных.
		/// </summary>
		/// <param name="f">Флаг, передаваемый при создании объекта.</param>
		/// <param name="s">Сессия, в которой создается объект</param>
		/// <returns>Новый объект этого типа данных</returns>
		public static OmsCase Create(bool f = true, Domain.Session s = null)
		{
			// Without a session the object is made by the factory. With a session it is created
			// inside that session.
			if (s == null)
			{
				return (OmsCase)(object)Runtime2.EntityFactory.Create("IXRARIX.OMS_SCHET_SLUCH", f);
			}
			
			return (OmsCase)(object)Runtime2.EntityLoader.Create(s, "IXRARIX.OMS_SCHET_SLUCH", f);
		}

		/// <summary>
		/// Метод получает объект этого типа данных по значению первичного ключа.
		/// </summary>
		/// <param name="f">Значение первичного ключа.</param>
		/// <param name="s">Сессия, в которой производится поиск</param>
		/// <returns>Объект этого типа данных</returns>
		public static OmsCase Create(object f, Domain.Session s = null)
		{
			// Without a session the key is resolved through the creator. With a session it is
			// searched for within that session.
			if (s == null)
			{
				return (OmsCase)(object)Runtime2.EntityCreator.Get("IXRARIX.OMS_SCHET_SLUCH", f);
			}
			
			return (OmsCase)(object)Runtime2.EntityFinder.Find(s, "IXRARIX.OMS_SCHET_SLUCH", f);
		}
		#endregion 
		
		
		#region "Custom part for methods"
		
		/// <summary>
		/// This is a per-instance lock object used only by ReadField. It is not static, so separate
		/// instances do not block each other.
		/// </summary>
		private Object syncRoot;
		
		
		/// <summary>
		/// Чтение значения поля. Для поля 'USLCODES' значение собирается из кодов услуг через запятую.
		/// </summary>
		/// <param name="f">Читаемое поле.</param>
		/// <param name="s">Имя поля.</param>
		protected override void ReadField(FieldContext f, FieldNames.FieldName s)
		{
			// The lock spans both the computed USLCODES branch and the base reader, so concurrent
			// reads of any field on the same instance run one at a time. The lock is always
			// released in the finally block, including after the early return.
			object _lock = syncRoot;
			Runtime2.SyncHelper.Enter(_lock);
			try
			{
				// USLCODES is not read from storage. Its value is rebuilt from the case's service
				// codes on every read, and the base reader is skipped for it.
				if ((Runtime2.TextComparer.AreEqual(Runtime2.NameConverter.ToText(Runtime2.FieldNameReader.GetFieldName(f)), "USLCODES") == true))
				{
					StringBuilder codesString = new StringBuilder();
					// This counts only the codes actually appended, not the services visited. The
					// separator therefore depends on it rather than on the loop position.
					int itemcount = 0;
					IEnumerator<EntityModels.EntityInstance> enumerator = Runtime2.EnumerableHelper.GetEnumerator(Runtime2.CaseAccessor.GetServiceCodes(this));
					try
					{
						while (Runtime2.EnumeratorHelper.MoveNext(enumerator))
						{
							Invoicing.Services.InvoiceService _temp = (Invoicing.Services.InvoiceService)enumerator.Current;
							// Services with an empty code are skipped entirely and add no
							// separator. For codes "A", empty and "B" the result is "A, B", not
							// "A, , B".
							if ((Runtime2.ValueChecker.IsEmpty(Runtime2.ServiceAccessor.GetCode(_temp)) != true))
							{
								// The separator goes before every appended code except the first,
								// so the text never starts or ends with ", ". With no services, or
								// only empty codes, the field is set to an empty string.
								if (itemcount > 0)
								{
									Runtime2.TextAppender.Append(codesString, ", ");
								}
								itemcount = (itemcount + 1);
								Runtime2.TextAppender.Append(codesString, Runtime2.StringFormatter.Format(Runtime2.ServiceAccessor.GetCode(_temp)));
							}
						}
					}
					finally
					{
						// The enumerator is disposed even if reading a code or appending text
						// throws part way through the loop.
						if (enumerator != null)
						{
							Runtime2.DisposableHelper.Dispose(enumerator);
						}
					}
					Runtime2.ValueWriter.SetValue(f, Runtime2.BuilderConverter.ToText(codesString));
					// This return stops the base reader from overwriting the value just built for
					// USLCODES.
					return;
				}
				
				// Every field other than USLCODES is read by the base logic while the lock is
				// still held.
				Runtime2.BaseFieldReader.ReadField(this, f, s);
			}
			finally
			{
				Runtime2.SyncHelper.Exit(_lock);
			}
		}

		/// <summary>
		/// Построение параметров проверки объекта.
		/// </summary>
		/// <param name="f">Контекст проверки</param>
		/// <returns>Результат построения.</returns>
		public override ValidationResult BuildValidation(ValidationContext f)
		{
			ValidationResult res = Runtime2.BaseValidation.Build(this, f);
			// The extra column sets are added only when the validation context is an archive rule.
			// Other contexts get the base result unchanged.
			if ((f is ArchiveRule) == true)
			{
				// The first set pairs the invoice link key with the invoice record key. The second
				// adds the invoice link key by itself.
				Runtime2.PropertyAdder.Add(res, new ColumnSet(new ParameterValue[] {Insurance.Claims.AccountCase.InvoiceLinkKey, InsuranceClaimsExport.InvoiceRecord.InvoiceKey}));
				Runtime2.PropertyAdder.Add(res, new ColumnSet((KeyAttributeInfo)Insurance.Claims.AccountCase.InvoiceLinkKey));
			}
			
			return res;
		}

		/// <summary>
		/// Настройка привязки объекта.
		/// </summary>
		/// <param name="context">Контекст изменений</param>
		/// <param name="owner">Связанный объект</param>
		/// <param name="name">Имя</param>
		/// <param name="change">Сведения об изменении</param>
		public override void ConfigureBinding(ChangeContext context, EntityModels.EntityInstance owner, string name, ChangeInfo change)
		{
			// Base binding setup runs first, and only then are the Editable and Deletable markers
			// registered in the same change context.
			Runtime2.EntityInitializer.Configure(this, context, owner, name, change);
			Runtime2.FieldRegistry.Register(context, EntityModels.EntityInstance.Editable);
			Runtime2.FieldRegistry.Register(context, EntityModels.EntityInstance.Deletable);
		}

		/// <summary>
		/// Связанная форма медицинской организации.
		/// </summary>
		public Medical.OrgRegistry.MedicalOrgForm GetRelation()
		{
			// The organisation form is resolved through the pair of the organisation link key and
			// the accomplished-case key.
			return (Medical.OrgRegistry.MedicalOrgForm) Runtime2.RelationResolver.Resolve(this, new ColumnSet(new ParameterValue[] {Insurance.Claims.AccountCase.OrgLinkKey, Medical.Billing.AccomplishedCaseInvoice.CaseKey}));
		}

		/// <summary>
		/// Обратная ссылка на файл-заказчик.
		/// </summary>
		public SchetSluch.SchetSluch2 GetHeldCase()
		{
			// This reads the MtrSchetSluch back-reference. HeldCaseRecord and SetHeldCaseRecord
			// use the separate HoldedMtrSchetSluch field, so the two can point to different
			// records.
			return (SchetSluch.SchetSluch2)Runtime2.BackrefReader.Read(this, MtrSchetSluchKey);
		}

		#endregion
		/// <summary>
		/// Имя поля PODR.
		/// </summary>
		public readonly static FieldNames.FieldName PodrKey = new FieldNames.FieldName("PODR");

		/// <summary>
		/// Имя поля LPU_1.
		/// </summary>
		public readonly static FieldNames.FieldName LpuKey = new FieldNames.FieldName("LPU_1");

		/// <summary>
		/// Имя поля IDDOKT.
		/// </summary>
		public readonly static FieldNames.FieldName DocumentIdKey = new FieldNames.FieldName("IDDOKT");

		/// <summary>
		/// Имя поля OS_SLUCH.
		/// </summary>
		public readonly static FieldNames.FieldName MedicalCasesKey = new FieldNames.FieldName("OS_SLUCH");

		/// <summary>
		/// Имя поля IsSmoMEE.
		/// </summary>
		public readonly static FieldNames.FieldName IsInsurerMeeKey = new FieldNames.FieldName("IsSmoMEE");

		/// <summary>
		/// Имя поля IsSmoEKMP.
		/// </summary>
		public readonly static FieldNames.FieldName IsInsurerEkmpKey = new FieldNames.FieldName("IsSmoEKMP");

		/// <summary>
		/// Имя поля RealPrice.
		/// </summary>
		public readonly static FieldNames.FieldName RealPriceKey = new FieldNames.FieldName("RealPrice");

		/// <summary>
		/// Имя поля SANK_MEK_REC.
		/// </summary>
		public readonly static FieldNames.FieldName SanctionMekRecordKey = new FieldNames.FieldName("SANK_MEK_REC");

		/// <summary>
		/// Имя поля SANK_MEE_REC.
		/// </summary>
		public readonly static FieldNames.FieldName SanctionMeeRecordKey = new FieldNames.FieldName("SANK_MEE_REC");

		/// <summary>
		/// Имя поля SANK_EKMP_REC.
		/// </summary>
		public readonly static FieldNames.FieldName SanctionEkmpRecordKey = new FieldNames.FieldName("SANK_EKMP_REC");

		/// <summary>
		/// Имя поля SANK_IT_REC.
		/// </summary>
		public readonly static FieldNames.FieldName SanctionItRecordKey = new FieldNames.FieldName("SANK_IT_REC");

		/// <summary>
		/// Имя поля SUMP_REC.
		/// </summary>
		public readonly static FieldNames.FieldName PaymentRecordKey = new FieldNames.FieldName("SUMP_REC");

		/// <summary>
		/// Имя поля TAL_P.
		/// </summary>
		public readonly static FieldNames.FieldName VoucherPlanKey = new FieldNames.FieldName("TAL_P");

		/// <summary>
		/// Имя поля VBR.
		/// </summary>
		public readonly static FieldNames.FieldName VbrFlagKey = new FieldNames.FieldName("VBR");

		/// <summary>
		/// Имя поля P_OTK.
		/// </summary>
		public readonly static FieldNames.FieldName DeviationCodeKey = new FieldNames.FieldName("P_OTK");

		/// <summary>
		/// Имя поля DS1_PR.
		/// </summary>
		public readonly static FieldNames.FieldName MainDiagnosisSignKey = new FieldNames.FieldName("DS1_PR");

		/// <summary>
		/// Имя поля TAL_NUM.
		/// </summary>
		public readonly static FieldNames.FieldName VoucherNumberKey = new FieldNames.FieldName("TAL_NUM");

		/// <summary>
		/// Имя поля IsSmoMEK.
		/// </summary>
		public readonly static FieldNames.FieldName IsInsurerMekKey = new FieldNames.FieldName("IsSmoMEK");

		/// <summary>
		/// Имя поля PR_D_N.
		/// </summary>
		public readonly static FieldNames.FieldName DispensaryRegistrationKey = new FieldNames.FieldName("PR_D_N");

		/// <summary>
		/// Цель посещения.
		/// </summary>
		public readonly static FieldNames.FieldName VisitPurposeKey = new FieldNames.FieldName("CEL");
		/// <summary>
		/// These are the names of the NPR_MO and MoDivision fields. They have no accessor methods
		/// in this class.
		/// </summary>
		public readonly static FieldNames.FieldName ReferringOrgKey = new FieldNames.FieldName("NPR_MO");
		public readonly static FieldNames.FieldName ReferringDivisionKey = new FieldNames.FieldName("MoDivision");
		/// <summary>
		/// Имя поля RSLT_D.
		/// </summary>
		public readonly static FieldNames.FieldName ResultKey = new FieldNames.FieldName("RSLT_D");

		/// <summary>
		/// Имя поля P_PER.
		/// </summary>
		public readonly static FieldNames.FieldName PersonKey = new FieldNames.FieldName("P_PER");

		/// <summary>
		/// Обратная ссылка на файл-заказчик.
		/// </summary>
		public readonly static FieldNames.FieldName MtrSchetSluchKey = new FieldNames.FieldName("MtrSchetSluch");

		/// <summary>
		/// Обратная ссылка на удерживаемый файл-заказчик.
		/// </summary>
		public readonly static FieldNames.FieldName HeldMtrSchetSluchKey = new FieldNames.FieldName("HoldedMtrSchetSluch");

		/// <summary>
		/// Обратная ссылка на запись РЭМЭК.
		/// </summary>
		public readonly static FieldNames.FieldName RemarkItemKey = new FieldNames.FieldName("RemekItem");

		/// <summary>
		/// Имя поля SmoActItems.
		/// </summary>
		public readonly static FieldNames.FieldName ActItemsKey = new FieldNames.FieldName("SmoActItems");

		/// <summary>
		/// Имя поля NAZR.
		/// </summary>
		public readonly static FieldNames.FieldName ReferralsKey = new FieldNames.FieldName("NAZR");

		/// <summary>
		/// Имя поля NAZ_SP.
		/// </summary>
		public readonly static FieldNames.FieldName SpecialistReferralsKey = new FieldNames.FieldName("NAZ_SP");

		/// <summary>
		/// Имя поля NAZ_V.
		/// </summary>
		public readonly static FieldNames.FieldName ReferralsVKey = new FieldNames.FieldName("NAZ_V");

		/// <summary>
		/// Имя поля NAZ_PMP.
		/// </summary>
		public readonly static FieldNames.FieldName ReferralsPmpKey = new FieldNames.FieldName("NAZ_PMP");

		/// <summary>
		/// Имя поля NAZ_PK.
		/// </summary>
		public readonly static FieldNames.FieldName ReferralsPkKey = new FieldNames.FieldName("NAZ_PK");

		/// <summary>
		/// Имя поля SchetSluchLss.
		/// </summary>
		public readonly static FieldNames.FieldName CaseLssKey = new FieldNames.FieldName("SchetSluchLss");

		/// <summary>
		/// Имя поля Kslps.
		/// </summary>
		public readonly static FieldNames.FieldName CaseKslpKey = new FieldNames.FieldName("Kslps");

		/// <summary>
		/// Имя поля MtrSchetSluchs.
		/// </summary>
		public readonly static FieldNames.FieldName CaseMtrsKey = new FieldNames.FieldName("MtrSchetSluchs");

		/// <summary>
		/// Имя поля USLCODES.
		/// </summary>
		public readonly static FieldNames.FieldName UslCodesKey = new FieldNames.FieldName("USLCODES");
	}
}
