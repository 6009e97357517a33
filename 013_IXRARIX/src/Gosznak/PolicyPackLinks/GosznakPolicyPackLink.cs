using System;
using System.Runtime.Serialization;
using ObjectDefinition = Data2.ObjectDefinition;
using EntityInstance = EntityModels.EntityInstance;
using PersistentObjectBase = Common.Data.PersistentObjectBase;
using Session = Domain.Session;
using FieldName = FieldNames.FieldName;
using Runtime2;
namespace Gosznak.PolicyPackLinks
{
    [Serializable()]
    public partial class GosznakPolicyPackLink : PersistentObjectBase
    {
        /// <summary>
        /// Builds an unloaded link record under "IES.GOSZNAK_POLICY_PACK_LINK"; Load and Find use
        /// the same name and must change with it.
        /// </summary>
        public GosznakPolicyPackLink()
            : base("IES.GOSZNAK_POLICY_PACK_LINK"){}

        protected GosznakPolicyPackLink(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Used by Create when the framework materialises a link row from definition, session and
        /// key value.
        /// </summary>
        protected GosznakPolicyPackLink(ObjectDefinition  od, Session  apartment, object pkValue) : base(od, apartment, pkValue) 
        {
        }

        /// <summary>
        /// Deserialization constructor; the [Serializable] entity cannot be rebuilt from serialized
        /// state without it.
        /// </summary>
        protected GosznakPolicyPackLink(SerializationInfo info, StreamingContext context) : base(info, context) 
        {
        }

        static GosznakPolicyPackLink()
        {
            // Note the property is PolicyPackLinkId but the data field is
            // "GosznakPolicyPackLinkID"; the string, not the property name, must match the data
            // definition.
            PolicyPackLinkIdField = new FieldName("GosznakPolicyPackLinkID");
            // The link ties one message pack (this field) to one policy pack (PolicyPack below).
            GosznakMessagePackField = new FieldName("GosznakMessagePack");
            PolicyPackField = new FieldName("PolicyPack");
        }

        protected override EntityInstance Create( ObjectDefinition  f, Session  s, object ap) 
        {
            // Factory hook so the base class produces link instances of this type.
            return new GosznakPolicyPackLink( f,  s,  ap);
        }

        protected override EntityInstance CreateCopy()
        {
            // The copy is a new instance under the same data name; field values are not copied
            // here.
            return new GosznakPolicyPackLink(EntityHelper.GetDataName(this));
        }

        /**
        * Возвращает структуру GosznakPolicyPackLinkID.
        * Идентификатор связки полиса и пакета областной ЕРП (GosznakPolicyPackLinkID)  
        **/
        public global::Types.IdValue PolicyPackLinkId 
        {
            get
            {
                // The id is read-only: there is no setter, so it can only come from the stored
                // record.
                return (global::Types.IdValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakPolicyPackLinkID");
            }			
        }
        /**
        * Возвращает структуру GosznakMessagePack.
        * GosznakMessagePack  
        **/
        public global::MessagePacks.GosznakMessagePack GosznakMessagePack 
        {
            get
            {
                // Returns the referenced message pack converted from the stored field value;
                // lookup is by string name.
                return (global::MessagePacks.GosznakMessagePack)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakMessagePack"));
            }			
            set
            {
                // Writes the reference through ValueWriter rather than assigning a field directly.
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakMessagePack"), value);
            }
        }
        /**
        * Возвращает структуру PolicyPack.
        * PolicyPack  
        **/
        public global::Policies.PolicyPack PolicyPack 
        {
            get
            {
                // Same string-keyed lookup as the message pack; a renamed data field fails only at
                // run time.
                return (global::Policies.PolicyPack)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PolicyPack"));
            }			
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PolicyPack"), value);
            }
        }
        /// <summary>
        /// Создает экземпляр объекта "GOSZNAK_POLICY_PACK_LINK" и выполняет его загрузку в соответсвии с ключом
        /// </summary>
        /// <param name="f">Исключать удаленные</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "GOSZNAK_POLICY_PACK_LINK"</returns>
        public static GosznakPolicyPackLink Load(bool f = true, Session s = null)
        {
            if (s == null)
            {
                // A null session reads through the default path; otherwise the session's division
                // is used.
                return (GosznakPolicyPackLink)(object)EntityFactory.Load("IES.GOSZNAK_POLICY_PACK_LINK", f);				
            } 
            else 
            {
                return (GosznakPolicyPackLink)(object)EntityLoader.Load(s, "IES.GOSZNAK_POLICY_PACK_LINK", f);			
            }
        }

        /// <summary>
        /// Создает экземпляр объекта "GOSZNAK_POLICY_PACK_LINK" и выполняет его загрузку в соответсвии с переданным идентификатором.
        /// </summary>
        /// <param name="f">Идентификатор записи, которую необходимо загрузить в список</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "GOSZNAK_POLICY_PACK_LINK"</returns>
        public static GosznakPolicyPackLink Find(Object f, Session s = null)
        {
            if (s == null)
            {				
                // The id is untyped, so a key of the wrong type is caught only by the finder.
                return (GosznakPolicyPackLink)(object)EntityCreator.Find("IES.GOSZNAK_POLICY_PACK_LINK", f);				
            }
            else 
            {
                return (GosznakPolicyPackLink)(object)EntityFinder.Find(s, "IES.GOSZNAK_POLICY_PACK_LINK", f);				
            }
        }
    }
}
