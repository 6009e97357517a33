/*
 * Defines the IES.OMS_SCHET_ZAP invoice record entity. It extends SCHET_ZAP with extra string,
 * flag, date and integer attributes, plus links to an F003_MO, an MTR_SCHET_OUT and an
 * MTR_SCHET_OUT_ZAP. Each attribute name is kept as a string constant and again as a StepString.
 * The constants are keys into the inherited Fields collection, and the steps are used in
 * expression paths. Objects come from the static GetInstance overloads, either globally or inside
 * an Apartment, and the framework builds this concrete class through the two KernelGetObject
 * overrides. GetRequiredAttributes widens the set of related paths only when the caller passes a
 * SchetDistributionContext.
 */
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
    [System.SerializableAttribute()]
    public class OMS_SCHET_ZAP : SCHET_ZAP
    {
        #region Свойство описания атрибутов объекта

        /// <summary>
        /// The new modifier hides any same-named constant inherited from SCHET_ZAP. Each value is
        /// the key the matching property uses to look up its field in Fields, so changing the text
        /// changes which field that property reads.
        /// </summary>
        public new const string aID_PAC = "ID_PAC";
        public new const string aSMO_OGRN = "SMO_OGRN";
        public new const string aSMO_OK = "SMO_OK";
        public new const string aSMO_NAM = "SMO_NAM";
        public new const string aPR_NOV = "PR_NOV";
        public new const string aAttachDate = "AttachDate";
        public new const string aINV = "INV";
        public new const string aTEL = "TEL";
        public new const string aMSE = "MSE";

        #region Внешние ключи
        public new const string pAttachmentMo = "AttachmentMo";
        #endregion

        #region Ссылочные свойства
        public new const string pMtrSchetOut = "MtrSchetOut";
        #endregion

        #region Временные отношения
        public new const string lMtrSchetOutZap = "MtrSchetOutZap";
        #endregion

        #endregion

        #region Описание объекта
        public new const string ObjectDescription = "Запись счета";
        /// <summary>
        /// The public parameterless constructor repeats this literal instead of using _Entity, so
        /// the two must be changed together. EntityName is a second public alias for the same
        /// value.
        /// </summary>
        public new const string _Entity = "IES.OMS_SCHET_ZAP";
        public const string EntityName = _Entity;
        #endregion

        #region Шаги выражений
        /// <summary>
        /// Each step wraps the same text as the matching constant above, so callers can build
        /// GEst.Expression.Path chains to these members. After si, the prefix letter a, p or l
        /// matches the constant the step mirrors.
        /// </summary>
        public static readonly StepString siaID_PAC = new StepString("ID_PAC");
        public static readonly StepString siaSMO_OGRN = new StepString("SMO_OGRN");
        public static readonly StepString siaSMO_OK = new StepString("SMO_OK");
        public static readonly StepString siaSMO_NAM = new StepString("SMO_NAM");
        public static readonly StepString siaPR_NOV = new StepString("PR_NOV");
        public static readonly StepString siaAttachDate = new StepString("AttachDate");
        public static readonly StepString siaINV = new StepString("INV");
        public static readonly StepString siaTEL = new StepString("TEL");
        public static readonly StepString siaMSE = new StepString("MSE");
        public static readonly StepString sipAttachmentMo = new StepString("AttachmentMo");
        public static readonly StepString sipMtrSchetOut = new StepString("MtrSchetOut");
        public static readonly StepString silMtrSchetOutZap = new StepString("MtrSchetOutZap");
        #endregion

        #region Конструкторы
        /// <summary>
        /// Creates an object under the fixed entity name. The protected DataName overload lets
        /// KernelGetObject or subclasses supply another name.
        /// </summary>
        public OMS_SCHET_ZAP() : base("IES.OMS_SCHET_ZAP")
        {
        }

        protected OMS_SCHET_ZAP(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Binds the new object to a description, an Apartment and a primary key value, all passed
        /// straight to the base.
        /// </summary>
        protected OMS_SCHET_ZAP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        #endregion
        /// <summary>
        /// This is the deserialization constructor that .NET serialization calls for ISerializable
        /// types. Its body is empty, so all state is restored by the base.
        /// </summary>
        protected OMS_SCHET_ZAP(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #region Переопределение/объявление абстрактных методов
        /// <summary>
        /// Метод, непосредственно создающий экземпляр объекта
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Returns this subclass rather than SCHET_ZAP, so objects produced through this hook
            // expose the extra properties. The arguments are passed through unchanged.
            return new OMS_SCHET_ZAP(od, apartment, pkValue);
        }

        /// <summary>
        /// Создание объекта
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Reuses the current object's DataName. An object created under another entity name
            // therefore yields a new object with that same name, not IES.OMS_SCHET_ZAP.
            return new OMS_SCHET_ZAP(DataName);
        }
        #endregion

        //Атрибуты
        #region Реализация атрибутов
        #region Идентификатор пациента, используемый МО
        public StringField ID_PAC
        {
            get
            {
                // Returns the field object itself, not its value, so callers read or assign .Value
                // on it. The cast throws InvalidCastException if the field under this key is not a
                // StringField.
                return ((StringField)(Fields[aID_PAC]));
            }
        }
        #endregion

        public StringField SMO_OGRN
        {
            get
            {
                return ((StringField)(Fields[aSMO_OGRN]));
            }
        }

        public StringField SMO_OK
        {
            get
            {
                return ((StringField)(Fields[aSMO_OK]));
            }
        }

        public StringField SMO_NAM
        {
            get
            {
                return ((StringField)(Fields[aSMO_NAM]));
            }
        }

        /// <summary>
        /// Same pattern as the string attributes, but the field registered under PR_NOV must be a
        /// BoolField for the cast to succeed.
        /// </summary>
        public BoolField PR_NOV
        {
            get
            {
                return ((BoolField)(Fields[aPR_NOV]));
            }
        }

        public DateTimeField AttachDate
        {
            get
            {
                return ((DateTimeField)(Fields[aAttachDate]));
            }
        }

        public IntField INV
        {
            get
            {
                return ((IntField)(Fields[aINV]));
            }
        }

        public StringField TEL
        {
            get
            {
                return ((StringField)(Fields[aTEL]));
            }
        }

        public IntField MSE
        {
            get
            {
                return ((IntField)(Fields[aMSE]));
            }
        }

        #endregion

        #region Внешние ключи
        #endregion

        #region Ссылочные свойства
        #region Ссылка на МО, к которой прикреплен пациент
        public F003_MO AttachmentMo
        {
            get
            {
                // Unlike the attribute properties, reference properties unwrap Value and cast it
                // to the linked entity type. A null Value gives null, and a Value of another type
                // throws InvalidCastException.
                return ((F003_MO)(Fields[pAttachmentMo].Value));
            }
            set
            {
                Fields[pAttachmentMo].Value = value;
            }
        }
        #endregion

        #region Ссылка на исходящий счёт
        public MTR_SCHET_OUT MtrSchetOut
        {
            get
            {
                return ((MTR_SCHET_OUT)(Fields[pMtrSchetOut].Value));
            }
            set
            {
                Fields[pMtrSchetOut].Value = value;
            }
        }
        #endregion

        #endregion

        #region Временные отношения
        #region Записи исходящего счёта (временное отношение)
        public MTR_SCHET_OUT_ZAP MtrSchetOutZap
        {
            get
            {
                // This relation is read and written exactly like the persistent links, through the
                // field registered under lMtrSchetOutZap.
                return ((MTR_SCHET_OUT_ZAP)(Fields[lMtrSchetOutZap].Value));
            }
            set
            {
                Fields[lMtrSchetOutZap].Value = value;
            }
        }
        #endregion

        #endregion

        #region Методы экземпляра

        #endregion

        #region Статический экземпляр
        /// <summary>
        /// Статический конструктор
        /// </summary>
        public static OMS_SCHET_ZAP GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With no apartment the object comes from BaseObject.GetInstance; otherwise the given
            // apartment supplies it. isNew is passed through in both branches, and the result is
            // cast to this class.
            if (apartment == null)
                return (OMS_SCHET_ZAP)BaseObject.GetInstance(_Entity, isNew);
            else
                return (OMS_SCHET_ZAP)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Статический конструктор
        /// </summary>
        public static OMS_SCHET_ZAP GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Branches the same way as the isNew overload but loads by primaryKey. A bool argument
            // binds to the isNew overload, so true or false is never treated as a key here.
            if (apartment == null)
                return (OMS_SCHET_ZAP)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (OMS_SCHET_ZAP)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region Анализ прав на экземпляры объекта
        /// <summary>
        /// Получить набор требуемых атрибутов для поля с контекстом
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            // Starts from the base class's paths and only ever adds to them, so for any other
            // context the base result is returned unchanged. The is test also matches classes
            // derived from SchetDistributionContext.
            PathsCollection retValue = base.GetRequiredAttributes(context);

            if (context is IXRARIX.Entities.RequiredAttributeContexts.SchetDistributionContext)
            {
                // A bare Step.All is added for this record itself. Every Path below starts at this
                // record and walks through collections and links, mostly sicSchetSluchs, to the
                // related objects the distribution context needs.
                retValue.Add(Step.All);
                // StepAs steps narrow a relation to a named entity type so that members declared
                // only on that type can follow, such as OMS_SCHET_SLUCH.sicMtrSchetSluchs or
                // OMS_SCHET.sipDISP. The ONK chain goes five steps deep, down to the
                // SCHET_USL_ONK_LEK_PR dates. The SCHET_ACT_ITEM and SMO paths end at single
                // attribute steps instead of Step.All.
                retValue.AddRange(new GEst.Expression.Path(sicSchetSluchs, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silKsgKpg, new StepAll()),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silKsgKpg, KSG.sicKslps, new StepAll()),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silKsgKpg, KSG.sicKsgCrits, new StepAll()),

                    new GEst.Expression.Path(sicSchetSluchs, new StepAs("IES.OMS_SCHET_SLUCH"), Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sicMtrSchetSluchs),

                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetUsls, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetSluchDss, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetSluchSanks, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetSluchSanks, SCHET_SLUCH_SANK.silMedicalActSanks, MEDICAL_ACT_SANKS.sipMedicalAct),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetSluchSanks, SCHET_SLUCH_SANK.sicSchetSluchSankExps, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetSluchConss, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetUslNaprs, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetSluchOnk, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkProts, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, Step.All),

                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetUsls, new StepAs("IES.OMS_SCHET_USL"), Step.All),//Принудительно заменяем тип отношение, т.к. производится анализ по типу
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetUsls, SCHET_USL.sicMrUslNs, Step.All),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.sicSchetUsls, SCHET_USL.sicSchetUslMedDevs, Step.All),

                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaFineSum),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaRetentionSum),
                    new GEst.Expression.Path(sicSchetSluchs, OMS_SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason),

                    new GEst.Expression.Path(OMS_SCHET_ZAP.silSchetSluchAccomplished, Step.All),
                    new GEst.Expression.Path(sipSMO, F002_SMO.siaTF_OKATO),
                    new GEst.Expression.Path(sipSMO, F002_SMO.sipF001Tfoms, F001_TFOMS.siaTF_OKATO),
                    new GEst.Expression.Path(sipSchet, new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipDISP),//Расширение для OMS_SCHET
                    new GEst.Expression.Path(siaSMO_OK),
                    new GEst.Expression.Path(sipVPOLIS, F008_OMS_TYPE.siaIDDOC),
                    new GEst.Expression.Path(sipFrzlPolicyItem, FRZL_POLICY_ITEM.siaOkato));

                // Requirements for an invoice reached through sipSchet narrowed to
                // IES.MTR_SCHET_LPU are added to the nested collection for that path. They are
                // taken from MTR_SCHET_LPU itself under a fresh SchetDistributionContext, so that
                // type's list stays in its own class.
                retValue.GetCollection(new GEst.Expression.Path(sipSchet, new StepAs("IES.MTR_SCHET_LPU"))).Add(MTR_SCHET_LPU.GetRequiredAttributes("IES.MTR_SCHET_LPU", new IXRARIX.Entities.RequiredAttributeContexts.SchetDistributionContext()));
            }

            return retValue;
        }


        #endregion
    }
}
