/*
 * Maps a record of the data object "IES.SCHET_SLUCH_ONK_DIAG" to typed properties using the same
 * name-based field lookup as OncologyCase. The diagnostic code, result, date, decision result and
 * type are read-only casts of the stored field objects. SchetSluchOnk is a writable reference back
 * to an OncologyCase, read through ValueConverter and written through ValueWriter. Construction
 * hooks and the static Load overloads follow the OncologyCase pattern with this data name.
 */
using System;
using Runtime2;
using Domain;
namespace Reporting.OncologyDiagnosis
{
    [Serializable]
    public class OncologyDiagnosis2 : Common.Data.PersistentObjectBase
    {
        #region Константы для лексики
        private static readonly FieldNames.FieldName SchetSluchOnkDiagIDField = new FieldNames.FieldName("SchetSluchOnkDiagID");

        private static readonly FieldNames.FieldName DIAG_CODEField = new FieldNames.FieldName("DIAG_CODE");
        private static readonly FieldNames.FieldName DIAG_RSLTField = new FieldNames.FieldName("DIAG_RSLT");
        private static readonly FieldNames.FieldName DIAG_DATEField = new FieldNames.FieldName("DIAG_DATE");
        private static readonly FieldNames.FieldName REC_RSLTField = new FieldNames.FieldName("REC_RSLT");
        private static readonly FieldNames.FieldName DIAG_TIPField = new FieldNames.FieldName("DIAG_TIP");

        private static readonly FieldNames.FieldName SchetSluchOnkField = new FieldNames.FieldName("SchetSluchOnk");
        #endregion

        #region Конструкторы
        /// <summary>
        /// The data name here is the same string both Load overloads pass, so directly constructed
        /// and loaded diagnoses share one definition.
        /// </summary>
        public OncologyDiagnosis2() : base("IES.SCHET_SLUCH_ONK_DIAG")
        {
        }

        protected OncologyDiagnosis2(string DataName)
            : base(DataName)
        {
        }

        protected OncologyDiagnosis2(Data2.ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected OncologyDiagnosis2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateWith
        (
            Data2.ObjectDefinition f,
            Session s,
            object ap
        )
        {
            // Returns this subclass so that objects the base builds from a definition, session and
            // key expose the diagnosis properties.
            return new OncologyDiagnosis2(f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new OncologyDiagnosis2(EntityHelper.GetDataName(this));
        }
        #endregion

        #region Свойства полей
        /// <summary>
        /// Уникальный идентификатор записи в таблице SCHET_SLUCH_ONK_DIAG
        /// </summary>
        public Types.IdValue SchetSluchOnkDiagID
        {
            get
            {
                // Read-only identifier; the cast throws InvalidCastException if the field holds
                // anything other than an IdValue.
                return (Types.IdValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchOnkDiagID");
            }
        }
        /// <summary>
        /// Диагностика выполнена, выявлено подозрение на злокачественное новообразование или подтверждено наличие злокачественного новообразования
        /// </summary>
        public TextTypes.TextValue DIAG_CODE
        {
            get
            {
                // DIAG_CODE is a TextValue, DIAG_RSLT and REC_RSLT are CodeTypes.CodeValue, and
                // DIAG_TIP is DictionaryTypes.CodeValue. These are distinct type names despite the
                // shared short name, and each cast must match what the field actually holds or
                // reading throws.
                return (TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DIAG_CODE");
            }
        }
        /// <summary>
        /// Результат проведения диагностики и дополнительных исследований
        /// </summary>
        public CodeTypes.CodeValue DIAG_RSLT
        {
            get
            {
                return (CodeTypes.CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DIAG_RSLT");
            }
        }
        /// <summary>
        /// Дата диагностики и дополнительных исследований
        /// </summary>
        public DateTypes.DateValue DIAG_DATE
        {
            get
            {
                // The date is cast straight from the field object, with no ValueConverter step,
                // and cannot be assigned through this class.
                return (DateTypes.DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DIAG_DATE");
            }
        }
        /// <summary>
        /// Результат установления диагноза
        /// </summary>
        public CodeTypes.CodeValue REC_RSLT
        {
            get
            {
                return (CodeTypes.CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "REC_RSLT");
            }
        }
        /// <summary>
        /// Характер проведенных диагностических мероприятий
        /// </summary>
        public DictionaryTypes.CodeValue DIAG_TIP
        {
            get
            {
                return (DictionaryTypes.CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DIAG_TIP");
            }
        }
        /// <summary>
        /// Случай АПЛ с подозрением или наличием онкозаболевания
        /// </summary>
        public Reporting.Oncology.OncologyCase SchetSluchOnk
        {
            get
            {
                // Getting unwraps the field value and casts it to OncologyCase. Setting writes the
                // case into the same field through ValueWriter, which is how a diagnosis is
                // attached to its case through this class.
                return (Reporting.Oncology.OncologyCase)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchOnk"));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchOnk"), value);
            }
        }
        #endregion
        /// <summary>
        /// Without a session the flag goes to EntityFactory.Create, otherwise to
        /// EntityLoader.Create together with the session; the (object) cast keeps the null test a
        /// reference comparison.
        /// </summary>
        public static new OncologyDiagnosis2 Load(bool f = true, Session s = null)
        {
            if ((object)s == null)
            {
                return (OncologyDiagnosis2)(object)EntityFactory.Create("IES.SCHET_SLUCH_ONK_DIAG", f);
            }

            return (OncologyDiagnosis2)(object)EntityLoader.Create(s, "IES.SCHET_SLUCH_ONK_DIAG", f);
        }

        /// <summary>
        /// An object argument routes to EntityCreator.Load or, given a session, to
        /// EntityFinder.Load; a bool argument binds to the other overload instead.
        /// </summary>
        public static new OncologyDiagnosis2 Load(object f, Session s = null)
        {
            if ((object)s == null)
            {
                return (OncologyDiagnosis2)(object)EntityCreator.Load("IES.SCHET_SLUCH_ONK_DIAG", f);
            }

            return (OncologyDiagnosis2)(object)EntityFinder.Load(s, "IES.SCHET_SLUCH_ONK_DIAG", f);
        }
    }
}
