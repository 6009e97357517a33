/*
 * Maps a record of the data object named "IES.SCHET_SLUCH_ONK" onto typed C# properties by looking
 * up each field by its string name in the field set returned by EntityAccess.GetFields. The
 * properties for doses, weight, height and body surface area are read-only and cast the stored
 * field object directly. The reason, stage, TNM categories and parent AccountCase are read through
 * ValueConverter and written through ValueWriter. The three child collections are returned as the
 * field objects themselves. The constructors and the CreateWith/CreateCopy overrides let the base
 * class build instances of this subclass, and the static Load overloads obtain an instance with or
 * without an explicit Session.
 */
using System;
using Runtime2;
using Domain;
namespace Reporting.Oncology
{
    [Serializable]
    public class OncologyCase : Common.Data.PersistentObjectBase
    {
        #region Константы для лексики
        private static readonly FieldNames.FieldName SchetSluchOnkIDField = new FieldNames.FieldName("SchetSluchOnkID");
        private static readonly FieldNames.FieldName MTSTZField = new FieldNames.FieldName("MTSTZ");
        private static readonly FieldNames.FieldName SODField = new FieldNames.FieldName("SOD");
        private static readonly FieldNames.FieldName K_FRField = new FieldNames.FieldName("K_FR");
        private static readonly FieldNames.FieldName WEIField = new FieldNames.FieldName("WEI");
        private static readonly FieldNames.FieldName HEIField = new FieldNames.FieldName("HEI");
        private static readonly FieldNames.FieldName BSAField = new FieldNames.FieldName("BSA");
        private static readonly FieldNames.FieldName DS1_TField = new FieldNames.FieldName("DS1_T");
        private static readonly FieldNames.FieldName STADField = new FieldNames.FieldName("STAD");
        private static readonly FieldNames.FieldName ONK_TField = new FieldNames.FieldName("ONK_T");
        private static readonly FieldNames.FieldName ONK_NField = new FieldNames.FieldName("ONK_N");
        private static readonly FieldNames.FieldName ONK_MField = new FieldNames.FieldName("ONK_M");

        private static readonly FieldNames.FieldName SchetSluchField = new FieldNames.FieldName("SchetSluch");
        private static readonly FieldNames.FieldName SchetSluchOnkDiagsField = new FieldNames.FieldName("SchetSluchOnkDiags");
        private static readonly FieldNames.FieldName SchetSluchOnkProtsField = new FieldNames.FieldName("SchetSluchOnkProts");
        private static readonly FieldNames.FieldName SchetUslOnksField = new FieldNames.FieldName("SchetUslOnks");
        #endregion

        #region Конструкторы
        /// <summary>
        /// The public constructor fixes the data name to "IES.SCHET_SLUCH_ONK", the same string
        /// both Load overloads pass, so instances made either way bind to the same definition.
        /// </summary>
        public OncologyCase() : base("IES.SCHET_SLUCH_ONK")
        {
        }

