/*
 * Keyed table that first reads its storage from the database through KeyedEntries.CreateFor, then
 * for each row updates the entity with a matching key or creates one, passing every row's entity
 * to bwe.
 */
namespace App.Storage
{
    using App.Entities2;
    using App.Keyed;

    public sealed partial class PersistentEntityTable<T0, T1> : KeyedEntityTable<T0, T1> where T1 : EntityModels.EntityInstance
    {
        public PersistentEntityTable(System.Data.DataTable data, bu.KeyMapping key, Domain.Session session) : base(data, key)
        {
            this.owner = session;
        }
        
        /// <summary>
        /// Чтение данных из БД с привязкой их к модели
        /// </summary>
        protected override void LoadStorage()
        {
            try
            {
                // keySourceName goes in as the validation and the condition over keyDescriptor.bxw
                // as the parameter, with owner as the session for the loaded items.
                this.storage = KeyedEntries<T0, T1>.CreateFor(this.keyDescriptor.bxw, this.keySourceName, new f6a2fba7917c427ebe00adcd6cdc52af.ConditionExpression((f7862eadbcc14a7e8b132812492a1e92.ParameterValue)this.keyDescriptor.bxw, (f7862eadbcc14a7e8b132812492a1e92.ParameterValue)new __n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c((__n7ab8d4d0aaf6009e452c27f6.__n69ed6ea254c0feec6426629c)null), true), this.owner);
                if (this.bwb != null)
                {
                    Runtime2.b3ae7fc691be4947bda05795cd635d50.owt(this.bwb, "Вычитано объектов: " + this.storage.Count);
                }
                
            }
            catch (System.Exception e)
            {
                // Any failure is rewrapped with a generic read-error message, keeping the original
                // as InnerException.
                throw new System.Exception("Ошибка чтения данных из БД.", e);
            }

        }
               
        protected override void LoadRow(System.Data.DataRow row)
        {
            object keyValue = Runtime2.axn.pan(this.keyDescriptor, row);
            T1 item = this.FindByKey(keyValue);
            if (item != null)
            {
                this.ApplyKeyedMappings(row, item);
            }
            else
            {
                // A missing key does not throw here as in the base class; FindByKey runs first, so
                // GetOrCreate's Add never meets a duplicate, and the new item gets the plain
                // mappings rather than the keyed ones.
                item = this.storage.GetOrCreate((T0)keyValue);
                this.ApplyMappings(item, row);                
            }
            bwe(item);
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public KeyedEntries<T0, T1> Storage()
        {
            return this.storage;
        }
    }
}
