using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using RaldaVia.Entities;
using System.Runtime.Serialization;
using RaldaVia.SDProcessing;
namespace Policies
{
    //---------- объект entity IES.POLICY_PACK await implementation ---------
    /// <summary>
    /// Созданные пакеты файлов по полисам
    /// </summary>
    [Serializable]
    public class PolicyPack : Common.Data.PersistentObjectBase {
        public static readonly FieldNames.FieldName PolicyPackIdField = new FieldNames.FieldName("PolicyPackID");
        public static readonly FieldNames.FieldName PolicyPackXmlField = new FieldNames.FieldName("PolicyPackXml");
        public static readonly FieldNames.FieldName FileNameField = new FieldNames.FieldName("FILENAME");
        public static readonly FieldNames.FieldName IsFinishedField = new FieldNames.FieldName("IsFinished");
        public static readonly FieldNames.FieldName RepXmlField = new FieldNames.FieldName("RepXml");
        public static readonly FieldNames.FieldName RepOutputPathField = new FieldNames.FieldName("RepOutputPath");
        public static readonly FieldNames.FieldName SourceField = new FieldNames.FieldName("Source");
        public static readonly FieldNames.FieldName StatusFomsField = new FieldNames.FieldName("StatusFOMS");
        public static readonly FieldNames.FieldName SmoCodeField = new FieldNames.FieldName("SMOCOD");
        public static readonly FieldNames.FieldName PrzCodeField = new FieldNames.FieldName("PRZCOD");
        public static readonly FieldNames.FieldName PackFileXmlField = new FieldNames.FieldName("PackFileXml");
        public static readonly FieldNames.FieldName RepFileXmlField = new FieldNames.FieldName("RepFileXml");
        public static readonly FieldNames.FieldName PackedPolicyLinksField = new FieldNames.FieldName("PackedPolicyLinks");
        public static readonly FieldNames.FieldName FomsPolicyPackLinksField = new FieldNames.FieldName("FomsPolicyPackLinks");

        public PolicyPack()
            : base("IES.POLICY_PACK") { }
        protected PolicyPack(string DataName)
            : base(DataName) { }
        protected PolicyPack(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue) { }
        protected PolicyPack(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition  f, Domain.Session s, object ap) {
            return new PolicyPack(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() { return new PolicyPack(Runtime2.EntityHelper.GetDataName(this)); }
        /// <summary>
        /// PolicyPackID - Код созданного пакета для полиса
        /// </summary>
        public Types.IdValue PolicyPackId { get { return (Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PolicyPackID")); } }
        public TextTypes.TextValue PolicyPackXml { get { return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PolicyPackXml")); } }
        /// <summary>
        /// FILENAME - Архивный файл сформированной выписки
        /// </summary>
        public TextTypes.TextValue FileName { get { return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "FILENAME")); } }
        /// <summary>
        /// IsFinished - Признак завершения формирования пакета.
        ///1-сформирован
        ///0-формируется
        /// </summary>
        public FlagTypes.FlagValue IsFinished { get { return (FlagTypes.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "IsFinished")); } }
        /// <summary>
        /// RepXml - E_REP_XML
        /// </summary>
        public TextTypes.TextValue RepXml { get { return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "RepXml")); } }
        /// <summary>
        /// RepOutputPath - Путь к каталогу для формирования возвратных файлов
        /// </summary>
        public TextTypes.TextValue RepOutputPath { get { return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "RepOutputPath")); } }
        public CodeTypes.CodeValue Source { get { return (CodeTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Source")); } }
        public CodeTypes.CodeValue StatusFoms { get { return (CodeTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "StatusFOMS")); } }
        public HealthInsurer.Registry.SmoRecord SmoCode {
            get { return (HealthInsurer.Registry.SmoRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "SMOCOD")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "SMOCOD"), value); }
        }
        
        public IssuingPoints.IssuingPoint PrzCode {
            get {
                return (IssuingPoints.IssuingPoint)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PRZCOD"));
            }
            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PRZCOD"), value);
            }
        }
        
