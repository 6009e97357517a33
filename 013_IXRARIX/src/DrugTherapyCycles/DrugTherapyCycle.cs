/*
 * Maps one row of the IES.N016_DRUG_THERAPY_CYCLES data object to a typed entity. The constructors
 * bind an instance to that data name, to a definition, session and key, or to serialized state.
 * Each getter reads one column by passing its name string, with Runtime2.EntityAccess.phc(this),
 * to the shared Runtime2.FieldAccessor call and casting the result. The static Load and Find
 * methods choose a session-less runtime call when no session is given and a session-bound one
 * otherwise, then cast the entity to this class. The static constructor builds FieldName objects
 * for the same five column names the getters use, so both lists must change together.
 */
namespace DrugTherapyCycles
{
    using System;
    using System.CodeDom.Compiler;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    /// <summary>
    /// Циклы ()
    /// </summary>
    [Serializable]
    public partial class DrugTherapyCycle : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The data name here must stay identical to the string passed in LoadDrugCycle and
        /// FindDrugCycle for created and loaded instances to refer to the same data object.
        /// </summary>
        public DrugTherapyCycle() : base("IES.N016_DRUG_THERAPY_CYCLES") { }

        protected DrugTherapyCycle(string DataName) : base(DataName) { }

        /// <summary>
        /// The session parameter is named apartment but is handed straight to the base together
        /// with the definition and primary key.
        /// </summary>
        protected DrugTherapyCycle(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// This is the constructor the serialization runtime looks for when rebuilding this
        /// [Serializable] type; all state handling is left to the base.
        /// </summary>
        protected DrugTherapyCycle(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected override EntityModels.EntityInstance CreateWrapper(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            // Returning this concrete class rather than the base keeps instances made through this
            // override castable to DrugTherapyCycle.
            return new DrugTherapyCycle(definition, session, pkValue);
        }
        /// <summary>
        /// Создание нового экземпляра, по схеме этого, не на основе данных
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The only one-argument constructor takes a data name, so the copy is built from the
            // string returned by Runtime2.EntityHelper.osj for this instance and gets nothing else
            // from it.
            return new DrugTherapyCycle(Runtime2.EntityHelper.osj(this));
        }
        #region Properties

        public Types.IdValue DrugCycleId()
        {
            // Reads the primary-key column N016DrugTherapyCyclesID on every call, with no caching
            // in this class, and the direct cast throws InvalidCastException if the stored value
            // has another type.
            return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N016DrugTherapyCyclesID");
        }
        /// <summary>
        /// Препарат
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue LekCycleId()
        {
            return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_TLek_V");
        }
        public __ne48c0643124cfecc19c98cff.TextValue LekCycleName()
        {
            // The drug columns here end in _V, while the therapy line entity uses _L; each literal
            // must match the stored column name exactly.
            return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TLek_NAME_V");
        }
        public b48ed280d5714673a5a2285833469aac.DateValue StartDate()
        {
            return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG");
        }
        public b48ed280d5714673a5a2285833469aac.DateValue EndDate()
        {
            return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND");
        }
        #endregion
        #region Static(by PrimaryKey)

        /// <summary>
        /// Takes no key and passes only the data name and forUpdate, so a call with no arguments
        /// asks for update mode because forUpdate defaults to true.
        /// </summary>
        public static DrugTherapyCycle LoadDrugCycle(bool forUpdate = true, Domain.Session session = null)
        {
            // With no session the request goes to Runtime2.EntityFactory, which receives no
            // session; otherwise Runtime2.EntityLoader gets the session as its first argument.
            if (session == null)
            {
                return (DrugTherapyCycle)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.N016_DRUG_THERAPY_CYCLES", forUpdate);
            }
            return (DrugTherapyCycle)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.N016_DRUG_THERAPY_CYCLES", forUpdate);
        }
        /// <summary>
        /// Прочитать данные объекта по указанному первичному ключу.
        /// Если объект не существует, то будет возвращено значение null.
        /// </summary>
        /// <param name="pkValue">Первичный ключ объекта чтение данных которого необходимо выполнить.</param>
        /// <param name="session">Это соединение контролирующее сессию работы к базе данных. В терминах UnitOfWork это контекст транзакции по работе с БД.</param>
        public static DrugTherapyCycle FindDrugCycle(object pkValue, Domain.Session session = null)
        {
            // A null session sends only the name and key to Runtime2.EntityCreator.osz; otherwise
            // Runtime2.EntityFinder also gets the session as its first argument.
            if (session == null)
            {
                return (DrugTherapyCycle)Runtime2.EntityCreator.osz("IES.N016_DRUG_THERAPY_CYCLES", pkValue);
            }
            // The cast is direct, so a non-null result of another entity type throws
            // InvalidCastException instead of yielding null.
            return (DrugTherapyCycle)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.N016_DRUG_THERAPY_CYCLES", pkValue);
        }
        #endregion
        /// <summary>
        /// Runs once, before the type is first used, and fills the static FieldName fields; the
        /// getters pass their own string literals, so a mismatch here is not caught by them.
        /// </summary>
        static DrugTherapyCycle()
        {
            cef74ea9583f4b6998aa8f086d83cc33 = new FieldNames.FieldName("N016DrugTherapyCyclesID");
            izq = new FieldNames.FieldName("ID_TLek_V");
            izr = new FieldNames.FieldName("TLek_NAME_V");
            izs = new FieldNames.FieldName("DATEBEG");
            izt = new FieldNames.FieldName("DATEEND");
        }
    }
}
