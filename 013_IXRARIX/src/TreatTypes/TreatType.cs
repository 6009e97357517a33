/*
 * Represents rows of IES.N013_TREAT_TYPE as typed entities on top of the shared persistent object
 * base. The constructors bind an instance to the data name, to a definition, session and key, or
 * to serialized state, and CreateWrapper and CreateCopy let the base make new instances of this
 * class. Getters pass one column literal each, with Runtime2.EntityAccess.phc(this), to
 * Runtime2.FieldAccessor and cast the value. LoadTreatType and FindTreatType use a session-less
 * call when no session is given and a session-bound call otherwise.
 */
namespace TreatTypes
{
    using System;
    using System.CodeDom.Compiler;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    [Serializable]
    public partial class TreatType : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The same literal IES.N013_TREAT_TYPE is used by LoadTreatType and FindTreatType and must
        /// be kept identical.
        /// </summary>
        public TreatType() : base("IES.N013_TREAT_TYPE") { }

        protected TreatType(string DataName) : base(DataName) { }

        /// <summary>
        /// Passes definition, session (called apartment) and key straight to the base for
        /// CreateWrapper.
        /// </summary>
        protected TreatType(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// Constructor used when deserializing this [Serializable] class; the base restores
        /// everything.
        /// </summary>
        protected TreatType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected override EntityModels.EntityInstance CreateWrapper(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            // Returning TreatType keeps instances made through this override compatible with the
            // casts in the static methods.
            return new TreatType(definition, session, pkValue);
        }
        /// <summary>
        /// Создание нового экземпляра, по схеме этого, не на основе данных
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The string from Runtime2.EntityHelper.osj(this) picks the data-name constructor, so
            // the copy shares only that name with this instance.
            return new TreatType(Runtime2.EntityHelper.osj(this));
        }
        #region Properties

        public Types.IdValue TreatTypeId()
        {
            // Reads key column N013TreatTypeID on every call; a stored value of another type makes
            // the cast throw.
            return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N013TreatTypeID");
        }
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue LechTypeId()
        {
            // ID_TLech and TLech_NAME are read as code and text values; the literals decide the
            // columns.
            return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_TLech");
        }
        public __ne48c0643124cfecc19c98cff.TextValue LechTypeName()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TLech_NAME");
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
        /// Passes no key: only the data name and forUpdate, which defaults to true.
        /// </summary>
        public static TreatType LoadTreatType(bool forUpdate = true, Domain.Session session = null)
        {
            // Without a session the request goes to Runtime2.EntityFactory; with one,
            // Runtime2.EntityLoader gets the session first.
            if (session == null)
            {
                return (TreatType)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.N013_TREAT_TYPE", forUpdate);
            }
            return (TreatType)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.N013_TREAT_TYPE", forUpdate);
        }
        /// <summary>
        /// Прочитать данные объекта по указанному первичному ключу.
        /// Если объект не существует, то будет возвращено значение null.
        /// </summary>
        /// <param name="pkValue">Первичный ключ объекта чтение данных которого необходимо выполнить.</param>
        /// <param name="session">Это соединение контролирующее сессию работы к базе данных. В терминах UnitOfWork это контекст транзакции по работе с БД.</param>
        public static TreatType FindTreatType(object pkValue, Domain.Session session = null)
        {
            // A null session routes the key to Runtime2.EntityCreator.osz; otherwise
            // Runtime2.EntityFinder receives the session as well.
            if (session == null)
            {
                return (TreatType)Runtime2.EntityCreator.osz("IES.N013_TREAT_TYPE", pkValue);
            }
            return (TreatType)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.N013_TREAT_TYPE", pkValue);
        }
        #endregion
        /// <summary>
        /// Executes once before the type's first use, filling the FieldName fields from the five
        /// column literals the getters also use.
        /// </summary>
        static TreatType()
        {
            iyu = new FieldNames.FieldName("N013TreatTypeID");
            iyv = new FieldNames.FieldName("ID_TLech");
            iyw = new FieldNames.FieldName("TLech_NAME");
            iyx = new FieldNames.FieldName("DATEBEG");
            iyy = new FieldNames.FieldName("DATEEND");
        }
    }
}
