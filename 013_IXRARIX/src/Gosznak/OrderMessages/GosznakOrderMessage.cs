using System;
using System.Runtime.Serialization;
using ObjectDefinition = Data2.ObjectDefinition;
using EntityInstance = EntityModels.EntityInstance;
using EntityObjectBase = DataObjects.EntityObjectBase;
using Session = Domain.Session;
using FieldName = FieldNames.FieldName;
using Runtime2;
namespace Gosznak.OrderMessages
{
    [Serializable()]
    public partial class GosznakOrderMessage : EntityObjectBase
    {
        /// <summary>
        /// Builds an unloaded record bound to the "IES.GOSZNAK_ORDMES" data name; Load and Find use
        /// the same name and must be kept in step.
        /// </summary>
        public GosznakOrderMessage()
            : base("IES.GOSZNAK_ORDMES"){}

        protected GosznakOrderMessage(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Used by Create when the framework materialises a row for a given definition, session and
        /// key value.
        /// </summary>
        protected GosznakOrderMessage(ObjectDefinition  od, Session  apartment, object pkValue) : base(od, apartment, pkValue) 
        {
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] entity; without it the type cannot be
        /// rebuilt from serialized state.
        /// </summary>
        protected GosznakOrderMessage(SerializationInfo info, StreamingContext context) : base(info, context) 
        {
        }

        static GosznakOrderMessage()
        {
            // Runs once per type before first use; the field name string must match the one passed
            // to FieldAccessor in the property.
            GosznakMessagePackField = new FieldName("GosznakMessagePack");
        }

        protected override EntityInstance Create( ObjectDefinition  f, Session  s, object ap) 
        {
            // Factory hook so the base class yields this concrete type.
            return new GosznakOrderMessage( f,  s,  ap);
        }

        protected override EntityInstance CreateCopy()
        {
            // The copy is a fresh instance with the same data name; no field values are copied in
            // this method.
            return new GosznakOrderMessage(EntityHelper.GetDataName(this));
        }

        /**
        * Возвращает структуру GosznakMessagePack.
        * GosznakMessagePack  
        **/
        public global::MessagePacks.GosznakMessagePack GosznakMessagePack 
        {
            get
            {
                // Field lookup is by string, so a mismatch with the data definition surfaces only
                // at run time.
                return (global::MessagePacks.GosznakMessagePack)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakMessagePack"));
            }			
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakMessagePack"), value);
            }
        }
        /// <summary>
        /// Создает экземпляр объекта "GOSZNAK_ORDMES" и выполняет его загрузку в соответсвии с ключом
        /// </summary>
        /// <param name="f">Исключать удаленные</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "GOSZNAK_ORDMES"</returns>
        public static GosznakOrderMessage Load(bool f = true, Session s = null)
        {
            if (s == null)
            {
                // A null session reads through the default path; a non-null one reads the record
                // for that session's division.
                return (GosznakOrderMessage)(object)EntityFactory.Load("IES.GOSZNAK_ORDMES", f);				
            } 
            else 
            {
                return (GosznakOrderMessage)(object)EntityLoader.Load(s, "IES.GOSZNAK_ORDMES", f);			
            }
        }

        /// <summary>
        /// Создает экземпляр объекта "GOSZNAK_ORDMES" и выполняет его загрузку в соответсвии с переданным идентификатором.
        /// </summary>
        /// <param name="f">Идентификатор записи, которую необходимо загрузить в список</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "GOSZNAK_ORDMES"</returns>
        public static GosznakOrderMessage Find(Object f, Session s = null)
        {
            if (s == null)
            {				
                // The id is passed untyped; a key of the wrong type is rejected only by the finder
                // at run time.
                return (GosznakOrderMessage)(object)EntityCreator.Find("IES.GOSZNAK_ORDMES", f);				
            }
            else 
            {
                return (GosznakOrderMessage)(object)EntityFinder.Find(s, "IES.GOSZNAK_ORDMES", f);				
            }
        }
    }
}
