/*
 * Wraps one row of IES.N015_DRUG_THERAPY_LINES as a typed entity with the same shape as the drug
 * therapy cycle entity, differing in data name, key column and the _L suffix on its drug columns.
 * Instances come from the public constructor, from the base through CreateWrapper and CreateCopy,
 * or from deserialization. Getters hand a column name to Runtime2.FieldAccessor along with
 * Runtime2.EntityAccess.phc(this) and cast what comes back. LoadDrugLine and FindDrugLine branch
 * on whether a session is supplied and cast the result to DrugTherapyLine. The static constructor
 * repeats the five column names as FieldName objects.
 */
namespace DrugTherapyLines
{
    using System;
    using System.CodeDom.Compiler;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    /// <summary>
    /// Первичная линия лечения ()
    /// </summary>
    [Serializable]
    public partial class DrugTherapyLine : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// New instances are tied to IES.N015_DRUG_THERAPY_LINES, the same literal that
        /// LoadDrugLine and FindDrugLine pass, and the three must stay in step.
        /// </summary>
        public DrugTherapyLine() : base("IES.N015_DRUG_THERAPY_LINES") { }

        protected DrugTherapyLine(string DataName) : base(DataName) { }

        /// <summary>
        /// Used by CreateWrapper to attach an instance to a known definition, session and key;
        /// apartment is the session under another name.
        /// </summary>
        protected DrugTherapyLine(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// This deserialization constructor passes the serialized state to the base and adds
        /// nothing of its own.
        /// </summary>
        protected DrugTherapyLine(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected override EntityModels.EntityInstance CreateWrapper(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            // Building the concrete type here means base code that creates wrappers through this
            // override gets a DrugTherapyLine, which the static casts depend on.
            return new DrugTherapyLine(definition, session, pkValue);
        }
        /// <summary>
        /// Создание нового экземпляра, по схеме этого, не на основе данных
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The string from Runtime2.EntityHelper.osj(this) selects the protected data-name
            // constructor, so the new instance shares only that name with this one.
            return new DrugTherapyLine(Runtime2.EntityHelper.osj(this));
        }
        #region Properties

        public Types.IdValue DrugLineId()
        {
            // Every getter calls the accessor anew on each call; this one reads key column
            // N015DrugTherapyLinesID and casts to IdValue.
            return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N015DrugTherapyLinesID");
        }
        /// <summary>
        /// Препарат
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue LekLineId()
        {
            // Reads ID_TLek_L as a CodeValue; a value of another type makes the cast throw
            // InvalidCastException.
            return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_TLek_L");
        }
        public __ne48c0643124cfecc19c98cff.TextValue LekLineName()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TLek_NAME_L");
        }
        public b48ed280d5714673a5a2285833469aac.DateValue StartDate()
        {
            // DATEBEG and DATEEND are the same column names used by all five entities in this
            // document, each read as a DateValue with no ordering check here.
            return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG");
        }
        public b48ed280d5714673a5a2285833469aac.DateValue EndDate()
        {
            return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND");
        }
        #endregion
        #region Static(by PrimaryKey)

        /// <summary>
        /// No key is involved: only the data name and forUpdate are passed, and forUpdate is true
        /// unless the caller says otherwise.
        /// </summary>
        public static DrugTherapyLine LoadDrugLine(bool forUpdate = true, Domain.Session session = null)
        {
            // Without a session the entity comes from Runtime2.EntityFactory; with one,
            // Runtime2.EntityLoader receives the session ahead of the name and flag.
            if (session == null)
            {
                return (DrugTherapyLine)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.N015_DRUG_THERAPY_LINES", forUpdate);
            }
            return (DrugTherapyLine)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.N015_DRUG_THERAPY_LINES", forUpdate);
        }
        /// <summary>
        /// Прочитать данные объекта по указанному первичному ключу.
        /// Если объект не существует, то будет возвращено значение null.
        /// </summary>
        /// <param name="pkValue">Первичный ключ объекта чтение данных которого необходимо выполнить.</param>
        /// <param name="session">Это соединение контролирующее сессию работы к базе данных. В терминах UnitOfWork это контекст транзакции по работе с БД.</param>
        public static DrugTherapyLine FindDrugLine(object pkValue, Domain.Session session = null)
        {
            // A null session routes the key to Runtime2.EntityCreator.osz, otherwise to
            // Runtime2.EntityFinder together with the session.
            if (session == null)
            {
                return (DrugTherapyLine)Runtime2.EntityCreator.osz("IES.N015_DRUG_THERAPY_LINES", pkValue);
            }
            // A result of a different entity type would make the direct cast throw rather than
            // return null.
            return (DrugTherapyLine)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.N015_DRUG_THERAPY_LINES", pkValue);
        }
        #endregion
        /// <summary>
        /// Executes once per application domain before the first use of DrugTherapyLine; the five
        /// strings must match the getters' literals and the stored columns.
        /// </summary>
        static DrugTherapyLine()
        {
            cab396188cd046aeaf24e4b26654507b = new FieldNames.FieldName("N015DrugTherapyLinesID");
            d1b0562d00b3426dad5d5ed6770e1f57 = new FieldNames.FieldName("ID_TLek_L");
            izm = new FieldNames.FieldName("TLek_NAME_L");
            izn = new FieldNames.FieldName("DATEBEG");
            e4bbf50333034272a3756f91adcd620b = new FieldNames.FieldName("DATEEND");
        }
    }
}
