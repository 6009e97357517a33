/*
 * Maps the IES.Q015_FLK_MP_TYPE_MD record to a persistent entity that links one FlkMpEntity to one
 * TypeDatRecord and has its own ID. Load and LoadByKey create or find instances, inside a session
 * when one is given and through session-free helpers otherwise. The runtime then builds the
 * concrete object through CreateInstance. Reference getters turn the stored field value into an
 * entity with ValueConverter.ToEntity, and setters write through ValueWriter.SetValue. Both find
 * the field by a literal name, which must match the FieldName values set in the static
 * constructor.
 */
using System.Runtime.CompilerServices; 
using System.IO; 
using System; 
using System.Runtime.Serialization; 
namespace Ies.Q015Flk
{
    #pragma warning disable 169
    
    
    [System.Serializable()]
    public partial class Q015FlkMpTypeMd : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// 构造实体的无参数构造函数。
        /// </summary>
        public Q015FlkMpTypeMd() : 
                base("IES.Q015_FLK_MP_TYPE_MD")
        {
        }
        
        /// <summary>
        /// 构造 Entity 的具有指定数据名的构造函数。
        /// </summary>
        /// <param name="DataName">Entity 的数据名</param>
        protected Q015FlkMpTypeMd(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// 构造实体的具有指定值的构造函数。
        /// </summary>
        /// <param name="od">对象定义</param>
        /// <param name="apartment">数据实体隔离舱实例</param>
        /// <param name="pkValue">主键的值。</param>
        protected Q015FlkMpTypeMd(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// 构造实体的反序列化构造函数。
        /// </summary>
        /// <param name="info">存有进行反序列化操作时所需的全部数据的 System.Runtime.Serialization.SerializationInfo。</param>
        /// <param name="context">对序列化流的来源和目标的描述。</param>
        protected Q015FlkMpTypeMd(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Factory hook for the base type: passes the definition, session and key straight to
            // the protected constructor, so the runtime gets this concrete type.
            return new Q015FlkMpTypeMd(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Uses the data name read from this instance, not the fixed IES.Q015_FLK_MP_TYPE_MD,
            // so an instance made under another data name keeps it; no field values are passed
            // here.
            return new Q015FlkMpTypeMd(Runtime2.EntityHelper.GetDataName(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue GetTypeMdId()
        {
            // The method name says TypeMdId, but the field looked up is Q015FlkMpTypeMdID; a
            // rename has to change this string and the static constructor together.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q015FlkMpTypeMdID")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Ies.FlkMp.FlkMpEntity GetFlkMp()
        {
            // The raw field value is converted to an entity before the cast. A non-null result of
            // another entity type makes the cast throw.
            return ((Ies.FlkMp.FlkMpEntity)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q015FlkMp"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetFlkMp(Ies.FlkMp.FlkMpEntity value)
        {
            // Writes into the same Q015FlkMp field that GetFlkMp reads, so a value set here is
            // what the getter converts back.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q015FlkMp"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public IesCatalog.TypeDatRecord GetTypeDat()
        {
            // Q019TypeDat is the field name even though this class is Q015; GetTypeDat and
            // SetTypeDat must keep using the same string.
            return ((IesCatalog.TypeDatRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q019TypeDat"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetTypeDat(IesCatalog.TypeDatRecord value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q019TypeDat"), value);
        }
        
        /// <summary>
        /// 新建实体（上下文相关）。
        /// </summary>
        /// <param name="f">创建标志。</param>
        /// <param name="s">数据实体隔离舱实例。</param>
        /// <returns>一个新的实体。</returns>
        public static Q015FlkMpTypeMd Load(bool f=true, Domain.Session s=null)
        {
            if ((s == null))
            {
                // With no session the shared factory creates the entity; with one, the loader
                // creates it inside that session. The flag f reaches both paths unchanged.
                return ((Q015FlkMpTypeMd)(Runtime2.EntityFactory.Create("IES.Q015_FLK_MP_TYPE_MD", f)));
            }
            else
            {
                return ((Q015FlkMpTypeMd)(Runtime2.EntityLoader.Create(s, "IES.Q015_FLK_MP_TYPE_MD", f)));
            }
        }
        
        /// <summary>
        /// 按主键获取实体（上下文相关）。
        /// </summary>
        /// <param name="f">主键的值。</param>
        /// <param name="s">数据实体隔离舱实例。</param>
        /// <returns>找到的实体。</returns>
        public static Q015FlkMpTypeMd LoadByKey(object f, Domain.Session s=null)
        {
            if ((s == null))
            {
                // With no session the creator loads the key; with one, the finder searches that
                // session. A null result passes through the cast and reaches the caller as null.
                return ((Q015FlkMpTypeMd)(Runtime2.EntityCreator.Load("IES.Q015_FLK_MP_TYPE_MD", f)));
            }
            else
            {
                return ((Q015FlkMpTypeMd)(Runtime2.EntityFinder.Find(s, "IES.Q015_FLK_MP_TYPE_MD", f)));
            }
        }
        
        /// <summary>
        /// Runs once, before the type is first used. These three names must match the literal
        /// strings used by the getters and setters above.
        /// </summary>
        static Q015FlkMpTypeMd()
        {
            Q015FlkMpTypeMdIdField = new FieldNames.FieldName("Q015FlkMpTypeMdID");
            Q015FlkMpField = new FieldNames.FieldName("Q015FlkMp");
            Q019TypeDatField = new FieldNames.FieldName("Q019TypeDat");
        }
    }
    #pragma warning restore 169
}
