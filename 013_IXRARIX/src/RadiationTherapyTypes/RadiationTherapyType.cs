/*
 * Exposes rows of IES.N017_RADIATION_THERAPY_TYPES through typed getters on a persistent base
 * object, following the same pattern as the other entities here. Construction binds an instance to
 * the data name, to a definition, session and key, or to serialized state, and the CreateWrapper
 * and CreateCopy overrides let the base produce instances of this concrete class. Each getter
 * sends one column name to Runtime2.FieldAccessor with Runtime2.EntityAccess.phc(this) and casts
 * the value. LoadRadiationType and FindRadiationType take a session-less runtime path when the
 * session is null and a session-bound path otherwise. The static constructor prepares FieldName
 * objects for the five columns.
 */
namespace RadiationTherapyTypes
{
    using System;
    using System.CodeDom.Compiler;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    /// <summary>
    /// Назначения (ЛУЧ) ()
    /// </summary>
    [Serializable]
    public partial class RadiationTherapyType : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The literal IES.N017_RADIATION_THERAPY_TYPES is repeated in both static methods and must
        /// be changed in all three places at once.
        /// </summary>
        public RadiationTherapyType() : base("IES.N017_RADIATION_THERAPY_TYPES") { }

        protected RadiationTherapyType(string DataName) : base(DataName) { }

        /// <summary>
        /// Receives a definition, session and primary key and forwards all three unchanged to the
        /// base; CreateWrapper is its caller.
        /// </summary>
        protected RadiationTherapyType(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// The serialization runtime uses this constructor to restore an instance of this
        /// [Serializable] class, with the base doing the work.
        /// </summary>
        protected RadiationTherapyType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected override EntityModels.EntityInstance CreateWrapper(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            // Constructing RadiationTherapyType here, not a base type, keeps instances created
            // through this override castable to this class.
            return new RadiationTherapyType(definition, session, pkValue);
        }
        /// <summary>
        /// Создание нового экземпляра, по схеме этого, не на основе данных
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Because the only single-argument constructor takes a string, the result of
            // Runtime2.EntityHelper.osj(this) is used as a data name and no field values are
            // passed along.
            return new RadiationTherapyType(Runtime2.EntityHelper.osj(this));
        }
        #region Properties

        public Types.IdValue RadiationTypeId()
        {
            // Reads the key column N017RadiationTherapyTypesID fresh on each call; an incompatible
            // stored type makes the cast throw InvalidCastException.
            return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N017RadiationTherapyTypesID");
        }
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue TuchTypeId()
        {
            // Method names read Tuch while the column literals are ID_TLuch and TLuch_NAME; the
            // literals, not the method names, decide which column is read.
            return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_TLuch");
        }
        public __ne48c0643124cfecc19c98cff.TextValue TuchName()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TLuch_NAME");
        }
        public b48ed280d5714673a5a2285833469aac.DateValue StartDate()
        {
            // The start and end dates are read from DATEBEG and DATEEND as DateValue, and neither
            // getter compares them.
            return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG");
        }
        public b48ed280d5714673a5a2285833469aac.DateValue EndDate()
        {
            return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND");
        }
        #endregion
        #region Static(by PrimaryKey)

        /// <summary>
        /// Loads without any key, sending just the data name and forUpdate; omitting forUpdate
        /// passes true.
        /// </summary>
        public static RadiationTherapyType LoadRadiationType(bool forUpdate = true, Domain.Session session = null)
        {
            // The null check decides the runtime path: Runtime2.EntityFactory with no session, or
            // Runtime2.EntityLoader with the session first.
            if (session == null)
            {
                return (RadiationTherapyType)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.N017_RADIATION_THERAPY_TYPES", forUpdate);
            }
            return (RadiationTherapyType)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.N017_RADIATION_THERAPY_TYPES", forUpdate);
        }
        /// <summary>
        /// Прочитать данные объекта по указанному первичному ключу.
        /// Если объект не существует, то будет возвращено значение null.
        /// </summary>
        /// <param name="pkValue">Первичный ключ объекта чтение данных которого необходимо выполнить.</param>
        /// <param name="session">Это соединение контролирующее сессию работы к базе данных. В терминах UnitOfWork это контекст транзакции по работе с БД.</param>
        public static RadiationTherapyType FindRadiationType(object pkValue, Domain.Session session = null)
        {
            // With no session the key goes to Runtime2.EntityCreator.osz; with one it goes to
            // Runtime2.EntityFinder alongside that session.
            if (session == null)
            {
                return (RadiationTherapyType)Runtime2.EntityCreator.osz("IES.N017_RADIATION_THERAPY_TYPES", pkValue);
            }
            // The result is cast directly, so only null or a RadiationTherapyType can come back
            // without an exception.
            return (RadiationTherapyType)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.N017_RADIATION_THERAPY_TYPES", pkValue);
        }
        #endregion
        /// <summary>
        /// Called once before first use of the type; the FieldName values must match the getters'
        /// column literals exactly, since nothing here ties them together.
        /// </summary>
        static RadiationTherapyType()
        {
            a0b22de075104f40967f9a22738f3d7b = new FieldNames.FieldName("N017RadiationTherapyTypesID");
            izy = new FieldNames.FieldName("ID_TLuch");
            izz = new FieldNames.FieldName("TLuch_NAME");
            jaa = new FieldNames.FieldName("DATEBEG");
            f28922ee68d64488bf8fd4b158d04d74 = new FieldNames.FieldName("DATEEND");
        }
    }
}