        public Insurance.PackFiles.PackFileXml PackFileXml
        {
            get
            {
                return (Insurance.PackFiles.PackFileXml)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PackFileXml")));
            }
            set
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PackFileXml"), value);
            }
        }
        
        public ReportFiles2.RepFileXml RepFile {
            get { return (ReportFiles2.RepFileXml)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "RepFileXml")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "RepFileXml"), value); }
        }
        /// <summary>
        /// PackedPolicyLinks - Ссылочный уровень: "Ссылки на полисы (в паке)"
        ///.
        /// </summary>
        public EntityCollections.EntityCollection PackedPolicyLinks { get { return (EntityCollections.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PackedPolicyLinks")); } }
        /// <summary>
        /// FomsPolicyPackLinks - Ссылочный уровень: "Полисы по пакетам (fomsPolicyPack)"
        ///.
        /// </summary>
        public EntityCollections.EntityCollection FomsPolicyPackLinks { get { return (EntityCollections.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "FomsPolicyPackLinks")); } }
        
        public static PolicyPack GetPolicyPack(bool f = true,Domain.Session s = null) {if (s == null) return (PolicyPack)Runtime2.EntityFactory.Create("IES.POLICY_PACK",f); return (PolicyPack)Runtime2.EntityLoader.Create(s,"IES.POLICY_PACK",f); }
        public static PolicyPack WrapPolicyPack (object f,Domain.Session s = null) { if(s == null) return (PolicyPack)Runtime2.EntityCreator.Wrap("IES.POLICY_PACK", f);return (PolicyPack)Runtime2.EntityFinder.Find(s, "IES.POLICY_PACK", f); }
        protected override void InitializeEntity() { Runtime2.EntityInitializer.Initialize(this);Runtime2.FieldState.SetState(Runtime2.FieldResolver.Resolve(this),false);if(Runtime2.CurrentContext.Get() != null) { if(Runtime2.DefaultSource.Get()!=null) Runtime2.SourceAssigner.Assign(this,Runtime2.DefaultSource.Get());Runtime2.OwnerAssigner.Assign(this,Runtime2.ContextConverter.Convert(Runtime2.CurrentContext.Get()));} }
        
    }//---------- объект entity IES.POLICY_PACK await tail ---------
    
}
namespace Tasks {
    //---------- объект entity IES.POLICY_TASK await implementation ---------
    /// <summary>
    /// Задачи по полисам
    /// </summary>
    [Serializable]
    public class PolicyTask : Common.Data.PersistentObjectBase {
        public static readonly FieldNames.FieldName PolicyTaskIdField = new FieldNames.FieldName("PolicyTaskID");
        public static readonly FieldNames.FieldName DateCreateField = new FieldNames.FieldName("DateCreate");
        public static readonly FieldNames.FieldName DateExecuteField = new FieldNames.FieldName("DateExecute");
        public static readonly FieldNames.FieldName StopListReasonField = new FieldNames.FieldName("StopListReason");
        public static readonly FieldNames.FieldName TaskTypeField = new FieldNames.FieldName("TaskType");
        public static readonly FieldNames.FieldName InsuredPolicyField = new FieldNames.FieldName("InsuredPolicy");
        public static readonly FieldNames.FieldName ChangeReasonField = new FieldNames.FieldName("R001ChangeReason");
        public static readonly FieldNames.FieldName StopListField = new FieldNames.FieldName("StopList");
        public static readonly FieldNames.FieldName FomsMessageField = new FieldNames.FieldName("FomsMessage");
        public static readonly FieldNames.FieldName StatusField = new FieldNames.FieldName("Status");

