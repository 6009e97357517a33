/*
 * Wraps a persistent record stored under the data name "IES.ISSUE_TYPE" and exposes its key, code
 * and name as typed values, each read from the object's state by field name. Instances come from
 * the public constructor, from the two static lookups, or from the factory overrides that the base
 * class calls. The static constructor builds FieldName objects over the same field strings the
 * accessors use, so the two must change together.
 */
namespace App.IssueType
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using VirtualClinic;
    
    
    /// <summary>
    /// Проблема обращения
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.SerializableAttribute()]
    public partial class IssueType2 : Common.Data.PersistentObjectBase
    {
        #region Закрытые конструкторы
        /// <summary>
        /// The parameterless constructor fixes the data name to the same string the static lookups
        /// pass, so objects built here and objects loaded through those lookups refer to one kind
        /// of record.
        /// </summary>
        public IssueType2(): base("IES.ISSUE_TYPE")
        {
        }
        /// <summary>
        /// Конструктор объекта по умолчанию.
        /// </summary>
        protected IssueType2(string DataName): base(DataName)
        {
        }
        
        /// <summary>
        /// Конструктор объекта с привязкой ObjectDef.
        /// </summary>
        protected IssueType2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }


        /// <summary>
        /// Конструктор для пересылки данных.
        /// </summary>
        protected IssueType2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        #endregion
        #region Заводские методы
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) 
        { 
            // Hands the definition, session and key value to the matching protected constructor,
            // so an object the base class creates keeps this concrete type and its accessors.
            return new IssueType2(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateClone() 
        { 
            // The clone takes the data name read from this instance rather than the literal, so a
            // copy of an object built under another name through the protected string constructor
            // keeps that name.
            return new IssueType2(Runtime2.EntityHelper.GetDataName(this));
        }
        #endregion
        #region Прикладные методы
        
        #region Реквизиты
        
        /// <summary>
        /// Код (Primary, Required)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue IssueTypeId()
        {
            // Each accessor fetches this object's state, looks the field up by its stored name and
            // casts the result, so a stored value of another type makes the cast throw.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "IssueTypeID")));
        }

        
        /// <summary>
        /// Классификатор причин обращения (_MirsDispatchReason) (String)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue Code()
        {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "Code")));
        }

        
        /// <summary>
        /// Наименование (String)
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue Name()
        {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetState(this), "Name")));
        }
        #endregion
        
        /// <summary>
        /// Загрузить объект по идентификатору.
        /// </summary>
        public static IssueType2 GetIssueType(bool f = true, Domain.Session s = null)
        {
            // With no session the object comes from EntityFactory; given a session, EntityLoader
            // receives it, and f is passed on unchanged in both branches.
            if ((s == null))
            {
                return ((IssueType2)(Runtime2.EntityFactory.GetObject("IES.ISSUE_TYPE", f)));
            }
            else
            {
                return ((IssueType2)(Runtime2.EntityLoader.GetObject(s, "IES.ISSUE_TYPE", f)));
            }
        }
        
        /// <summary>
        /// Найти объект по идентификатору.
        /// </summary>
        public static IssueType2 GetIssueTypeByKey(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                // The key lookup splits the same way: EntityCreator without a session,
                // EntityFinder with one, each given the data name and the key f as received.
                return ((IssueType2)(Runtime2.EntityCreator.FindObject("IES.ISSUE_TYPE", f)));
            }
            else
            {
                return ((IssueType2)(Runtime2.EntityFinder.FindObject(s, "IES.ISSUE_TYPE", f)));
            }
        }
        
        /// <summary>
        /// Статический конструктор.
        /// </summary>
        static IssueType2()
        {
            // The key field is "IssueTypeID" with a capital ID while the method is IssueTypeId;
            // these strings must match the ones in the accessors above.
            IssueTypeIdField = new FieldNames.FieldName("IssueTypeID");
            CodeField = new FieldNames.FieldName("Code");
            NameField = new FieldNames.FieldName("Name");
        }
        #endregion
    }
}
