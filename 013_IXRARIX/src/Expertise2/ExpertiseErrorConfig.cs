/*
 * Defines the persisted expertise error entity, stored under "IES.EXPERTISE_ERROR": a record with
 * code, name, dates, charge data and a set of links to reference records. As in the other entity
 * classes, properties hold no state and read their field by string key from the entity's field set
 * on every access. Scalar fields are exposed read-only as typed value objects. Reference fields go
 * through ValueConverter and ValueWriter and are settable. The static constructor registers a
 * FieldName for each stored field. ConfigureToolbar layers an extra creation command over the base
 * toolbar setup.
 */
using ChangeContexts;
using ChangeInfos;
using Common.Data;
using Data2;
using DateValues;
using DenyReasons;
using Domain;
using EntityCollections;
using EntityModels;
using FieldNames;
using Ies.DescrModel;
using Ies.Entities;
using Ies.MekMpModel;
using Ies.TestKModel;
using MoneyValues;
using Runtime2;
using TextValues;

namespace Expertise2
{
    [System.Serializable]
    public partial class ExpertiseError : PersistentObjectBase
    {
        /// <summary>
        /// The data name here, in Get and in GetByKey must stay identical, because all three select
        /// the same entity definition by this literal.
        /// </summary>
        public ExpertiseError() : base("IES.EXPERTISE_ERROR")
        {
        }

        protected ExpertiseError(string DataName) : base(DataName)
        {
        }

        protected ExpertiseError(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected ExpertiseError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Both hooks build ExpertiseError through its protected constructors, so the concrete type
        /// survives creation and copying.
        /// </summary>
        protected override EntityInstance CreateObject(ObjectDefinition f, Session s, object ap)
        {
            return new ExpertiseError(f, s, ap);
        }

        /// <summary>
        /// The copy receives only the data name; field values are not carried over here.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new ExpertiseError(EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// The property name and the stored key differ in case ("ExpertiseErrorID"), and the lookup
        /// uses the stored key.
        /// </summary>
        public CodeValues.CodeValue ExpertiseErrorId
        {
            get => (CodeValues.CodeValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseErrorID");
        }

        public TextValue Code
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");
        }

        public TextValue Name
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");
        }

        public DateValue DateAdd
        {
            get => (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DateAdd");
        }

        public DateValue DateRemove
        {
            get => (DateValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "DateRemove");
        }

        /// <summary>
        /// Reads the stored key "FOMScode", which differs from the property name in spelling and
        /// case.
        /// </summary>
        public TextValue FomsCode
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "FOMScode");
        }

