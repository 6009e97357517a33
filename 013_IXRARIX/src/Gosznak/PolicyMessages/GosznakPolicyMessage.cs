using System;
using System.Runtime.Serialization;
using ObjectDefinition = Data2.ObjectDefinition;
using EntityInstance = EntityModels.EntityInstance;
using EntityObjectBase = DataObjects.EntityObjectBase;
using Session = Domain.Session;
using FieldName = FieldNames.FieldName;
using Runtime2;
namespace Gosznak.PolicyMessages
{
    [Serializable()]
    public partial class GosznakPolicyMessage : EntityObjectBase
    {
        /// <summary>
        /// Builds an unloaded record bound to "IES.GOSZNAK_POLMES"; Load and Find repeat this name
        /// and must be kept in step.
        /// </summary>
        public GosznakPolicyMessage()
            : base("IES.GOSZNAK_POLMES"){}

        protected GosznakPolicyMessage(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Used by Create when the framework materialises a row for a given definition, session and
        /// key value.
        /// </summary>
        protected GosznakPolicyMessage(ObjectDefinition  od, Session  apartment, object pkValue) : base(od, apartment, pkValue) 
        {
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] entity; removing it breaks rebuilding
        /// from serialized state.
        /// </summary>
        protected GosznakPolicyMessage(SerializationInfo info, StreamingContext context) : base(info, context) 
        {
        }

        static GosznakPolicyMessage()
        {
            // Runs once per type before first use; the string must match the name used by the
            // property accessors.
            GosznakMessagePackField = new FieldName("GosznakMessagePack");
        }

        protected override EntityInstance Create( ObjectDefinition  f, Session  s, object ap) 
        {
            // Factory hook so the base class yields this concrete type.
            return new GosznakPolicyMessage( f,  s,  ap);
        }

        protected override EntityInstance CreateCopy()
        {
            // The copy is a fresh instance with the same data name; no field values are copied in
            // this method.
            return new GosznakPolicyMessage(EntityHelper.GetDataName(this));
        }

        /**
        * Возвращает структуру GosznakMessagePack.
        * GosznakMessagePack  
        **/
        public global::MessagePacks.GosznakMessagePack GosznakMessagePack 
        {
            get
            {
                // String-keyed field lookup; a mismatch with the data definition is found only at
                // run time.
                return (global::MessagePacks.GosznakMessagePack)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakMessagePack"));
            }			
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakMessagePack"), value);
            }
        }
        /// <summary>
        /// Создает экземпляр объекта "GOSZNAK_POLMES" и выполняет его загрузку в соответсвии с ключом
        /// </summary>
        /// <param name="f">Исключать удаленные</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "GOSZNAK_POLMES"</returns>
        public static GosznakPolicyMessage Load(bool f = true, Session s = null)
        {
            if (s == null)
            {
                // A null session reads through the default path; a non-null one reads for that
                // session's division.
                return (GosznakPolicyMessage)(object)EntityFactory.Load("IES.GOSZNAK_POLMES", f);				
            } 
            else 
            {
                return (GosznakPolicyMessage)(object)EntityLoader.Load(s, "IES.GOSZNAK_POLMES", f);			
            }
        }

        /// <summary>
        /// Создает экземпляр объекта "GOSZNAK_POLMES" и выполняет его загрузку в соответсвии с переданным идентификатором.
        /// </summary>
        /// <param name="f">Идентификатор записи, которую необходимо загрузить в список</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "GOSZNAK_POLMES"</returns>
        public static GosznakPolicyMessage Find(Object f, Session s = null)
        {
            if (s == null)
            {				
                // The id is passed untyped and checked only by the finder at run time.
                return (GosznakPolicyMessage)(object)EntityCreator.Find("IES.GOSZNAK_POLMES", f);				
            }
            else 
            {
                return (GosznakPolicyMessage)(object)EntityFinder.Find(s, "IES.GOSZNAK_POLMES", f);				
            }
        }
    }
}
