/*
 * Defines the persistent complaint item entity stored under the data name IXRARIX.COMPLAINT_ITEM,
 * exposing its columns as typed accessor methods and enforcing its business rules. Every accessor
 * looks up a field by its column name in Runtime2.EntityAccess.GetFields(this). Scalar fields are
 * only read here, while reference fields are converted to entities and also get setters. LoadItem
 * and LoadItemByKey create or fetch instances, either without a session or inside a given
 * Domain.Session, and the overrides supply the instance, copy and initialization hooks. BuildRules
 * declares required fields and dependency paths, and Validate adds cross-field checks on dates,
 * repayment data, initiator, resolve way and priority uniqueness.
 */
namespace App.Complaints2 {
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Serializable, so the protected SerializationInfo constructor below must stay for the base
    /// class to rebuild instances.
    /// </summary>
    [Serializable]
    public class ComplaintItem :
       Common.Data.PersistentObjectBase
    {
       /// <summary>
       /// Each key names one column of IXRARIX.COMPLAINT_ITEM. The accessor methods repeat the same
       /// names as string literals rather than using these keys, so renaming a column means
       /// changing both the key and the literal.
       /// </summary>
       public static readonly FieldNames.FieldName ComplaintItemIdKey = new FieldNames.FieldName("ComplaintItemID");
       public static readonly FieldNames.FieldName DateBeginKey = new FieldNames.FieldName("DateBegin");
       public static readonly FieldNames.FieldName DateEndKey = new FieldNames.FieldName("DateEnd");
       public static readonly FieldNames.FieldName TextKey = new FieldNames.FieldName("Text");
       public static readonly FieldNames.FieldName ActionsKey = new FieldNames.FieldName("Actions");
       public static readonly FieldNames.FieldName ConsiderationDateKey = new FieldNames.FieldName("ConsiderationDate");
       public static readonly FieldNames.FieldName RepayDateKey = new FieldNames.FieldName("RepayDate");
       public static readonly FieldNames.FieldName RepaySumKey = new FieldNames.FieldName("RepaySum");
       public static readonly FieldNames.FieldName PriorityKey = new FieldNames.FieldName("Priority");
       public static readonly FieldNames.FieldName IsDispKey = new FieldNames.FieldName("IsDisp");
       public static readonly FieldNames.FieldName MoralPayKey = new FieldNames.FieldName("MoralPay");
       /// <summary>
       /// The column name is upper case ("SUM_VOZM") while the key and accessor are SumVozm.
       /// UslOkKey, VidMpKey and ProfileMpKey follow the same pattern, and the literals must match
       /// the column names, not the member names.
       /// </summary>
       public static readonly FieldNames.FieldName SumVozmKey = new FieldNames.FieldName("SUM_VOZM");
       public static readonly FieldNames.FieldName IsRefusalDrugsKey = new FieldNames.FieldName("IsRefusalDrugs");
       public static readonly FieldNames.FieldName NoteKey = new FieldNames.FieldName("Note");
       public static readonly FieldNames.FieldName StatusKey = new FieldNames.FieldName("Status");
       public static readonly FieldNames.FieldName ResultKey = new FieldNames.FieldName("Result");
       public static readonly FieldNames.FieldName JustificationKey = new FieldNames.FieldName("Justification");
       public static readonly FieldNames.FieldName ResolveWayKey = new FieldNames.FieldName("ResolveWay");
       public static readonly FieldNames.FieldName RepayOrgKey = new FieldNames.FieldName("RepayOrg");
       public static readonly FieldNames.FieldName UslOkKey = new FieldNames.FieldName("USL_OK");
       public static readonly FieldNames.FieldName ComplaintOrganizationKey = new FieldNames.FieldName("ComplaintOrganization");
       public static readonly FieldNames.FieldName ComplaintReasonKey = new FieldNames.FieldName("ComplaintReason");
       public static readonly FieldNames.FieldName InitiatorKey = new FieldNames.FieldName("Initiator");
       public static readonly FieldNames.FieldName VidMpKey = new FieldNames.FieldName("VID_MP");
       public static readonly FieldNames.FieldName ProfileMpKey = new FieldNames.FieldName("PROFILE_MP");
       /// <summary>
       /// Names a collection-valued field, read through ComplaintItemSais() as an EntityCollection
       /// rather than a single value.
       /// </summary>
       public static readonly FieldNames.FieldName ComplaintItemSaisKey = new FieldNames.FieldName("ComplaintItemSais");
        
       //< Constructors
       public ComplaintItem():
          base(@"IXRARIX.COMPLAINT_ITEM")
       {
       }
       
       /// <summary>
       /// Takes an explicit data name. CreateCopy uses it to build a new instance under the same
       /// data name as the object being copied.
       /// </summary>
       protected ComplaintItem(string /*!*/ DataName) 
          : base(DataName) {}
       
       /// <summary>
       /// Used by CreateInstance when the framework materializes a row for a given definition,
       /// session and primary key value.
       /// </summary>
       protected ComplaintItem(Data2.ObjectDefinition /*!*/ od, Domain.Session /*!*/ apartment, object pkValue) 
          : base(od, apartment, pkValue) {}
       
       /// <summary>
       /// Deserialization constructor that hands the stream straight to the base class.
       /// </summary>
       protected ComplaintItem(SerializationInfo info, StreamingContext context)
          : base(info, context) {}
       //>
       
       //< Auto generated methods
       protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
       {
          // Overridden so that instances the framework materializes are ComplaintItem objects,
          // which the casts in LoadItem and LoadItemByKey rely on.
          return new ComplaintItem(definition, session, pkValue);
       }

       protected override EntityModels.EntityInstance CreateCopy()
       {
          // Builds a fresh instance carrying this object's data name, obtained through
          // Runtime2.EntityHelper.GetDataName(this).
          return new ComplaintItem(Runtime2.EntityHelper.GetDataName(this));
       }
       
       // OOP Style For IXRARIX.COMPLAINT_ITEM
       [System.Runtime.CompilerServices.SpecialName]
       public Types.IdValue ComplaintItemId()
       {
          // A direct cast, so a field value of another type throws InvalidCastException, while a
          // null value is returned as null. All the scalar accessors below behave the same way.
          return (Types.IdValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "ComplaintItemID");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public DateValues.DateValue DateBegin()
       {
          return (DateValues.DateValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "DateBegin");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public DateValues.DateValue DateEnd()
       {
          return (DateValues.DateValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "DateEnd");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public TextValues.TextValue Text()
       {
          return (TextValues.TextValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "Text");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public TextValues.TextValue Actions()
       {
          return (TextValues.TextValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "Actions");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public DateValues.DateValue ConsiderationDate()
       {
          return (DateValues.DateValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "ConsiderationDate");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public DateValues.DateValue RepayDate()
       {
          return (DateValues.DateValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "RepayDate");
       }

       /// <summary>
       /// Money-typed field. It is one of the three repayment fields that Validate requires to be
       /// either all empty or all filled.
       /// </summary>
       [System.Runtime.CompilerServices.SpecialName]
       public MoneyValues.MoneyValue RepaySum()
       {
          return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "RepaySum");
       }

       /// <summary>
       /// Read as a CodeValue here. Validate compares it with the priorities of the other items of
       /// the same complaint via CodeConverter.ToInt32.
       /// </summary>
       [System.Runtime.CompilerServices.SpecialName]
       public CodeValues.CodeValue Priority()
       {
          return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "Priority");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public FlagValues.FlagValue IsDisp()
       {
          return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "IsDisp");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public MoneyValues.MoneyValue MoralPay()
       {
          return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "MoralPay");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public MoneyValues.MoneyValue SumVozm()
       {
          return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "SUM_VOZM");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public FlagValues.FlagValue IsRefusalDrugs()
       {
          return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "IsRefusalDrugs");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public TextValues.TextValue Note()
       {
          return (TextValues.TextValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "Note");
       }

       /// <summary>
       /// Status, Result, Justification, ResolveWay and RepayOrg are dictionary codes, typed
       /// DictionaryValues.CodeValue rather than the CodeValues.CodeValue used by Priority.
       /// </summary>
       [System.Runtime.CompilerServices.SpecialName]
       public DictionaryValues.CodeValue Status()
       {
          return (DictionaryValues.CodeValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "Status");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public DictionaryValues.CodeValue Result()
       {
          return (DictionaryValues.CodeValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "Result");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public DictionaryValues.CodeValue Justification()
       {
          return (DictionaryValues.CodeValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "Justification");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public DictionaryValues.CodeValue ResolveWay()
       {
          return (DictionaryValues.CodeValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "ResolveWay");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public DictionaryValues.CodeValue RepayOrg()
       {
          return (DictionaryValues.CodeValue)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "RepayOrg");
       }

       [System.Runtime.CompilerServices.SpecialName]
       public IxrarixMedicalTerms.MedicalTerm UslOk()
       {
          // Reference fields are read in two steps: the raw field value comes from FieldAccessor,
          // and ValueConverter.ToEntity turns it into the referenced entity before the cast.
          return (IxrarixMedicalTerms.MedicalTerm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "USL_OK"));
       }
       
       [System.Runtime.CompilerServices.SpecialName]
       public void SetUslOk(IxrarixMedicalTerms.MedicalTerm value)
       {
          // Writes into the same field object the getter reads, through ValueWriter.SetValue, so a
          // value set here is seen by UslOk() on the same instance.
          Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "USL_OK"), value);
       }

       [System.Runtime.CompilerServices.SpecialName]
       public ComplaintOrganizations.ComplaintOrganization ComplaintOrganization()
       {
          return (ComplaintOrganizations.ComplaintOrganization)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ComplaintOrganization"));
       }
       
       [System.Runtime.CompilerServices.SpecialName]
       public void SetComplaintOrganization(ComplaintOrganizations.ComplaintOrganization value)
       {
          // Changing the organization moves the item into another complaint's scope for the
          // priority-uniqueness check in Validate.
          Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ComplaintOrganization"), value);
       }

       [System.Runtime.CompilerServices.SpecialName]
       public ComplaintReasons.ComplaintReason ComplaintReason()
       {
          return (ComplaintReasons.ComplaintReason)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ComplaintReason"));
       }
       
       [System.Runtime.CompilerServices.SpecialName]
       public void SetComplaintReason(ComplaintReasons.ComplaintReason value)
       {
          Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ComplaintReason"), value);
       }

       [System.Runtime.CompilerServices.SpecialName]
       public App.Initiators.ComplaintInitiator Initiator()
       {
          return (App.Initiators.ComplaintInitiator)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Initiator"));
       }
       
       [System.Runtime.CompilerServices.SpecialName]
       public void SetInitiator(App.Initiators.ComplaintInitiator value)
       {
          // Validate makes Initiator and a ResolveWay code of 1 go together, so set them
          // consistently or validation fails on InitiatorKey.
          Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Initiator"), value);
       }

       [System.Runtime.CompilerServices.SpecialName]
       public IxrarixMedicalType.MedicalType VidMp()
       {
          return (IxrarixMedicalType.MedicalType)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "VID_MP"));
       }
       
       [System.Runtime.CompilerServices.SpecialName]
       public void SetVidMp(IxrarixMedicalType.MedicalType value)
       {
          Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "VID_MP"), value);
       }

       [System.Runtime.CompilerServices.SpecialName]
       public Profiles.Profile ProfileMp()
       {
          return (Profiles.Profile)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PROFILE_MP"));
       }
       
       [System.Runtime.CompilerServices.SpecialName]
       public void SetProfileMp(Profiles.Profile value)
       {
          Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PROFILE_MP"), value);
       }

       [System.Runtime.CompilerServices.SpecialName]
       public EntityCollections.EntityCollection ComplaintItemSais()
       {
          // Returns the collection field itself, not a copy made here.
          return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField((Runtime2.EntityAccess.GetFields(this)), "ComplaintItemSais");
       }

       /// <summary>
       /// With no session it calls EntityFactory.CreateNew. With a session it calls
       /// EntityLoader.CreateNew with that session. Both calls use the same data name and pass the
       /// initialize flag through unchanged.
       /// </summary>
       public static ComplaintItem LoadItem(bool initialize = true, Domain.Session session = null)
       {
          if (session == null)
          {
             // The cast succeeds because CreateInstance returns ComplaintItem for this data name.
             return (ComplaintItem)Runtime2.EntityFactory.CreateNew("IXRARIX.COMPLAINT_ITEM", initialize);
          }

          return (ComplaintItem)Runtime2.EntityLoader.CreateNew(session, "IXRARIX.COMPLAINT_ITEM", initialize);
       }
       
       /// <summary>
       /// Fetches by primary key: EntityCreator.GetByKey is used when no session is given,
       /// otherwise EntityFinder.GetByKey scoped to the session.
       /// </summary>
       public static ComplaintItem LoadItemByKey(object key, Domain.Session session = null)
       {
          if (session == null)
          {
             return (ComplaintItem)Runtime2.EntityCreator.GetByKey("IXRARIX.COMPLAINT_ITEM", key);
          }

          return (ComplaintItem)Runtime2.EntityFinder.GetByKey(session, "IXRARIX.COMPLAINT_ITEM", key);
       }
       
       protected override void Initialize()
       {
          // Defaults are applied first, and the code is written only after them.
          Runtime2.EntityDefaults.Apply(this);
          // Writes the code returned by ComplaintItemCodes.GetInitialCode for this item, passing 1
          // as the second argument.
          Runtime2.CodeWriter.SetCode(Runtime2.ComplaintItemCodes.GetInitialCode(this), 1);
       }

       public override RuleSets.ValidationResult BuildRules(RuleContexts.ValidationContext context)
       {
          // Starts from the base rule set, so the rules added below extend it rather than replace
          // it.
          RuleSets.ValidationResult rules = Runtime2.QueryBuilder.BuildBase(this, context);
          // The parameter type is RuleContexts.ValidationContext. The extra rules are added only
          // when the runtime object is a ValidationContexts.ValidationContext, and any other
          // context gets only the base rules.
          if (context is ValidationContexts.ValidationContext)
          {
             // НЕОТКЛЮЧАЕМЫЙ КОНТРОЛЬ
             Runtime2.MemberAppender.AddRequired(rules, ConsiderationDateKey);
             // Required even though Validate also compares it with ConsiderationDate and checks it
             // together with RepaySum and RepayOrg.
             Runtime2.MemberAppender.AddRequired(rules, RepayDateKey);
             // Required because the Initiator checks in Validate read ResolveWay, and that code
             // decides whether an initiator is allowed.
             Runtime2.MemberAppender.AddRequired(rules, ResolveWayKey);
             // ВЫРАЖЕНИЕ ЗАВИСИМОГО КОНТРОЛЯ
             Runtime2.PropertyAdder.AddDependency(rules, new Columns.ColumnSet(new Parameters.ParameterValue[]{InitiatorKey, App.Initiators.ComplaintInitiator.CodeKey}));
             // RepaySum and RepayOrg, together with RepayDate above, are the three fields that
             // Validate requires to be filled all together or left all empty.
             Runtime2.MemberAppender.AddRequired(rules, RepaySumKey);
             Runtime2.MemberAppender.AddRequired(rules, RepayOrgKey);
             // ВЫРАЖЕНИЕ ЗАВИСИМОГО КОНТРОЛЯ
             Runtime2.PropertyAdder.AddDependency(rules, new Columns.ColumnSet(new Parameters.ParameterValue[]{ComplaintOrganizationKey, ComplaintOrganizations.ComplaintOrganization.ComplaintKey, App.Complaints.Complaint.ComplaintOrganizationsKey, ComplaintOrganizations.ComplaintOrganization.ComplaintItemsKey, PriorityKey}));
          }

          // Returned to the caller even when the context is not a
          // ValidationContexts.ValidationContext, in which case it holds only the base rules.
          return rules;
       }
       
       protected override ValidationResults.ValidationResult Validate(ValidationContexts.ValidationContext context)
       {
          // Begins with the base validation result, and every check below appends to it. One call
          // can report several errors, including more than one on the same field.
          ValidationResults.ValidationResult 
             result = Runtime2.ValidationRunner.ValidateBase(this, context);

          //КОНТРОЛЬ ДАТЫ НАЧАЛА И ОКОНЧАНИЯ ЛЕЧЕНИЯ
          // ДАТА НАЧАЛА ЛЕЧЕНИЯ 
          //МЕНЬШЕ ИЛИ РАВНО ДАТА ОКОНЧАНИЯ ЛЕЧЕНИЯ
          if ((!Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemDates.GetDateBegin(this)) 
                && !Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemDates.GetDateEnd(this)) 
                && (Runtime2.DateComparer.IsGreater(Runtime2.DateConverter.ToDateTime(Runtime2.ComplaintItemDates.GetDateBegin(this)), 
                   Runtime2.DateConverter.ToDateTime(Runtime2.ComplaintItemDates.GetDateEnd(this))))))
          {
                // The same message is attached to both date fields so that both are flagged. For
                // example, DateBegin on the 10th and DateEnd on the 5th add two errors. If either
                // date is empty, no comparison is made.
                Runtime2.ValidationErrors.AddError(result, this, DateBeginKey, "Дата начала лечения не может быть больше даты завершения лечения");
                Runtime2.ValidationErrors.AddError(result, this, DateEndKey, "Дата начала лечения не может быть больше даты завершения лечения");
          }
          
          if ((!Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemDates.GetConsiderationDate(this)) 
                && !Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemDates.GetRepayDate(this)) 
                && (Runtime2.DateComparer.IsGreater(Runtime2.DateConverter.ToDateTime(Runtime2.ComplaintItemDates.GetConsiderationDate(this)), 
                   Runtime2.DateConverter.ToDateTime(Runtime2.ComplaintItemDates.GetRepayDate(this))))))
          {
                // Raised only when both dates are present and ConsiderationDate is later than
                // RepayDate. The error is attached to RepayDateKey only.
                Runtime2.ValidationErrors.AddError(result, this, RepayDateKey, "Дата возврата денежных средств не может быть меньше даты рассмотрения");
          }
          
          if (Runtime2.ComplaintItemInitiator.GetInitiator(this) != null)
          {
                // The || short-circuits, so ToInt32 is never called on an empty ResolveWay. An
                // initiator combined with an empty ResolveWay, or with any code other than 1, is
                // rejected.
                if (Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemCodes.GetResolveWay(this)) 
                      || Runtime2.CodeNumbers.ToInt32(Runtime2.ComplaintItemCodes.GetResolveWay(this)) != 1)
                {
                      Runtime2.ValidationErrors.AddError(result, this, InitiatorKey, "Это поле заполняется только в в случаях, разрешенных в судебном порядке");
                }
          }
          
          // True when the three repayment fields are mixed, neither all empty nor all filled. The
          // single & operators evaluate every IsEmpty call, but the result is the same as with &&.
          if (!(Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemCodes.GetRepayOrg(this)) 
                & Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemDates.GetRepayDate(this)) 
                & Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemMoney.GetRepaySum(this))) 
                && !(!Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemCodes.GetRepayOrg(this)) 
                   & !Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemDates.GetRepayDate(this)) 
                   & !Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemMoney.GetRepaySum(this))))
          {
                // Each empty field gets its own error. For example, with RepayOrg and RepaySum
                // filled and RepayDate empty, only RepayDateKey is flagged.
                if (Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemCodes.GetRepayOrg(this)))
                {
                      Runtime2.ValidationErrors.AddError(result, this, RepayOrgKey, "Это поле должно быть заполнено");
                }
                
                if (Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemDates.GetRepayDate(this)))
                {
                      Runtime2.ValidationErrors.AddError(result, this, RepayDateKey, "При возврате денежных средств дата должна быть указана");
                }
                
                if (Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemMoney.GetRepaySum(this)))
                {
                      Runtime2.ValidationErrors.AddError(result, this, RepaySumKey, "Это поле должно быть заполнено");
                }
          }
          
          // Guards every link of the chain from this item to its complaint before walking it, so
          // that a missing priority, organization or complaint skips the check instead of
          // dereferencing null.
          if (!Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemPriority.GetPriority(this)) 
                && Runtime2.ComplaintItemOrganization.GetComplaintOrganization(this) != null 
                && Runtime2.OrganizationComplaint.GetComplaint(Runtime2.ComplaintItemOrganization.GetComplaintOrganization(this)) != null)
          {
                // Walks every organization of the complaint, not only this item's own
                // organization, so priorities must be unique across all items of the complaint.
                foreach (ComplaintOrganizations.ComplaintOrganization organization in Runtime2.ComplaintOrganizationsAccess.GetComplaintOrganizations(Runtime2.OrganizationComplaint.GetComplaint(Runtime2.ComplaintItemOrganization.GetComplaintOrganization(this))))
                {
                      // The collection of items can include this item itself, which is why the
                      // next condition compares identifiers.
                      foreach (ComplaintItem item in Runtime2.ComplaintItemsAccess.GetComplaintItems(organization))
                      {
                            // Skips this item by comparing its Id with each other item's Id, then
                            // compares priorities as integers. For example, two items with
                            // priority code 2 in different organizations of the same complaint
                            // clash.
                            if (!Runtime2.IdComparer.AreEqual(Runtime2.ItemIdentity.GetId(this), Runtime2.ItemIdentity.ReadId(item)) 
                                  && Runtime2.CodeConverter.ToInt32(Runtime2.ComplaintItemPriority.GetPriority(this)) == Runtime2.CodeConverter.ToInt32(Runtime2.ComplaintItemPriority.ReadPriority(item)))
                            {
                                  Runtime2.ValidationErrors.AddError(result, this, PriorityKey, "Уже существует причина жалобы с таким приоритетом, укажите другой");
                                  // Leaves only the inner loop. The outer loop goes on with the
                                  // next organization, so a clash found in several organizations
                                  // can add the priority error more than once.
                                  break;
                            }
                      }
                }
          }
          
          // The converse of the check at the Initiator block above: a ResolveWay code of 1 with no
          // initiator is an error. Together the two checks mean that Initiator is set exactly when
          // ResolveWay is 1.
          if (!Runtime2.ValueChecks.IsEmpty(Runtime2.ComplaintItemCodes.GetResolveWay(this)) 
                && Runtime2.CodeNumbers.ToInt32(Runtime2.ComplaintItemCodes.GetResolveWay(this)) == 1 
                && Runtime2.ComplaintItemInitiator.GetInitiator(this) == null)
          {
                Runtime2.ValidationErrors.AddError(result, this, InitiatorKey, "При судебном разрешении обязательно указывать инициатора судебного разбирательства");
          }

          // Returns the accumulated result, which is unchanged from the base result when none of
          // the checks fail.
          return result;
       }
       //>
    }
}
