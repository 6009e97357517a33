/*
 * Gives typed access to rows of IES.N014_SURG_TREAT by building on the shared persistent object
 * base. The constructors tie an instance to the data name, to a definition, session and key, or to
 * serialized state, and the overrides let the base create new instances of this class. Each getter
 * reads one column through Runtime2.FieldAccessor using Runtime2.EntityAccess.phc(this) and a
 * column literal, then casts the value. The static LoadSurgTreatment and FindSurgTreatment branch
 * on a null session between a session-less and a session-bound runtime call.
 */
namespace SurgTreatments
{
    using System;
    using System.CodeDom.Compiler;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    [Serializable]
    public partial class SurgTreatment : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Uses the same data name as LoadSurgTreatment and FindSurgTreatment, which keeps new and
        /// loaded instances on one data object.
        /// </summary>
        public SurgTreatment() : base("IES.N014_SURG_TREAT") { }

        protected SurgTreatment(string DataName) : base(DataName) { }

        /// <summary>
        /// Forwards definition, session (named apartment) and primary key to the base; reached from
        /// CreateWrapper.
        /// </summary>
        protected SurgTreatment(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// Deserialization constructor for this [Serializable] type; it relies entirely on the base
        /// to restore state.
        /// </summary>
        protected SurgTreatment(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected override EntityModels.EntityInstance CreateWrapper(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            // Returns the concrete class so that instances created through this override pass the
            // casts to SurgTreatment.
            return new SurgTreatment(definition, session, pkValue);
        }
        /// <summary>
        /// Создание нового экземпляра, по схеме этого, не на основе данных
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Resolves to the protected data-name constructor, so the copy is made from the string
            // returned by Runtime2.EntityHelper.osj(this) and no field values are passed to it.
            return new SurgTreatment(Runtime2.EntityHelper.osj(this));
        }
        #region Properties

        public Types.IdValue SurgTreatmentId()
        {
            // Reads key column N014SurgTreatID via the accessor on every call; the cast throws
            // InvalidCastException for a value of another type.
            return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N014SurgTreatID");
        }
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue ThirTypeId()
        {
            // The code column is ID_THir and the name column THir_NAME; these literals must match
            // the stored schema exactly.
            return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_THir");
        }
        public __ne48c0643124cfecc19c98cff.TextValue ThirName()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "THir_NAME");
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
        /// Sends no key, only the data name and forUpdate, which is true by default.
        /// </summary>
        public static SurgTreatment LoadSurgTreatment(bool forUpdate = true, Domain.Session session = null)
        {
            // A null session uses Runtime2.EntityFactory; a given session is passed first to
            // Runtime2.EntityLoader.
            if (session == null)
            {
                return (SurgTreatment)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.N014_SURG_TREAT", forUpdate);
            }
            return (SurgTreatment)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.N014_SURG_TREAT", forUpdate);
        }
        /// <summary>
        /// Прочитать данные объекта по указанному первичному ключу.
        /// Если объект не существует, то будет возвращено значение null.
        /// </summary>
        /// <param name="pkValue">Первичный ключ объекта чтение данных которого необходимо выполнить.</param>
        /// <param name="session">Это соединение контролирующее сессию работы к базе данных. В терминах UnitOfWork это контекст транзакции по работе с БД.</param>
        public static SurgTreatment FindSurgTreatment(object pkValue, Domain.Session session = null)
        {
            // The key goes to Runtime2.EntityCreator.osz when no session is given, or to
            // Runtime2.EntityFinder together with the session.
            if (session == null)
            {
                return (SurgTreatment)Runtime2.EntityCreator.osz("IES.N014_SURG_TREAT", pkValue);
            }
            // A directly cast result means a wrong entity type throws InvalidCastException rather
            // than returning null.
            return (SurgTreatment)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.N014_SURG_TREAT", pkValue);
        }
        #endregion
        /// <summary>
        /// Runs once before first use and sets the FieldName fields from the same five literals the
        /// getters read.
        /// </summary>
        static SurgTreatment()
        {
            izf = new FieldNames.FieldName("N014SurgTreatID");
            dce55f586ede4da9852fc21a06975672 = new FieldNames.FieldName("ID_THir");
            c53bd997f08e4e9499968295953452c8 = new FieldNames.FieldName("THir_NAME");
            izg = new FieldNames.FieldName("DATEBEG");
            izh = new FieldNames.FieldName("DATEEND");
        }
    }
}
