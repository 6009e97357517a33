/*
 * A SortedList of entities ordered by the key value read through keyAttribute, tied to an optional
 * session in owner. The static CreateFor overloads build a ReasonFilter for the item type, pass it
 * a ValidationResult, materialize the result with oxt and feed that list to FromList, which adds
 * each element through AddItem. AddItem and GetOrCreate fill in owner when it is still null.
 */
namespace App.Keyed
{
    using System.Collections;
    using System.Collections.Generic;
    
    public partial class KeyedEntries<TKey, TItem> : SortedList<TKey, TItem> where TItem : EntityModels.EntityInstance
    {
        public KeyedEntries(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute) : base()
        {
            this.keyAttribute = keyAttribute;
        }

        public KeyedEntries(int capacity, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute) : base(capacity)
        {
            this.keyAttribute = keyAttribute;
        }

        public KeyedEntries(Domain.Session session, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute) : base()
        {
            this.owner = session;
            this.keyAttribute = keyAttribute;
        }

        public KeyedEntries(int capacity, Domain.Session session, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute) : base(capacity)
        {
            this.owner = session;
            this.keyAttribute = keyAttribute;
        }

        public TItem Find(TKey key)
        {
            TItem item;
            if (base.TryGetValue(key, out item))
            {
                return item;
            }
            // A missing key gives default(TItem), i.e. null.
            return default(TItem);
        }

        public TItem GetOrCreate(TKey key)
        {
            if (this.owner == null)
            {
                // With no session yet, a new Domain.Session is made and kept for later items.
                this.owner = new Domain.Session();
            }
            // No lookup is made: a new item is always created in owner's session, given the key
            // through oxc and added, so SortedList.Add throws ArgumentException for a key already
            // present; PersistentEntityTable.LoadRow checks with FindByKey first.
            TItem item = (TItem)(object)Runtime2.e2c42ab3d7a8493eb0877e196b9996d3.oxa(this.owner, Runtime2.auh.dbe084720e0e481da80feb1735964c81(KeyedEntries<TKey, TItem>.itemType), true);
            Runtime2.c514f21c078b40629fe1c25bc1a65f39.oxc(item, this.keyAttribute, key);
            base.Add(key, item);
            return item;
        }

        public void AddItem(TItem item)
        {
            TKey key = (TKey)Runtime2.awj.b205411a4c554e95a0dacb142094ea38(item, this.keyAttribute);
            // A duplicate key is skipped silently, so the first item with a given key stays.
            if (base.ContainsKey(key))
            {
                return;
            }
            if (this.owner == null)
            {
                // The first item added to a session-less list fixes owner to that item's own
                // session.
                this.owner = item.__n7881579d8e8e3f0e925b9ac2;
                base.Add(key, item);
            }
            else if (this.owner != item.__n7881579d8e8e3f0e925b9ac2)
            {
                // An item from another session is first passed to owner's
                // bb878886f95e441db22ac4a37a78eb2c with Link, and the value awk.oxg returns for
                // owner and the item is stored in place of the item itself.
                this.owner.bb878886f95e441db22ac4a37a78eb2c(item, __n25abb41239d2cee915eb5467.f9ad0013099f4d23b62d3fa89ffdc61e.Link);
                base.Add(key, (TItem)(object)Runtime2.awk.oxg(this.owner, item));
            }
            else
            {
                base.Add(key, item);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Domain.Session Owner()
        {
            return this.owner;
        }

        public static KeyedEntries<TKey, TItem> FromList(IList items, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute)
        {
            return KeyedEntries<TKey, TItem>.FromList(items, keyAttribute, null);
        }

        public static KeyedEntries<TKey, TItem> FromList(IList items, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute, Domain.Session session)
        {
            // The initial capacity comes from awl.oxi(items); the foreach casts each element to
            // TItem, which throws InvalidCastException for any other type.
            KeyedEntries<TKey, TItem> result = new KeyedEntries<TKey, TItem>(Runtime2.awl.oxi(items), session, keyAttribute);
            foreach (TItem item in items)
            {
                result.AddItem(item);
            }
            return result;
        }

        public static KeyedEntries<TKey, TItem> CreateFor(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute, f66a78535f394dee8f973086ff9aeca8.ValidationResult validation)
        {
            return KeyedEntries<TKey, TItem>.CreateFor(keyAttribute, validation, null);
        }

        public static KeyedEntries<TKey, TItem> CreateFor(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute, f66a78535f394dee8f973086ff9aeca8.ValidationResult validation, Domain.Session session)
        {
            __n84dfeb618fcefccef34a5611.ReasonFilter filter = new __n84dfeb618fcefccef34a5611.ReasonFilter(Runtime2.avl.oue(KeyedEntries<TKey, TItem>.itemType));
            // A null validation is replaced by one built over keyAttribute; a supplied one instead
            // gets keyAttribute through MemberAppender.oxq before the filter uses it.
            if (validation == null)
            {
                validation = new f66a78535f394dee8f973086ff9aeca8.ValidationResult(keyAttribute);
            }
            else
            {
                Runtime2.MemberAppender.oxq(validation, keyAttribute);
            }
            Runtime2.b250f229578945b08872df4a0909f856.a1c6a90bb583483fba03beda06ce09d1(filter, validation);
            return KeyedEntries<TKey, TItem>.FromList(Runtime2.c33cc8ee2ce042ee8e6a462355493678.oxt(filter), keyAttribute, session);
        }

        public static KeyedEntries<TKey, TItem> CreateForFlagged(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute, f66a78535f394dee8f973086ff9aeca8.ValidationResult validation, f7862eadbcc14a7e8b132812492a1e92.ParameterValue parameter, Domain.Session session, bool flagged)
        {
            __n84dfeb618fcefccef34a5611.ReasonFilter filter = new __n84dfeb618fcefccef34a5611.ReasonFilter(Runtime2.avl.oue(KeyedEntries<TKey, TItem>.itemType), parameter);
            // The flag is set on the filter before the validation is applied and the list is read.
            filter.e175b5af764c45259d873157d8e4aad3 = flagged;
            if (validation == null)
            {
                validation = new f66a78535f394dee8f973086ff9aeca8.ValidationResult(keyAttribute);
            }
            else
            {
                Runtime2.MemberAppender.oxq(validation, keyAttribute);
            }
            Runtime2.b250f229578945b08872df4a0909f856.a1c6a90bb583483fba03beda06ce09d1(filter, validation);
            return KeyedEntries<TKey, TItem>.FromList(Runtime2.c33cc8ee2ce042ee8e6a462355493678.oxt(filter), keyAttribute, session);
        }

        public static KeyedEntries<TKey, TItem> CreateFor(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute, f66a78535f394dee8f973086ff9aeca8.ValidationResult validation, f7862eadbcc14a7e8b132812492a1e92.ParameterValue parameter, Domain.Session session)
        {
            // Same as CreateForFlagged with flagged false.
            return KeyedEntries<TKey, TItem>.CreateForFlagged(keyAttribute, validation, parameter, session, false);
        }

        static KeyedEntries()
        {
            // Runs once per closed generic type, so all KeyedEntries with the same TKey and TItem
            // share itemType.
            KeyedEntries<TKey, TItem>.itemType = Runtime2.eacf8222f4f747f8a46b831d63169757.opi(Runtime2.e79325e796d04dae972ea44c0cc258da.be1c9a90a2254075865c42bd1e83cf15(Runtime2.asu.oks(typeof(TItem).TypeHandle)));
        }
    }
}
