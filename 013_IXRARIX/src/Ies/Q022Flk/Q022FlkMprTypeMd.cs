/*
 * Maps the IES.Q022_FLK_MPR_TYPE_MD record to a persistent entity that links one FlkMprRecord to
 * one TypeDatRecord and has its own ID. Load and LoadByKey create or find instances, inside a
 * session when one is given and through session-free helpers otherwise. The runtime then builds
 * the concrete object through CreateInstance. Reference getters convert the stored value into an
 * entity with ValueConverter.ToEntity, and setters write through ValueWriter.SetValue. Both find
 * fields by literal names that must match the FieldName values in the static constructor.
 */
using System.Runtime.CompilerServices; 
using System.IO; 
using System; 
using System.Runtime.Serialization; 
namespace Ies.Q022Flk
{
    #pragma warning disable 169
    
    
    [System.Serializable()]
    public partial class Q022FlkMprTypeMd : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// 构造实体的无参数构造函数。
        /// </summary>
        public Q022FlkMprTypeMd() : 
                base("IES.Q022_FLK_MPR_TYPE_MD")
        {
        }
        
        /// <summary>
        /// 构造 Entity 的具有指定数据名的构造函数。
        /// </summary>
        /// <param name="DataName">Entity 的数据名</param>
        protected Q022FlkMprTypeMd(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// 构造实体的具有指定值的构造函数。
        /// </summary>
        /// <param name="od">对象定义</param>
        /// <param name="apartment">数据实体隔离舱实例</param>
        /// <param name="pkValue">主键的值。</param>
        protected Q022FlkMprTypeMd(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// 构造实体的反序列化构造函数。
        /// </summary>
        /// <param name="info">存有进行反序列化操作时所需的全部数据的 System.Runtime.Serialization.SerializationInfo。</param>
        /// <param name="context">对序列化流的来源和目标的描述。</param>
        protected Q022FlkMprTypeMd(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Factory hook for the base type: passes the definition, session and key straight to
            // the protected constructor, so the runtime gets this concrete type.
            return new Q022FlkMprTypeMd(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Uses the data name read from this instance, not the fixed IES.Q022_FLK_MPR_TYPE_MD,
            // so an instance made under another data name keeps it; this method passes no field
            // values.
            return new Q022FlkMprTypeMd(Runtime2.EntityHelper.GetDataName(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue GetTypeMdId()
        {
            // Looks up Q022FlkMprTypeMdID in this entity's field set and casts it; a non-null
            // value of another type makes the cast throw.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q022FlkMprTypeMdID")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public IesValidation.FlkMprRecord GetFlkMpr()
        {
            // The raw Q022FlkMpr value is converted to an entity before the cast to FlkMprRecord.
            return ((IesValidation.FlkMprRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q022FlkMpr"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetFlkMpr(IesValidation.FlkMprRecord value)
        {
            // Writes into the same Q022FlkMpr field that GetFlkMpr reads, so one literal name
            // serves both accessors.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q022FlkMpr"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public IesCatalog.TypeDatRecord GetTypeDat()
        {
            // Reads the field named Q019TypeDat, a name shared with the other type-link classes;
            // SetTypeDat below uses the same string.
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
        public static Q022FlkMprTypeMd Load(bool f=true, Domain.Session s=null)
        {
            if ((s == null))
            {
                // With no session the shared factory creates the entity; with one, the loader
                // creates it inside that session. The flag f reaches both paths unchanged.
                return ((Q022FlkMprTypeMd)(Runtime2.EntityFactory.Create("IES.Q022_FLK_MPR_TYPE_MD", f)));
            }
            else
            {
                return ((Q022FlkMprTypeMd)(Runtime2.EntityLoader.Create(s, "IES.Q022_FLK_MPR_TYPE_MD", f)));
            }
        }
        
        /// <summary>
        /// 按主键获取实体（上下文相关）。
        /// </summary>
        /// <param name="f">主键的值。</param>
        /// <param name="s">数据实体隔离舱实例。</param>
        /// <returns>找到的实体。</returns>
        public static Q022FlkMprTypeMd LoadByKey(object f, Domain.Session s=null)
        {
            if ((s == null))
            {
                // With no session the creator loads the key; with one, the finder searches that
                // session. A null result passes through the cast and reaches the caller as null.
                return ((Q022FlkMprTypeMd)(Runtime2.EntityCreator.Load("IES.Q022_FLK_MPR_TYPE_MD", f)));
            }
            else
            {
                return ((Q022FlkMprTypeMd)(Runtime2.EntityFinder.Find(s, "IES.Q022_FLK_MPR_TYPE_MD", f)));
            }
        }
        
        /// <summary>
        /// Runs once, before the type is first used. These names must match the literal strings in
        /// the accessors; renaming one without the other breaks the lookup.
        /// </summary>
        static Q022FlkMprTypeMd()
        {
            Q022FlkMprTypeMdIdField = new FieldNames.FieldName("Q022FlkMprTypeMdID");
            Q022FlkMprField = new FieldNames.FieldName("Q022FlkMpr");
            Q019TypeDatField = new FieldNames.FieldName("Q019TypeDat");
        }
    }
    #pragma warning restore 169
}