        /// <summary>
        /// Lets a derived class bind to a different data name; CreateCopy also builds its new
        /// instance through this constructor.
        /// </summary>
        protected OncologyCase(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Receives an object definition, session and primary key value and forwards them unchanged
        /// to the base; CreateWith is the caller of it shown here.
        /// </summary>
        protected OncologyCase(Data2.ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Forwards deserialization to the base constructor with the same signature, so a
        /// serialized instance is rebuilt as an OncologyCase rather than as the base type.
        /// </summary>
        protected OncologyCase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The base calls this when it needs an instance bound to a definition, session and key;
        /// returning this subclass keeps the typed properties available on objects the base
        /// constructs.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWith
        (
            Data2.ObjectDefinition f,
            Session s,
            object ap
        )
        {
            return new OncologyCase(f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The new instance is built from the data name read back from this one, so it keeps
            // that name even when it was set through the protected string constructor rather than
            // defaulting to "IES.SCHET_SLUCH_ONK".
            return new OncologyCase(EntityHelper.GetDataName(this));
        }
        #endregion

        #region Свойства полей
        /// <summary>
        /// Уникальный идентификатор записи в таблице Счет_Случ_Онк
        /// </summary>
        public Types.IdValue SchetSluchOnkID
        {
            get
            {
                // The double cast through object moves the type check to run time, so reading this
                // property throws InvalidCastException if the stored field is not an IdValue. The
                // field name is a plain string, so a mismatch with the data definition is not
                // caught at compile time.
                return (Types.IdValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchOnkID");
            }
        }
        /// <summary>
        /// Признак выявления отдаленных метастазов
        /// </summary>
        public CodeTypes.CodeValue MTSTZ
        {
            get
            {
                return (CodeTypes.CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "MTSTZ");
            }
        }
        /// <summary>
        /// Суммарная очаговая доза
        /// </summary>
        public MoneyTypes.MoneyValue SOD
        {
            get
            {
                // SOD, WEI and BSA use MoneyValue while MTSTZ, K_FR and HEI use CodeValue; like
                // every scalar property in this class they have no setter and cast the raw field
                // object.
                return (MoneyTypes.MoneyValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "SOD");
            }
        }
        /// <summary>
        /// Количество фракций проведения лучевой терапии
        /// </summary>
        public CodeTypes.CodeValue K_FR
        {
            get
            {
                return (CodeTypes.CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "K_FR");
            }
        }
        /// <summary>
        /// Масса тела
        /// </summary>
        public MoneyTypes.MoneyValue WEI
        {
            get
            {
                return (MoneyTypes.MoneyValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "WEI");
            }
        }
        /// <summary>
        /// Рост
        /// </summary>
        public CodeTypes.CodeValue HEI
        {
            get
            {
                return (CodeTypes.CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "HEI");
            }
        }
        /// <summary>
        /// Площадь поверхности тела
        /// </summary>
        public MoneyTypes.MoneyValue BSA
        {
            get
            {
                return (MoneyTypes.MoneyValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "BSA");
            }
        }
        /// <summary>
        /// Повод обращения
        /// </summary>
        public OnkReasons.OnkReason DS1_T
        {
            get
            {
                // Unlike the scalar properties, the field object is first unwrapped by
                // ValueConverter.GetValue and only then cast, and assignment goes through
                // ValueWriter.SetValue on the same field; STAD, ONK_T, ONK_N, ONK_M and SchetSluch
                // follow this same read/write path.
                return (OnkReasons.OnkReason)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DS1_T"));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DS1_T"), value);
            }
        }

        /// <summary>
        /// Стадия выявленного злокачественного новообразования
        /// </summary>
        public Stadiums.StadiumRecord STAD
        {
            get
            {
                return (Stadiums.StadiumRecord)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "STAD"));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "STAD"), value);
            }
        }

        /// <summary>
        /// Категория Т (стадия первичной опухоли) TNM
        /// </summary>
        public Tumors.TumorRecord ONK_T
        {
            get
            {
                return (Tumors.TumorRecord)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ONK_T"));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ONK_T"), value);
            }
        }

        /// <summary>
        /// Категория N (состояние регионарных лимфатических узлов) TNM
        /// </summary>
        public Nodes.NodusRecord ONK_N
        {
            get
            {
                return (Nodes.NodusRecord)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ONK_N"));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ONK_N"), value);
            }
        }

        /// <summary>
        /// Категория M (наличие отдаленных метастазов) TNM
        /// </summary>
        public MetastasisModel.Metastasis ONK_M
        {
            get
            {
                return (MetastasisModel.Metastasis)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ONK_M"));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ONK_M"), value);
            }
        }

        /// <summary>
        /// Случай лечения пациента с онкологическим заболеванием
        /// </summary>
        public Insurance.Claims.AccountCase SchetSluch
        {
            get
            {
                // Links this record to its AccountCase; if GetValue yields null, the cast passes
                // the null through rather than throwing.
                return (Insurance.Claims.AccountCase)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
            }
        }

        /// <summary>
        /// Сведения о проведенной диагностике
        /// </summary>
        public EntityCollections.EntityCollection SchetSluchOnkDiags
        {
            get
            {
                // The collection properties hand back the object held in the field set, with no
                // conversion, and no setter exists to replace it through this class.
                return (EntityCollections.EntityCollection)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchOnkDiags");
            }
        }
        /// <summary>
        /// Протоколы лечения
        /// </summary>
        public EntityCollections.EntityCollection SchetSluchOnkProts
        {
            get
            {
                return (EntityCollections.EntityCollection)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchOnkProts");
            }
        }
        /// <summary>
        /// Оказанные медицинские услуги
        /// </summary>
        public EntityCollections.EntityCollection SchetUslOnks
        {
            get
            {
                return (EntityCollections.EntityCollection)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUslOnks");
            }
        }
        #endregion
        /// <summary>
        /// Hides the base Load with a typed result. The (object) cast on s makes the null test a
        /// plain reference comparison, ignoring any == operator Session may define. Without a
        /// session, EntityFactory.Create is called; with one, EntityLoader.Create receives it. In
        /// both cases f passes through unchanged, and the cast throws InvalidCastException if the
        /// returned object is not an OncologyCase.
        /// </summary>
        public static new OncologyCase Load(bool f = true, Session s = null)
        {
            if ((object)s == null)
            {
                return (OncologyCase)(object)EntityFactory.Create("IES.SCHET_SLUCH_ONK", f);
            }

            return (OncologyCase)(object)EntityLoader.Create(s, "IES.SCHET_SLUCH_ONK", f);
        }

        /// <summary>
        /// Takes an object value instead of a flag and routes it to EntityCreator.Load without a
        /// session or to EntityFinder.Load with one. Because the other overload takes bool,
        /// Load(true) binds there, while a non-bool argument such as Load(5) binds here, since int
        /// has no implicit conversion to bool.
        /// </summary>
        public static new OncologyCase Load(object f, Session s = null)
        {
            if ((object)s == null)
            {
                return (OncologyCase)(object)EntityCreator.Load("IES.SCHET_SLUCH_ONK", f);
            }

            return (OncologyCase)(object)EntityFinder.Load(s, "IES.SCHET_SLUCH_ONK", f);
        }
    }
}
