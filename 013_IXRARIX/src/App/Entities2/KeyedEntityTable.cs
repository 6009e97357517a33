/*
 * Matches each DataRow to an entity already held in a KeyedEntries storage, looked up by the key
 * value read from the row, instead of creating a new entity per row. CloneForTable produces tables
 * over other DataTables that share this table's key descriptor and storage, and ReloadChildren
 * walks that tree of clones recursively.
 */
namespace App.Entities2
{
    using System.Collections.Generic;
    using App.DataTables;
    using App.Keyed;
    using System;

    public partial class KeyedEntityTable<T0, T1> : EntityTableBase<T1> where T1 : EntityModels.EntityInstance
    {
        protected KeyedEntityTable(System.Data.DataTable data, bu.KeyMapping key) : base(data)
        {
            this.bxn(key);
            Runtime2.MemberAppender.oxq(this.keySourceName, key.bxw);
            this.keyDescriptor = key;
        }

        /// <summary>
        /// Used only by CloneForTable, so the clone reuses this table's storage object rather than
        /// holding its own.
        /// </summary>
        private KeyedEntityTable(System.Data.DataTable data, bu.KeyMapping key, KeyedEntries<T0, T1> storage) : this(data, key)
        {
            this.storage = storage;
        }

        protected override void ReloadChildren()
        {
            base.ReloadChildren();
            if (this.children != null)
            {
                foreach (KeyedEntityTable<T0, T1> child in this.children)
                {
                    child.ReloadChildren();
                }
            }
        }

        protected override void LoadRow(System.Data.DataRow row)
        {
            object keyValue = Runtime2.axn.pan(this.keyDescriptor, row);
            T1 item = this.FindByKey(keyValue);
            if (item != null)
            {
                // When owk returns true for the found item, the keyed mappings are still applied
                // but the item is not passed to bwe.
                bool isNew = Runtime2.ce131697f06d43b488b2a7a57a0402aa.owk(item);
                this.ApplyKeyedMappings(row, item);
                if (!isNew)
                {
                    this.bwe(item);
                    return;
                }
            }
            else
            {
                throw new Exception(string.Concat(new object[]
                {
                    "Объект с кодом <",
                    keyValue.ToString(),
                    "> не найден."
                }));
            }
        }
        
        public KeyedEntityTable<T0, T1> CloneForTable(System.Data.DataTable table)
        {
            KeyedEntityTable<T0, T1> clone = new KeyedEntityTable<T0, T1>(table, this.keyDescriptor, this.storage);
            clone.bwd(this.dataFilter);
            if (this.children == null)
            {
                this.children = new List<KeyedEntityTable<T0, T1>>();
            }
            // children stays null until the first clone, which is why ReloadChildren checks it
            // before recursing.
            this.children.Add(clone);
            return clone;
        }

        protected void ApplyKeyedMappings(System.Data.DataRow row, T1 item)
        {
            foreach (bu.KeyMapping mapping in this.bxm)
            {
                Runtime2.axo.fb79c8818a064b8eb3af20cf7413bcd2(mapping, item, row);
            }
        }

        protected T1 FindByKey(object keyValue)
        {
            if (keyValue == null)
            {
                throw new Exception("Пустое значение ключевого поля.");
            }
            // The boxed key must be exactly T0, e.g. a long column value with T0 int throws
            // InvalidCastException; a null key is rejected above with its own message.
            return this.storage.Find((T0)keyValue);
        }
    }
}