        public MoneyValue ChargeSize
        {
            get => (MoneyValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ChargeSize");
        }

        public CodeValues.CodeValue Priority
        {
            get => (CodeValues.CodeValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "Priority");
        }

        /// <summary>
        /// This property and the next three map to stored keys written in upper case with
        /// underscores (NSI_OBJ, NSI_EL, USL_TEST, VAL_EL), not to their property names.
        /// </summary>
        public TextValue NsiObject
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "NSI_OBJ");
        }

        public TextValue NsiElement
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "NSI_EL");
        }

        public TextValue UslTest
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "USL_TEST");
        }

        public TextValue ValElement
        {
            get => (TextValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "VAL_EL");
        }

        /// <summary>
        /// These two properties use the ListValues CodeValue type, while ExpertiseErrorId and
        /// Priority use the CodeValues one, so the types are not interchangeable.
        /// </summary>
        public ListValues.CodeValue ErrorType
        {
            get => (ListValues.CodeValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ErrorType");
        }

        public ListValues.CodeValue ChargeType
        {
            get => (ListValues.CodeValue) FieldAccessor.GetField(EntityAccess.GetFields(this), "ChargeType");
        }

        /// <summary>
        /// This and the next four reference properties convert the raw field value to the target
        /// type on read and write through ValueWriter on set.
        /// </summary>
        public DenyReason F014DenyReason
        {
            get => (DenyReason) ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F014DenyReason"));
            set => ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F014DenyReason"), value);
        }

        public TestKRecord IdQ017
        {
            get => (TestKRecord) ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_Q017"));
            set => ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_Q017"), value);
        }

        public DescrRecord IdElement
        {
            get => (DescrRecord) ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_EL"));
            set => ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_EL"), value);
        }

        public ControlTypeEntity STip
        {
            get => (ControlTypeEntity) ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "S_TIP"));
            set => ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "S_TIP"), value);
        }

        public MekMpRecord Q016MekMp
        {
            get => (MekMpRecord) ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Q016MekMp"));
            set => ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Q016MekMp"), value);
        }

        /// <summary>
        /// Returns the collection field object itself, so callers work on the entity's own
        /// collection.
        /// </summary>
        public EntityCollection ExpertiseErrorTypes
        {
            get => (EntityCollection) FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseErrorTypes");
        }

        /// <summary>
        /// Loads through the session when one is given and otherwise creates a standalone entity,
        /// forwarding the flag to either path.
        /// </summary>
        public static ExpertiseError Get(bool f = true, Session s = null)
        {
            return s != null ? (ExpertiseError) EntityLoader.Load(s, "IES.EXPERTISE_ERROR", f) : (ExpertiseError) EntityFactory.Create("IES.EXPERTISE_ERROR", f);
        }

        /// <summary>
        /// Looks the key up in the session when one is given and otherwise builds the entity from
        /// the key alone.
        /// </summary>
        public static ExpertiseError GetByKey(object f, Session s = null)
        {
            return s != null ? (ExpertiseError) EntityFinder.FindByKey(s, "IES.EXPERTISE_ERROR", f) : (ExpertiseError) EntityCreator.FromKey("IES.EXPERTISE_ERROR", f);
        }

        /// <summary>
        /// Base toolbar setup runs first, then Editable is registered on the change context, and
        /// only then is the extra command added, so the base configuration is already in place when
        /// the command is inserted at index 0.
        /// </summary>
        public override void ConfigureToolbar(ChangeContext f, EntityInstance s, string ap, ChangeInfo @as)
        {
            EntityInitializer.ConfigureToolbar(this, f, s, ap, @as);
            FieldRegistry.Register(f, EntityInstance.Editable);
            // Adds a "new error" command at position 0, using an add icon taken from the RaldaVia
            // client assembly resources.
            ToolbarCommands.AddCommand(f, 0, CommandNames.Build(EntityInstance.Editable, "NewExpertiseError"), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Add.ico");
        }

        /// <summary>
        /// Each FieldName uses the stored key, not the property name (for example "FOMScode" and
        /// "NSI_OBJ"), and must stay in step with the getters' string keys.
        /// </summary>
        static ExpertiseError()
        {
            ExpertiseErrorIdName = new FieldName("ExpertiseErrorID");
            CodeName = new FieldName("Code");
            // The static for the Name field is called NameFieldName, unlike the others that simply
            // add "Name" to the property name.
            NameFieldName = new FieldName("Name");
            DateAddName = new FieldName("DateAdd");
            DateRemoveName = new FieldName("DateRemove");
            FomsCodeName = new FieldName("FOMScode");
            ChargeSizeName = new FieldName("ChargeSize");
            PriorityName = new FieldName("Priority");
            NsiObjectName = new FieldName("NSI_OBJ");
            NsiElementName = new FieldName("NSI_EL");
            UslTestName = new FieldName("USL_TEST");
            ValElementName = new FieldName("VAL_EL");
            ErrorTypeName = new FieldName("ErrorType");
            ChargeTypeName = new FieldName("ChargeType");
            F014DenyReasonName = new FieldName("F014DenyReason");
            IdQ017Name = new FieldName("ID_Q017");
            IdElementName = new FieldName("ID_EL");
            STipName = new FieldName("S_TIP");
            Q016MekMpName = new FieldName("Q016MekMp");
            ExpertiseErrorTypesName = new FieldName("ExpertiseErrorTypes");
        }
    }
}
