/*
 * Defines a persistent entity stored under the data name "IXRARIX.MEDICAL_REQUEST_ITEM". It
 * exposes its stored fields, references and child collections by looking each one up by string
 * name in the runtime field set. Instances come from CreateNew or GetById, each of which takes a
 * session-bound or a sessionless path, and new ones get zeroed money fields and false flags in
 * InitializeDefaults. BuildRecordSet adds columns for archive and coloring contexts, GetFieldColor
 * turns three flags and two collection counts into a color, and ComputeFieldValue fills three
 * computed fields, chiefly ExpertPay. Names, colors and contexts not handled here fall through to
 * the base runtime helpers.
 */
namespace MedicalRequests2
{
    using Archiving;
    using ChangeTracking;
    using Changes;
    using Coloring;
    using Collections;
    using Columns;
    using Common.Data;
    using Data2;
    using Doctors;
    using Domain;
    using EntityModels;
    using ExpertRecords;
    using FieldContexts;
    using FieldNames;
    using Medical;
    using Medical.Billing;
    using Medical.Descriptions;
    using MedicalActs;
    using MedicalRequests;
    using Parameters;
    using SmoActItems;
    using Staff;
    using Types;
    using Validation;
    using Validation.Results;
    using Values.Flags;
    using Values.Lookup;
    using Values.Money;
    using Values.Text;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public partial class MedicalRequestItem : PersistentObjectBase
    {
        /// <summary>
        /// Binds a new instance to the data name "IXRARIX.MEDICAL_REQUEST_ITEM"; CreateNew and
        /// GetById pass the same literal, so renaming it means changing all three places together.
        /// </summary>
        public MedicalRequestItem() : base("IXRARIX.MEDICAL_REQUEST_ITEM") { }

        /// <summary>
        /// Lets an instance carry a data name other than the default one; CreateCopy uses it so a
        /// copy keeps the data name of the instance it was made from.
        /// </summary>
        protected MedicalRequestItem(string DataName) : base(DataName) { }

        /// <summary>
        /// Used by CreateInstance when the runtime builds an instance for a given definition,
        /// session and primary key value.
        /// </summary>
        protected MedicalRequestItem(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Deserialization constructor; it hands the stored state to the base constructor so the
        /// restored object is still a MedicalRequestItem.
        /// </summary>
        protected MedicalRequestItem(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Overriding the factory makes instances built through it MedicalRequestItem objects
        /// rather than a base type, as the casts in CreateNew and GetById expect.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition od, Session session, object pkValue)
        {
            return new MedicalRequestItem(od, session, pkValue);
        }

        /// <summary>
        /// The copy is a fresh instance created with this instance's data name; this method itself
        /// sets none of the field values.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new MedicalRequestItem(Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// Every value property fetches its field from the runtime field set by the stored name
        /// string on each call and returns that field object, with no setter on the property; the
        /// string must match the stored name exactly, and it can differ from the property name in
        /// case, as MeeCost reads "MEEcost".
        /// </summary>
        public IdValue MedicalRequestItemId
        {
            get { return (IdValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalRequestItemID"); }
        }

        public MoneyValue MeeCost
        {
            get { return (MoneyValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MEEcost"); }
        }

        public MoneyValue EkmpCost
        {
            get { return (MoneyValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "EKMPcost"); }
        }

        public FlagValue IsMee
        {
            get { return (FlagValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "IsMEE"); }
        }

        public FlagValue IsEkmp
        {
            get { return (FlagValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "IsEKMP"); }
        }

        public TextValue MeeDescription
        {
            get { return (TextValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MEEDescription"); }
        }

        public TextValue EkmpDescription
        {
            get { return (TextValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "EKMPDescription"); }
        }

        public MoneyValue FineSum
        {
            get { return (MoneyValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "FineSum"); }
        }

        public MoneyValue SmoFineSum
        {
            get { return (MoneyValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "SMOFineSum"); }
        }

        public TextValue Comment
        {
            get { return (TextValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "Comment"); }
        }

        public TextValue SmoStrafOsn
        {
            get { return (TextValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "SmoStrafOsn"); }
        }

        public MoneyValue MeeMulct
        {
            get { return (MoneyValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MeeMulct"); }
        }

        public MoneyValue MeeRetention
        {
            get { return (MoneyValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MeeRetention"); }
        }

        public MoneyValue EkmpMulct
        {
            get { return (MoneyValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "EkmpMulct"); }
        }

        public MoneyValue EkmpRetention
        {
            get { return (MoneyValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "EkmpRetention"); }
        }

        /// <summary>
        /// Number is typed with Values.Codes.CodeValue written out in full, while FineType and the
        /// other code properties below use the unqualified CodeValue resolved through the using
        /// directives.
        /// </summary>
        public Values.Codes.CodeValue Number
        {
            get { return (Values.Codes.CodeValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "Number"); }
        }

        public MoneyValue MekCost
        {
            get { return (MoneyValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MEKcost"); }
        }

        public FlagValue IsMek
        {
            get { return (FlagValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "IsMEK"); }
        }

        public TextValue MekDescription
        {
            get { return (TextValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MEKDescription"); }
        }

        public TextValue ExpertConclusion
        {
            get { return (TextValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "ExpertConclusion"); }
        }

        public CodeValue FineType
        {
            get { return (CodeValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "FineType"); }
        }

        public CodeValue ExpertiseCoef
        {
            get { return (CodeValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "ExpertiseCoef"); }
        }

        public CodeValue DocCoef
        {
            get { return (CodeValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "DocCoef"); }
        }

        public CodeValue ReExpCompareResult
        {
            get { return (CodeValue)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "ReExpCompareResult"); }
        }

        /// <summary>
        /// Reference properties differ from the value properties above: the getter unwraps the
        /// stored field through ValueConverter into the related entity, and the setter writes the
        /// given entity back into the same field through ValueWriter.
        /// </summary>
        public MedicalRequest MedicalRequest
        {
            get { return (MedicalRequest)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalRequest")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalRequest"), value); }
        }

        public MedicalOrganizationDoctor LpuDoctor
        {
            get { return (MedicalOrganizationDoctor)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "LpuDoctor")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "LpuDoctor"), value); }
        }

        public MedicalAct MedicalActMee
        {
            get { return (MedicalAct)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalActMEE")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalActMEE"), value); }
        }

        public MedicalAct MedicalActEkmp
        {
            get { return (MedicalAct)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalActEKMP")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalActEKMP"), value); }
        }

        public ExpertEntity Expert
        {
            get { return (ExpertEntity)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "Expert")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "Expert"), value); }
        }

        public Worker Worker
        {
            get { return (Worker)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "Worker")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "Worker"), value); }
        }

        public AccomplishedCaseInvoice SchetSluchAccomplished
        {
            get { return (AccomplishedCaseInvoice)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "SchetSluchAccomplished")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "SchetSluchAccomplished"), value); }
        }

        public MedicalAct MedicalActMek
        {
            get { return (MedicalAct)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalActMEK")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalActMEK"), value); }
        }

        public SmoActItem SmoActItem
        {
            get { return (SmoActItem)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "SmoActItem")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "SmoActItem"), value); }
        }

        public MedicalDescription MedicalDescription
        {
            get { return (MedicalDescription)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalDescription")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalDescription"), value); }
        }

        /// <summary>
        /// Collection properties return the collection held in the field and have no setter.
        /// </summary>
        public EntityCollection MedicalErrors
        {
            get { return (EntityCollection)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalErrors"); }
        }

        /// <summary>
        /// The lookup goes by the string "MedicalReqestSubitems", not by the property name; the
        /// static constructor builds medicalRequestSubitemsColumn from the same spelling, so both
        /// must stay in step.
        /// </summary>
        public EntityCollection MedicalRequestSubitems
        {
            get { return (EntityCollection)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MedicalReqestSubitems"); }
        }

        /// <summary>
        /// As with the subitems, the field is read under the string "QaulityQuestionAnswers", which
        /// the static constructor also uses for qualityQuestionAnswersColumn.
        /// </summary>
        public EntityCollection QualityQuestionAnswers
        {
            get { return (EntityCollection)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "QaulityQuestionAnswers"); }
        }

        public EntityCollection MdEkmpFacts
        {
            get { return (EntityCollection)Runtime2.FieldAccessor.GetItem(Runtime2.EntityAccess.GetFields(this), "MDEKMPFacts"); }
        }

        /// <summary>
        /// With no session the item is created through EntityFactory, otherwise through
        /// EntityLoader bound to that session; initialize is passed on unchanged. The cast to
        /// object makes the null test a plain reference comparison that skips any == operator
        /// Session might define.
        /// </summary>
        public static MedicalRequestItem CreateNew(bool initialize = true, Session session = null)
        {
            if ((object)session == null)
            {
                return (MedicalRequestItem)Runtime2.EntityFactory.Create("IXRARIX.MEDICAL_REQUEST_ITEM", initialize);
            }

            return (MedicalRequestItem)Runtime2.EntityLoader.Create(session, "IXRARIX.MEDICAL_REQUEST_ITEM", initialize);
        }

        /// <summary>
        /// Same split as CreateNew: sessionless lookups go through EntityCreator and session-bound
        /// ones through EntityFinder, with id passed on as given.
        /// </summary>
        public static MedicalRequestItem GetById(object id, Session session = null)
        {
            if ((object)session == null)
            {
                return (MedicalRequestItem)Runtime2.EntityCreator.GetById("IXRARIX.MEDICAL_REQUEST_ITEM", id);
            }

            return (MedicalRequestItem)Runtime2.EntityFinder.GetById(session, "IXRARIX.MEDICAL_REQUEST_ITEM", id);
        }

        protected override void InitializeDefaults()
        {
            Runtime2.BaseInitializer.Initialize(this);
            // After the base initializer, three money fields are set to zero and three flags to
            // false; GetFieldColor reads the same three flags through the same readers, so on a
            // fresh item its flag tests all start false.
            Runtime2.MoneyWriter.SetAmount(Runtime2.MoneyFieldReader.GetFirst(this), decimal.Zero);
            Runtime2.MoneyWriter.SetAmount(Runtime2.MoneyFieldReader.GetSecond(this), decimal.Zero);
            Runtime2.MoneyWriter.SetAmount(Runtime2.MoneyFieldReader.GetThird(this), decimal.Zero);
            Runtime2.FlagWriter.SetFlag(Runtime2.FlagFieldReader.GetFirst(this), false);
            Runtime2.FlagWriter.SetFlag(Runtime2.FlagFieldReader.GetSecond(this), false);
            Runtime2.FlagWriter.SetFlag(Runtime2.FlagFieldReader.GetThird(this), false);
        }

        public override ValidationResult BuildRecordSet(ValidationContext context)
        {
            // Starts from the base record set and only adds to it; contexts other than ArchiveRule
            // and ColoredRecord get the base set unchanged.
            ValidationResult result = Runtime2.QueryBuilder.BuildBase(this, context);
            // Because this is an if/else-if chain, a context that is both an ArchiveRule and a
            // ColoredRecord gets only the archive additions.
            if (context is ArchiveRule)
            {
                // Each ColumnSet lists a path in order, starting at a reference column of this
                // item and stepping through columns of the related entities; this one runs from
                // MedicalRequest through its first column and a medical expertise folder property
                // to isReexpertiseName.
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestColumn, MedicalRequests.MedicalRequest.firstColumn, App.MedicalExpertise.MedicalExpertise2.medicalExpertiseFolderProperty, MedicalExpertiseFolderModel.MedicalExpertiseFolder.isReexpertiseName }));
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestColumn, MedicalRequests.MedicalRequest.secondColumn }));
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestColumn, MedicalRequests.MedicalRequest.thirdColumn }));
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestColumn, MedicalRequests.MedicalRequest.fourthColumn }));
                // Four paths start at SchetSluchAccomplished; the fourth continues through
                // AccountCase.linkColumn into MedicalError.firstColumn.
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { schetSluchAccomplishedColumn, AccomplishedCaseInvoice.firstColumn }));
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { schetSluchAccomplishedColumn, AccomplishedCaseInvoice.secondColumn }));
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { schetSluchAccomplishedColumn, AccomplishedCaseInvoice.thirdColumn }));
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { schetSluchAccomplishedColumn, AccomplishedCaseInvoice.fourthColumn, Insurance.Claims.AccountCase.linkColumn, MedicalError.firstColumn }));
                // isConfirmKey is loaded from each of the three act references: EKMP, MEE and MEK.
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalActEkmpColumn, MedicalAct.isConfirmKey }));
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalActMeeColumn, MedicalAct.isConfirmKey }));
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalActMekColumn, MedicalAct.isConfirmKey }));
                // Two columns are loaded from each element of the MedicalErrors collection.
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalErrorsColumn, MedicalError.firstColumn }));
                Runtime2.PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalErrorsColumn, MedicalError.secondColumn }));
                // Unlike the paths above, these append single members of this item; the last one
                // is built inline from the string "QualityQuestionGroup" rather than taken from a
                // static field.
                Runtime2.MemberAppender.Append(result, mdEkmpFactsColumn);
                Runtime2.MemberAppender.Append(result, isMekColumn);
                Runtime2.MemberAppender.Append(result, isMeeColumn);
                Runtime2.MemberAppender.Append(result, isEkmpColumn);
                Runtime2.MemberAppender.Append(result, workerColumn);
                Runtime2.MemberAppender.Append(result, smoStrafOsnColumn);
                Runtime2.MemberAppender.Append(result, reExpCompareResultColumn);
                Runtime2.MemberAppender.Append(result, new FieldName("QualityQuestionGroup"));
            }
            else if (context is ColoredRecord)
            {
                // Coloring contexts get no paths, only the MedicalErrors and MDEKMPFacts
                // collections and the IsMEK, IsMEE and IsEKMP flags.
                Runtime2.MemberAppender.Append(result, medicalErrorsColumn);
                Runtime2.MemberAppender.Append(result, mdEkmpFactsColumn);
                Runtime2.MemberAppender.Append(result, isMekColumn);
                Runtime2.MemberAppender.Append(result, isMeeColumn);
                Runtime2.MemberAppender.Append(result, isEkmpColumn);
            }

            return result;
        }

        public override string GetFieldColor(string attributeName, string defaultValue)
        {
            // Only the attribute names COLOR_TYPE and COLOR_TYPE2 use the rule below, and both
            // share it; any other name goes to the base resolver at the end.
            if (Runtime2.TextComparer.AreEqual(attributeName, "COLOR_TYPE") || Runtime2.TextComparer.AreEqual(attributeName, "COLOR_TYPE2"))
            {
                // A null flag counts as false, because each flag only counts when it is non-null
                // and converts to true. The test passes when any of the three flags is true or the
                // first collection has elements, and the item is GREEN only if, in addition, the
                // second collection is empty.
                if (!Runtime2.NullChecker.IsNull(Runtime2.FlagFieldReader.GetThird(this)) && Runtime2.FlagConverter.ToBoolean(Runtime2.FlagFieldReader.GetThird(this)) || (!Runtime2.NullChecker.IsNull(Runtime2.FlagFieldReader.GetFirst(this)) && Runtime2.FlagConverter.ToBoolean(Runtime2.FlagFieldReader.GetFirst(this)) || (!Runtime2.NullChecker.IsNull(Runtime2.FlagFieldReader.GetSecond(this)) && Runtime2.FlagConverter.ToBoolean(Runtime2.FlagFieldReader.GetSecond(this)) || Runtime2.CollectionCounter.Count(Runtime2.CollectionReader.GetFirst(this)) > 0)))
                {
                    if (Runtime2.CollectionCounter.Count(Runtime2.CollectionReader.GetSecond(this)) == 0)
                    {
                        return "GREEN";
                    }
                }

                // Reached when the test above failed or the second collection has elements; a
                // non-empty second collection gives PURPLE whatever the flags say. For example,
                // the first flag true with two elements in the second collection gives PURPLE, and
                // all flags false with both collections empty gives null.
                if (Runtime2.CollectionCounter.Count(Runtime2.CollectionReader.GetSecond(this)) > 0)
                {
                    return "PURPLE";
                }

                // A null result means this rule assigns no color; the base resolver is not asked
                // for these two attribute names.
                return null;
            }

            return Runtime2.ColorResolver.GetBaseColor(this, attributeName, defaultValue);
        }

        protected override void ComputeFieldValue(FieldContext context, FieldName name)
        {
            // The branch is chosen by the name carried in context, not by the name parameter; that
            // parameter is used only when the call is handed to the base computation at the end.
            string fieldName = Runtime2.TextConverter.ToText(Runtime2.FieldContextReader.GetName(context));
            if (Runtime2.NameComparer.AreEqual(fieldName, "MedicalReqestSubitem"))
            {
                // The computed value is the first element of the third collection; when that
                // collection is empty, no value is written and a flag on the context is set to
                // true instead.
                if (Runtime2.CollectionCounter.Count(Runtime2.CollectionReader.GetThird(this)) > 0)
                {
                    Runtime2.ValueWriter.SetValue(context, Runtime2.CollectionIndexer.GetAt(Runtime2.CollectionReader.GetThird(this), 0));
                }
                else
                {
                    Runtime2.FieldContextWriter.SetFlag(context, true);
                }
            }
            else
            {
                if (Runtime2.NameComparer.AreEqual(fieldName, "IsProcessed"))
                {
                    // IsProcessed is written as a boxed int: 1 when LinkReader returns an object
                    // for this item, 0 when it returns null.
                    if ((object)Runtime2.LinkReader.GetLink(this) != null)
                    {
                        Runtime2.ValueWriter.SetValue(context, (object)1);
                    }
                    else
                    {
                        Runtime2.ValueWriter.SetValue(context, (object)0);
                    }
                }
                else if (Runtime2.NameComparer.AreEqual(fieldName, "ExpertPay"))
                {
                    // Any missing input makes ExpertPay 0 instead of raising an error: a null
                    // request date, no expert, either code field null, no parent on the request's
                    // folder, or a null coefficient on that parent. Because || stops at the first
                    // true test, the coefficient is only read once the parent is known to be
                    // non-null.
                    if (Runtime2.NullChecker.IsNull(Runtime2.DateFieldReader.GetDate(Runtime2.RequestReader.GetRequest(this))) || (object)Runtime2.ExpertReader.GetExpert(this) == null || Runtime2.NullChecker.IsNull(Runtime2.CodeFieldReader.GetFirst(this)) || Runtime2.NullChecker.IsNull(Runtime2.CodeFieldReader.GetSecond(this)) || (object)Runtime2.ParentReader.GetParent(Runtime2.FolderReader.GetFolder(Runtime2.RequestReader.GetRequest(this))) == null || Runtime2.NullChecker.IsNull(Runtime2.CoefficientReader.GetCoefficient(Runtime2.ParentReader.GetParent(Runtime2.FolderReader.GetFolder(Runtime2.RequestReader.GetRequest(this))))))
                    {
                        Runtime2.ValueWriter.SetValue(context, (object)0);
                    }
                    else
                    {
                        DateTime requestDate;
                        // The request date decides which company settings entries apply in both
                        // rate loops below.
                        requestDate = Runtime2.DateConverter.ToDateTime(Runtime2.DateFieldReader.GetDate(Runtime2.RequestReader.GetRequest(this)));
                        decimal firstRate = 0;
                        decimal secondRate = 0;
                        // Each entry whose period contains the date overwrites firstRate, so when
                        // periods overlap the last matching entry in list order wins: entries of
                        // 100 and then 120 that both cover the date leave 120. If no entry
                        // matches, the rate stays 0.
                        foreach (App.CompanySettings.CompanySettingsHolder.SettingEntry entry in Runtime2.SettingsReader.Get(App.CompanySettings.CompanySettingsHolder.Key).FirstEntries)
                        {
                            if (Runtime2.PeriodChecker.Contains(entry.Period, requestDate))
                            {
                                firstRate = entry.Amount;
                            }
                        }

                        // The same lookup is run over SecondEntries, again with the last matching
                        // entry winning; the settings are fetched anew for this loop.
                        foreach (App.CompanySettings.CompanySettingsHolder.SettingEntry entry in Runtime2.SettingsReader.Get(App.CompanySettings.CompanySettingsHolder.Key).SecondEntries)
                        {
                            if (Runtime2.PeriodChecker.Contains(entry.Period, requestDate))
                            {
                                secondRate = entry.Amount;
                            }
                        }

                        // If either rate is zero, whether because no period matched or because the
                        // stored amount is zero, ExpertPay is 0 and the coefficients are never
                        // worked out.
                        if (Runtime2.DecimalComparer.AreEqual(firstRate, decimal.Zero) || Runtime2.DecimalComparer.AreEqual(secondRate, decimal.Zero))
                        {
                            Runtime2.ValueWriter.SetValue(context, (object)0);
                        }
                        else
                        {
                            decimal firstCoefficient;
                            firstCoefficient = default(decimal);
                            decimal secondCoefficient;
                            secondCoefficient = default(decimal);
                            // firstCoefficient is taken from the second code field: 0 gives 1, 1
                            // gives 1.3 and 2 gives 1.5. There is no default case, so any other
                            // code leaves it at 0.
                            switch (Runtime2.CodeConverter.ToInt32(Runtime2.CodeFieldReader.GetSecond(this)))
                            {
                                case 0:
                                    firstCoefficient = 1m;
                                    break;
                                case 1:
                                    firstCoefficient = 1.3m;
                                    break;
                                case 2:
                                    firstCoefficient = 1.5m;
                                    break;
                            }

                            // secondCoefficient is taken from the first code field: 0 gives 0.05,
                            // 1 gives 0.06 and 2 gives 0.1. Any other code leaves it at 0.
                            switch (Runtime2.CodeConverter.ToInt32(Runtime2.CodeFieldReader.GetFirst(this)))
                            {
                                case 0:
                                    secondCoefficient = 0.05m;
                                    break;
                                case 1:
                                    secondCoefficient = 0.06m;
                                    break;
                                case 2:
                                    secondCoefficient = 0.1m;
                                    break;
                            }

                            // The expert's value is unboxed straight to decimal, so the stored
                            // object must be a boxed decimal; a null or any other boxed type
                            // throws here.
                            decimal expertValue = (decimal)Runtime2.FieldValueReader.Read(Runtime2.ExpertReader.GetExpert(this), ExpertEntity.valueColumn);
                            // The nesting order is Combine(Combine(Combine(firstRate,
                            // secondCoefficient), Merge(firstCoefficient, Combine(expertValue,
                            // parent coefficient))), secondRate). The actual operations are
                            // defined in DecimalMath, so changing the nesting changes the result.
                            Runtime2.ValueWriter.SetValue(context, (object)Runtime2.DecimalMath.Combine(Runtime2.DecimalMath.Combine(Runtime2.DecimalMath.Combine(firstRate, secondCoefficient), Runtime2.DecimalMath.Merge(firstCoefficient, Runtime2.DecimalMath.Combine(expertValue, Runtime2.DecimalConverter.FromCode(Runtime2.CoefficientReader.GetCoefficient(Runtime2.ParentReader.GetParent(Runtime2.FolderReader.GetFolder(Runtime2.RequestReader.GetRequest(this)))))))), secondRate));
                        }
                    }
                }
                else
                {
                    // Every other field name is computed by the base runtime, with both the
                    // context and the name passed on.
                    Runtime2.FieldValueComputer.ComputeBase(this, context, name);
                }
            }
        }

        public override void ApplyFieldFlags(ChangeContext context, EntityInstance entity, string name, ChangeInfo changeInfo)
        {
            // The base logic runs first, then Editable and Deletable are registered on the
            // context, whatever the entity, name or change info passed in.
            Runtime2.EntityInitializer.ApplyBase(this, context, entity, name, changeInfo);
            Runtime2.FieldRegistry.Register(context, EntityInstance.Editable);
            Runtime2.FieldRegistry.Register(context, EntityInstance.Deletable);
        }

        static MedicalRequestItem()
        {
            // Builds one FieldName per field name once for the whole type. The strings must match
            // those used by the properties, by BuildRecordSet and by the computed-field branches.
            medicalRequestItemIdColumn = new FieldName("MedicalRequestItemID");
            meeCostColumn = new FieldName("MEEcost");
            ekmpCostColumn = new FieldName("EKMPcost");
            isMeeColumn = new FieldName("IsMEE");
            isEkmpColumn = new FieldName("IsEKMP");
            meeDescriptionColumn = new FieldName("MEEDescription");
            ekmpDescriptionColumn = new FieldName("EKMPDescription");
            fineSumColumn = new FieldName("FineSum");
            smoFineSumColumn = new FieldName("SMOFineSum");
            commentColumn = new FieldName("Comment");
            smoStrafOsnColumn = new FieldName("SmoStrafOsn");
            meeMulctColumn = new FieldName("MeeMulct");
            meeRetentionColumn = new FieldName("MeeRetention");
            ekmpMulctColumn = new FieldName("EkmpMulct");
            ekmpRetentionColumn = new FieldName("EkmpRetention");
            numberColumn = new FieldName("Number");
            mekCostColumn = new FieldName("MEKcost");
            isMekColumn = new FieldName("IsMEK");
            mekDescriptionColumn = new FieldName("MEKDescription");
            ekmpFactsColumn = new FieldName("EKMPFacts");
            expertConclusionColumn = new FieldName("ExpertConclusion");
            fineTypeColumn = new FieldName("FineType");
            expertiseCoefColumn = new FieldName("ExpertiseCoef");
            docCoefColumn = new FieldName("DocCoef");
            reExpCompareResultColumn = new FieldName("ReExpCompareResult");
            medicalRequestColumn = new FieldName("MedicalRequest");
            lpuDoctorColumn = new FieldName("LpuDoctor");
            medicalActMeeColumn = new FieldName("MedicalActMEE");
            medicalActEkmpColumn = new FieldName("MedicalActEKMP");
            expertColumn = new FieldName("Expert");
            workerColumn = new FieldName("Worker");
            smoErrorsColumn = new FieldName("SmoErrors");
            schetSluchAccomplishedColumn = new FieldName("SchetSluchAccomplished");
            osnOtkazSluchColumn = new FieldName("OsnOtkazSluch");
            medicalActMekColumn = new FieldName("MedicalActMEK");
            smoActItemColumn = new FieldName("SmoActItem");
            medicalDescriptionColumn = new FieldName("MedicalDescription");
            medicalErrorsColumn = new FieldName("MedicalErrors");
            medicalRequestSubitemsColumn = new FieldName("MedicalReqestSubitems");
            qualityQuestionAnswersColumn = new FieldName("QaulityQuestionAnswers");
            mdEkmpFactsColumn = new FieldName("MDEKMPFacts");
            // These three names are the computed fields that ComputeFieldValue handles itself
            // rather than passing to the base.
            expertPayColumn = new FieldName("ExpertPay");
            medicalRequestSubitemColumn = new FieldName("MedicalReqestSubitem");
            isProcessedColumn = new FieldName("IsProcessed");
        }
    }
}
