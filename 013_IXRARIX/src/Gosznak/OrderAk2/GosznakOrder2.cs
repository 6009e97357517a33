using System;
using System.Runtime.Serialization;
using ObjectDefinition = Data2.ObjectDefinition;
using EntityInstance = EntityModels.EntityInstance;
using EntityObjectBase = DataObjects.EntityObjectBase;
using Session = Domain.Session;
using FieldName = FieldNames.FieldName;
using Runtime2;
namespace Gosznak.OrderAk2
{
    [Serializable()]
    public partial class GosznakOrder2 : EntityObjectBase
    {
        /// <summary>
        /// Builds an unloaded record bound to the "IES.GOSZNAK_ORDAK2" data name; the same name is
        /// used by Load and Find, so all three must change together.
        /// </summary>
        public GosznakOrder2()
            : base("IES.GOSZNAK_ORDAK2"){}

        protected GosznakOrder2(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Used by Create when the framework materialises a row for a given definition, session and
        /// key value.
        /// </summary>
        protected GosznakOrder2(ObjectDefinition  od, Session  apartment, object pkValue) : base(od, apartment, pkValue) 
        {
        }

        /// <summary>
        /// Required so the [Serializable] entity can be rebuilt from serialized state; removing it
        /// breaks deserialization.
        /// </summary>
        protected GosznakOrder2(SerializationInfo info, StreamingContext context) : base(info, context) 
        {
        }

        static GosznakOrder2()
        {
            // Field name objects are built once per type, before first use; the string must match
            // the data field name used in the property accessors.
            GosznakMessagePackField = new FieldName("GosznakMessagePack");
        }

        protected override EntityInstance Create( ObjectDefinition  f, Session  s, object ap) 
        {
            // Factory hook: the base class calls this to produce instances of this concrete type,
            // not the base type.
            return new GosznakOrder2( f,  s,  ap);
        }

        protected override EntityInstance CreateCopy()
        {
            // A copy starts as a fresh instance under the same data name; field values are not
            // carried over here.
            return new GosznakOrder2(EntityHelper.GetDataName(this));
        }

        /**
        * Возвращает структуру GosznakMessagePack.
        * GosznakMessagePack  
        **/
        public global::MessagePacks.GosznakMessagePack GosznakMessagePack 
        {
            get
            {
                // Reads by string field name each time; a renamed field in the data definition
                // fails here at run time, not at compile time.
                return (global::MessagePacks.GosznakMessagePack)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakMessagePack"));
            }			
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakMessagePack"), value);
            }
        }
        /// <summary>
        /// Создает экземпляр объекта "GOSZNAK_ORDAK2" и выполняет его загрузку в соответсвии с ключом
        /// </summary>
        /// <param name="f">Исключать удаленные</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "GOSZNAK_ORDAK2"</returns>
        public static GosznakOrder2 Load(bool f = true, Session s = null)
        {
            if (s == null)
            {
                // Without a session the record is read through the default path; with one, through
                // that session's division.
                return (GosznakOrder2)(object)EntityFactory.Load("IES.GOSZNAK_ORDAK2", f);				
            } 
            else 
            {
                return (GosznakOrder2)(object)EntityLoader.Load(s, "IES.GOSZNAK_ORDAK2", f);			
            }
        }

        /// <summary>
        /// Создает экземпляр объекта "GOSZNAK_ORDAK2" и выполняет его загрузку в соответсвии с переданным идентификатором.
        /// </summary>
        /// <param name="f">Идентификатор записи, которую необходимо загрузить в список</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "GOSZNAK_ORDAK2"</returns>
        public static GosznakOrder2 Find(Object f, Session s = null)
        {
            if (s == null)
            {				
                // Find takes the record id as an untyped object, so a wrong key type is only
                // caught by the finder at run time.
                return (GosznakOrder2)(object)EntityCreator.Find("IES.GOSZNAK_ORDAK2", f);				
            }
            else 
            {
                return (GosznakOrder2)(object)EntityFinder.Find(s, "IES.GOSZNAK_ORDAK2", f);				
            }
        }
    }
}
