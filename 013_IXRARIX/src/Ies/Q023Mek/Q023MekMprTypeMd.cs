/*
 * Maps the IES.Q023_MEK_MPR_TYPE_MD record to a persistent entity that links one TypeDatRecord to
 * one MekMprEntry and has its own ID. Load and LoadByKey create or find instances, inside a
 * session when one is given and through session-free helpers otherwise. The runtime then builds
 * the concrete object through CreateInstance. Reference getters convert the stored value into an
 * entity with ValueConverter.ToEntity, and setters write through ValueWriter.SetValue. Both find
 * fields by literal names that must match the FieldName values in the static constructor.
 */
using System.Runtime.CompilerServices; 
using System.IO; 
using System; 
using System.Collections.Generic; 
using System.Runtime.Serialization; 
namespace Ies.Q023Mek
{
    #pragma warning disable 169
    
    
    [System.Serializable()]
    public partial class Q023MekMprTypeMd : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// 构造实体的无参数构造函数。
        /// </summary>
        public Q023MekMprTypeMd() : 
                base("IES.Q023_MEK_MPR_TYPE_MD")
        {
        }
        
        /// <summary>
        /// 构造 Entity 的具有指定数据名的构造函数。
        /// </summary>
        /// <param name="DataName">Entity 的数据名</param>
        protected Q023MekMprTypeMd(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// 构造实体的具有指定值的构造函数。
        /// </summary>
        /// <param name="od">对象定义</param>
        /// <param name="apartment">数据实体隔离舱实例</param>
        /// <param name="pkValue">主键的值。</param>
        protected Q023MekMprTypeMd(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// 构造实体的反序列化构造函数。
        /// </summary>
        /// <param name="info">存有进行反序列化操作时所需的全部数据的 System.Runtime.Serialization.SerializationInfo。</param>
        /// <param name="context">对序列化流的来源和目标的描述。</param>
        protected Q023MekMprTypeMd(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Factory hook for the base type: passes the definition, session and key straight to
            // the protected constructor, so the runtime gets this concrete type.
            return new Q023MekMprTypeMd(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Uses the data name read from this instance, not the fixed IES.Q023_MEK_MPR_TYPE_MD,
            // so an instance made under another data name keeps it; this method copies no field
            // values.
            return new Q023MekMprTypeMd(Runtime2.EntityHelper.GetDataName(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue GetTypeMdId()
        {
            // Looks up Q023MekMprTypeMdID in this entity's field set and casts it; a non-null
            // value of another type makes the cast throw.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q023MekMprTypeMdID")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public IesCatalog.TypeDatRecord GetTypeDat()
        {
            // Reads the field named Q019TypeDat, a name shared with the other type-link classes,
            // and converts it to an entity before the cast.
            return ((IesCatalog.TypeDatRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q019TypeDat"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetTypeDat(IesCatalog.TypeDatRecord value)
        {
            // Writes into the same Q019TypeDat field that GetTypeDat reads, so the setter and
            // getter round-trip through one field.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q019TypeDat"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Dictionary.MekMpr.MekMprEntry GetMekMpr()
        {
            // The raw Q023MekMpr value is converted to an entity and cast to MekMprEntry; a
            // non-null entity of another type makes the cast throw.
            return ((Dictionary.MekMpr.MekMprEntry)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q023MekMpr"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetMekMpr(Dictionary.MekMpr.MekMprEntry value)
        {
            // Writes into the same Q023MekMpr field that GetMekMpr reads.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q023MekMpr"), value);
        }
        
        /// <summary>
        /// 新建实体（上下文相关）。
        /// </summary>
        /// <param name="f">创建标志。</param>
        /// <param name="s">数据实体隔离舱实例。</param>
        /// <returns>一个新的实体。</returns>
        public static Q023MekMprTypeMd Load(bool f=true, Domain.Session s=null)
        {
            if ((s == null))
            {
                // With no session the shared factory creates the entity; with one, the loader
                // creates it inside that session. The flag f reaches both paths unchanged.
                return ((Q023MekMprTypeMd)(Runtime2.EntityFactory.Create("IES.Q023_MEK_MPR_TYPE_MD", f)));
            }
            else
            {
                return ((Q023MekMprTypeMd)(Runtime2.EntityLoader.Create(s, "IES.Q023_MEK_MPR_TYPE_MD", f)));
            }
        }
        
        /// <summary>
        /// 按主键获取实体（上下文相关）。
        /// </summary>
        /// <param name="f">主键的值。</param>
        /// <param name="s">数据实体隔离舱实例。</param>
        /// <returns>找到的实体。</returns>
        public static Q023MekMprTypeMd LoadByKey(object f, Domain.Session s=null)
        {
            if ((s == null))
            {
                // With no session the creator loads the key; with one, the finder searches that
                // session. A null result passes through the cast and reaches the caller as null.
                return ((Q023MekMprTypeMd)(Runtime2.EntityCreator.Load("IES.Q023_MEK_MPR_TYPE_MD", f)));
            }
            else
            {
                return ((Q023MekMprTypeMd)(Runtime2.EntityFinder.Find(s, "IES.Q023_MEK_MPR_TYPE_MD", f)));
            }
        }
        
        /// <summary>
        /// Runs once, before the type is first used. The order differs from the other classes but
        /// does not matter: each assignment stands alone, and each name must match its accessor's
        /// literal string.
        /// </summary>
        static Q023MekMprTypeMd()
        {
            Q023MekMprTypeMdIdField = new FieldNames.FieldName("Q023MekMprTypeMdID");
            Q019TypeDatField = new FieldNames.FieldName("Q019TypeDat");
            Q023MekMprField = new FieldNames.FieldName("Q023MekMpr");
        }
    }
    #pragma warning restore 169
}
