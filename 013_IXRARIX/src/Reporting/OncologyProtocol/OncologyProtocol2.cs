/*
 * Maps a record of "IES.SCHET_SLUCH_ONK_PROT" onto typed properties: a read-only identifier and
 * start date, plus writable references to the owning OncologyCase and to a ProtocolRecord. The
 * references are unwrapped with ValueConverter before casting and written through ValueWriter,
 * while the scalar fields are cast straight from the field object. Instances come from the public
 * constructor, from the base through CreateWith and CreateCopy, or from the static Load overloads.
 */
using System;
using Runtime2;
using Domain;
namespace Reporting.OncologyProtocol
{
    [Serializable]
    public class OncologyProtocol2 : Common.Data.PersistentObjectBase
    {
        #region Константы для лексики
        private static readonly FieldNames.FieldName SchetSluchOnkProtIDField = new FieldNames.FieldName("SchetSluchOnkProtID");

        private static readonly FieldNames.FieldName D_PROTField = new FieldNames.FieldName("D_PROT");

        private static readonly FieldNames.FieldName SchetSluchOnkField = new FieldNames.FieldName("SchetSluchOnk");
        private static readonly FieldNames.FieldName PROTField = new FieldNames.FieldName("PROT");
        #endregion

        #region Конструкторы
        public OncologyProtocol2() : base("IES.SCHET_SLUCH_ONK_PROT")
        {
        }

        protected OncologyProtocol2(string DataName)
            : base(DataName)
        {
        }

        protected OncologyProtocol2(Data2.ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected OncologyProtocol2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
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
            // Returning this subclass lets the base construct protocol records that expose the
            // typed properties below.
            return new OncologyProtocol2(f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new OncologyProtocol2(EntityHelper.GetDataName(this));
        }
        #endregion

        #region Свойства полей
        /// <summary>
        /// Уникальный идентификатор записи в таблице Счет_Случ_Онк_Прот.
        /// </summary>
        public Types.IdValue SchetSluchOnkProtID
        {
            get
            {
                return (Types.IdValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchOnkProtID");
            }
        }
        /// <summary>
        /// Дата начала лечения по протоколу
        /// </summary>
        public DateTypes.DateValue D_PROT
        {
            get
            {
                // Read-only DateValue cast of the raw field object, so a field holding another
                // type throws InvalidCastException when read.
                return (DateTypes.DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "D_PROT");
            }
        }
        /// <summary>
        /// Случай АПЛ
        /// </summary>
        public Reporting.Oncology.OncologyCase SchetSluchOnk
        {
            get
            {
                return (Reporting.Oncology.OncologyCase)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchOnk"));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchOnk"), value);
            }
        }

        /// <summary>
        /// Протокол
        /// </summary>
        public Protocols.ProtocolRecord PROT
        {
            get
            {
                // PROT and SchetSluchOnk are the only settable members of this class; both write
                // through ValueWriter.SetValue on the field found by name.
                return (Protocols.ProtocolRecord)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PROT"));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PROT"), value);
            }
        }
        #endregion
        /// <summary>
        /// Chooses EntityFactory.Create when no session is given and EntityLoader.Create otherwise,
        /// forwarding the flag and casting the result to OncologyProtocol2.
        /// </summary>
        public static new OncologyProtocol2 Load(bool f = true, Session s = null)
        {
            if ((object)s == null)
            {
                return (OncologyProtocol2)(object)EntityFactory.Create("IES.SCHET_SLUCH_ONK_PROT", f);
            }

            return (OncologyProtocol2)(object)EntityLoader.Create(s, "IES.SCHET_SLUCH_ONK_PROT", f);
        }

        /// <summary>
        /// Applies the same session split to an object argument, between EntityCreator.Load and
        /// EntityFinder.Load; a null result stays null after the cast.
        /// </summary>
        public static new OncologyProtocol2 Load(object f, Session s = null)
        {
            if ((object)s == null)
            {
                return (OncologyProtocol2)(object)EntityCreator.Load("IES.SCHET_SLUCH_ONK_PROT", f);
            }

            return (OncologyProtocol2)(object)EntityFinder.Load(s, "IES.SCHET_SLUCH_ONK_PROT", f);
        }
    }
}