        public PolicyTask()
            : base("IES.POLICY_TASK") { }
        protected PolicyTask(string DataName)
            : base(DataName) { }
        protected PolicyTask(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue) { }
        protected PolicyTask(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition  f, Domain.Session s, object ap) {
            return new PolicyTask(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() { return new PolicyTask(Runtime2.EntityHelper.GetDataName(this)); }
        /// <summary>
        /// PolicyTaskID - Ключ задачи
        /// </summary>
        public Types.IdValue PolicyTaskId { get { return (Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PolicyTaskID")); } }
        /// <summary>
        /// DateCreate - Дата создания.
        /// </summary>
        public DateTypes.DateValue DateCreate { get { return (DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DateCreate")); } }
        /// <summary>
        /// DateExecute - Дата выполнения.
        /// </summary>
        public DateTypes.DateValue DateExecute { get { return (DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DateExecute")); } }
        /// <summary>
        /// StopListReason - Причина остановки задачи, пишется в случае не выполнения.
        /// </summary>
        public TextTypes.TextValue StopListReason { get { return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "StopListReason")); } }
        /// <summary>
        /// TaskType - Тип задачи.
        /// </summary>
        public CodeTypes.CodeValue TaskType { get { return (CodeTypes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "TaskType")); } }
        /// <summary>
        /// InsuredPolicy - Ссылка на полис
        /// </summary>
        public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy {
            get { return (App.InsurancePolicy.InsurancePolicyRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "InsuredPolicy")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "InsuredPolicy"), value); }
        }
        /// <summary>
        /// R001ChangeReason - Ссылка на причину полиса по смене
        /// </summary>
        public Dictionary.ChangeReason.ChangeReasonEntry ChangeReason {
            get { return (Dictionary.ChangeReason.ChangeReasonEntry)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "R001ChangeReason")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "R001ChangeReason"), value); }
        }
        public Insurance.StopLists.StopList StopList {
            get { return (Insurance.StopLists.StopList)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "StopList")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "StopList"), value); }
        }
        public FomsMessaging.FomsMessage FomsMessage {
            get { return (FomsMessaging.FomsMessage)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "FomsMessage")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "FomsMessage"), value); }
        }

        public static PolicyTask GetPolicyTask(bool f = true,Domain.Session s = null) {if (s == null) return (PolicyTask)Runtime2.EntityFactory.Create("IES.POLICY_TASK",f); return (PolicyTask)Runtime2.EntityLoader.Create(s,"IES.POLICY_TASK",f); }
        public static PolicyTask WrapPolicyTask (object f,Domain.Session s = null) { if(s == null) return (PolicyTask)Runtime2.EntityCreator.Wrap("IES.POLICY_TASK", f);return (PolicyTask)Runtime2.EntityFinder.Find(s, "IES.POLICY_TASK", f); }
        protected override void ResolveStatus(FieldContexts.FieldContext f, FieldNames.FieldName s) { if(Runtime2.NameComparer.AreEqual(Runtime2.NameReader.GetName(Runtime2.ContextReader.GetField(f)),"Status")) {if (Runtime2.ValueChecker.IsEmpty(Runtime2.TaskStatusSource.GetValue(this))) {Runtime2.ValueWriter.SetValue(f, (object)0); return;}else {Runtime2.ValueWriter.SetValue(f,(object)1); return;}}Runtime2.DefaultResolver.Resolve(this,f,s); }
        public override ValidationResults.ValidationResult CreateBinding (Validation.ValidationContext f) {ValidationResults.ValidationResult s =  Runtime2.QueryBuilder.Build(this,f);if ( f is ValidationRules.ArchiveRule) { Runtime2.MemberAppender.Append(s,DateExecuteField);}return s; }
        
    }//---------- объект entity IES.POLICY_TASK await tail ---------
    
}
namespace ReportFiles2 {
    //---------- объект entity IES.REP_FILE_XML await implementation ---------
    /// <summary>
    /// Содержимое файла от СМО
    /// </summary>
    [Serializable]
    public class RepFileXml : FileStorage.StoredFileEntity {
        public static readonly FieldNames.FieldName CreationDateTimeField = new FieldNames.FieldName("CreationDateTime");
        public static readonly FieldNames.FieldName PolicyPackField = new FieldNames.FieldName("PolicyPack");

        public RepFileXml()
            : base("IES.REP_FILE_XML") { }
        protected RepFileXml(string DataName)
            : base(DataName) { }
        protected RepFileXml(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue) { }
        protected RepFileXml(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition  f, Domain.Session s, object ap) {
            return new RepFileXml(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() { return new RepFileXml(Runtime2.EntityHelper.GetDataName(this)); }
        /// <summary>
        /// CreationDateTime - Дата и время создания
        /// </summary>
        public DateTypes.DateValue CreationDateTime { get { return (DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "CreationDateTime")); } }
        public Policies.PolicyPack PolicyPack {
            get { return (Policies.PolicyPack)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PolicyPack")); }
            set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PolicyPack"), value); }
        }
        
        public static RepFileXml GetRepFileXml(bool f = true,Domain.Session s = null) {if (s == null) return (RepFileXml)Runtime2.EntityFactory.Create("IES.REP_FILE_XML",f); return (RepFileXml)Runtime2.EntityLoader.Create(s,"IES.REP_FILE_XML",f); }
        public static RepFileXml WrapRepFileXml (object f,Domain.Session s = null) { if(s == null) return (RepFileXml)Runtime2.EntityCreator.Wrap("IES.REP_FILE_XML", f);return (RepFileXml)Runtime2.EntityFinder.Find(s, "IES.REP_FILE_XML", f); }
        protected override void InitializeEntity() { Runtime2.FileInitializer.Initialize(this);Runtime2.FieldSetter.Set(Runtime2.FileFields.GetField(this),Runtime2.DefaultValues.Get()); }
        
    }//---------- объект entity IES.REP_FILE_XML await tail ---------
    
}
