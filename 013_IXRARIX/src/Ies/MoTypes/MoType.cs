/*
 * Maps the IES.MO_TYPE record to a persistent entity and gives read-only access to its MoTypeID,
 * Code and Name fields. Load and LoadByKey create or find instances, inside a session when one is
 * given and through session-free runtime helpers otherwise. The runtime then builds the concrete
 * object through CreateInstance. Each getter finds its field by a literal name, so those names,
 * the data name and the FieldName values must all stay the same.
 */
using System.Runtime.CompilerServices; 
using System.IO; 
using System; 
using System.Runtime.Serialization; 
namespace Ies.MoTypes
{
    #pragma warning disable 169
    
    
    [System.Serializable()]
    public partial class MoType : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// 构造实体的无参数构造函数。
        /// </summary>
        public MoType() : 
                base("IES.MO_TYPE")
        {
        }
        
        /// <summary>
        /// 构造 Entity 的具有指定数据名的构造函数。
        /// </summary>
        /// <param name="DataName">Entity 的数据名</param>
        protected MoType(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// 构造实体的具有指定值的构造函数。
        /// </summary>
        /// <param name="od">对象定义</param>
        /// <param name="apartment">数据实体隔离舱实例</param>
        /// <param name="pkValue">主键的值。</param>
        protected MoType(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// 构造实体的反序列化构造函数。
        /// </summary>
        /// <param name="info">存有进行反序列化操作时所需的全部数据的 System.Runtime.Serialization.SerializationInfo。</param>
        /// <param name="context">对序列化流的来源和目标的描述。</param>
        protected MoType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>
        /// Factory hook for the base type: passes the definition, session and key straight to the
        /// protected constructor, so the runtime receives a MoType and not a bare base instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new MoType(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The new object takes the data name read from this instance, not the fixed
            // IES.MO_TYPE, so an instance made under another data name keeps it; only that name is
            // passed here, no field values.
            return new MoType(Runtime2.EntityHelper.GetDataName(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue GetMoTypeId()
        {
            // Looks up the field named MoTypeID in this entity's field set and casts it; a
            // non-null value of another type makes the cast throw.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MoTypeID")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Values.TextValue GetCode()
        {
            // Same lookup for Code; there is no setter, so this class reads the text but never
            // writes it.
            return ((Values.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Values.TextValue GetName()
        {
            return ((Values.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name")));
        }
        
        /// <summary>
        /// 新建实体（上下文相关）。
        /// </summary>
        /// <param name="f">创建标志。</param>
        /// <param name="s">数据实体隔离舱实例。</param>
        /// <returns>一个新的实体。</returns>
        public static MoType Load(bool f=true, Domain.Session s=null)
        {
            // With no session the shared factory creates the entity; with a session the loader
            // creates it inside that session. The flag f reaches both paths unchanged.
            if ((s == null))
            {
                return ((MoType)(Runtime2.EntityFactory.Create("IES.MO_TYPE", f)));
            }
            else
            {
                return ((MoType)(Runtime2.EntityLoader.Create(s, "IES.MO_TYPE", f)));
            }
        }
        
        /// <summary>
        /// 按主键获取实体（上下文相关）。
        /// </summary>
        /// <param name="f">主键的值。</param>
        /// <param name="s">数据实体隔离舱实例。</param>
        /// <returns>找到的实体。</returns>
        public static MoType LoadByKey(object f, Domain.Session s=null)
        {
            if ((s == null))
            {
                // With no session the creator loads the key; with one, the finder searches that
                // session. A null result passes through the cast, so the caller gets null.
                return ((MoType)(Runtime2.EntityCreator.Load("IES.MO_TYPE", f)));
            }
            else
            {
                return ((MoType)(Runtime2.EntityFinder.Find(s, "IES.MO_TYPE", f)));
            }
        }
        
        /// <summary>
        /// Runs once, before the type is first used. Each FieldName must match the string its
        /// getter looks up, for example MoTypeID for GetMoTypeId.
        /// </summary>
        static MoType()
        {
            MoTypeIdField = new FieldNames.FieldName("MoTypeID");
            CodeField = new FieldNames.FieldName("Code");
            NameField = new FieldNames.FieldName("Name");
        }
    }
    #pragma warning restore 169
}
