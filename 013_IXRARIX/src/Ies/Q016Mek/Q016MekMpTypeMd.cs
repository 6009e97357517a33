/*
 * Maps the IES.Q016_MEK_MP_TYPE_MD record to a persistent entity that links one MekMpRecord to one
 * TypeDatRecord and has its own ID. Load and LoadByKey create or find instances, inside a session
 * when one is given and through session-free helpers otherwise. The runtime then builds the
 * concrete object through CreateInstance. Reference getters turn the stored field value into an
 * entity with ValueConverter.ToEntity, and setters write through ValueWriter.SetValue. Both find
 * the field by a literal name that must match the FieldName values in the static constructor.
 */
using System.Runtime.CompilerServices; 
using System.IO; 
using System; 
using System.Runtime.Serialization; 
namespace Ies.Q016Mek
{
    #pragma warning disable 169
    
    
    [System.Serializable()]
    public partial class Q016MekMpTypeMd : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// 构造实体的无参数构造函数。
        /// </summary>
        public Q016MekMpTypeMd() : 
                base("IES.Q016_MEK_MP_TYPE_MD")
        {
        }
        
        /// <summary>
        /// 构造 Entity 的具有指定数据名的构造函数。
        /// </summary>
        /// <param name="DataName">Entity 的数据名</param>
        protected Q016MekMpTypeMd(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// 构造实体的具有指定值的构造函数。
        /// </summary>
        /// <param name="od">对象定义</param>
        /// <param name="apartment">数据实体隔离舱实例</param>
        /// <param name="pkValue">主键的值。</param>
        protected Q016MekMpTypeMd(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// 构造实体的反序列化构造函数。
        /// </summary>
        /// <param name="info">存有进行反序列化操作时所需的全部数据的 System.Runtime.Serialization.SerializationInfo。</param>
        /// <param name="context">对序列化流的来源和目标的描述。</param>
        protected Q016MekMpTypeMd(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Factory hook for the base type: passes the definition, session and key straight to
            // the protected constructor, so the runtime gets this concrete type.
            return new Q016MekMpTypeMd(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Uses the data name read from this instance, not the fixed IES.Q016_MEK_MP_TYPE_MD,
            // so an instance made under another data name keeps it; this method copies no field
            // values.
            return new Q016MekMpTypeMd(Runtime2.EntityHelper.GetDataName(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue GetTypeMdId()
        {
            // Looks up Q016MekMpTypeMdID, not a name built from the method name; the string must
            // match the one set in the static constructor.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q016MekMpTypeMdID")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Ies.MekMpModel.MekMpRecord GetMekMp()
        {
            // The raw field value is converted to an entity before the cast. A non-null result of
            // another entity type makes the cast throw.
            return ((Ies.MekMpModel.MekMpRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q016MekMp"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetMekMp(Ies.MekMpModel.MekMpRecord value)
        {
            // Writes into the same Q016MekMp field that GetMekMp reads, so the setter and getter
            // round-trip through one field.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Q016MekMp"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public IesCatalog.TypeDatRecord GetTypeDat()
        {
            // Reads the field named Q019TypeDat, not a Q016 name; SetTypeDat below uses the same
            // string.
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
        public static Q016MekMpTypeMd Load(bool f=true, Domain.Session s=null)
        {
            if ((s == null))
            {
                // With no session the shared factory creates the entity; with one, the loader
                // creates it inside that session. The flag f reaches both paths unchanged.
                return ((Q016MekMpTypeMd)(Runtime2.EntityFactory.Create("IES.Q016_MEK_MP_TYPE_MD", f)));
            }
            else
            {
                return ((Q016MekMpTypeMd)(Runtime2.EntityLoader.Create(s, "IES.Q016_MEK_MP_TYPE_MD", f)));
            }
        }
        
        /// <summary>
        /// 按主键获取实体（上下文相关）。
        /// </summary>
        /// <param name="f">主键的值。</param>
        /// <param name="s">数据实体隔离舱实例。</param>
        /// <returns>找到的实体。</returns>
        public static Q016MekMpTypeMd LoadByKey(object f, Domain.Session s=null)
        {
            if ((s == null))
            {
                // With no session the creator loads the key; with one, the finder searches that
                // session. A null result passes through the cast and reaches the caller as null.
                return ((Q016MekMpTypeMd)(Runtime2.EntityCreator.Load("IES.Q016_MEK_MP_TYPE_MD", f)));
            }
            else
            {
                return ((Q016MekMpTypeMd)(Runtime2.EntityFinder.Find(s, "IES.Q016_MEK_MP_TYPE_MD", f)));
            }
        }
        
        /// <summary>
        /// Runs once, before the type is first used. These names must match the literal strings in
        /// the accessors, for example Q016MekMp for GetMekMp and SetMekMp.
        /// </summary>
        static Q016MekMpTypeMd()
        {
            Q016MekMpTypeMdIdField = new FieldNames.FieldName("Q016MekMpTypeMdID");
            Q016MekMpField = new FieldNames.FieldName("Q016MekMp");
            Q019TypeDatField = new FieldNames.FieldName("Q019TypeDat");
        }
    }
    #pragma warning restore 169
}
