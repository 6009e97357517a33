/*
 * Holds entities grouped by hierarchy level: a SortedList from an int level to a KeyedEntries of
 * that level's items, so levels are visited in ascending order. FromList and the Create overloads
 * build it from a flat list by reading each item's level and key attributes, while AddChild
 * creates a new item and links it to a parent found one level above. The session in owner and the
 * keyAttribute are handed to each KeyedEntries this class creates.
 */
namespace App.Grouped
{
    using System.Collections;
    using System.Collections.Generic;
    using App.Keyed;
    using System;

    public partial class GroupedEntries<TKey, T1> : SortedList<int, KeyedEntries<TKey, T1>> where T1 : EntityModels.EntityInstance
    {
        public GroupedEntries(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute) : base()
        {
            this.keyAttribute = keyAttribute;
        }

        public GroupedEntries(int capacity, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute) : base(capacity)
        {
            this.keyAttribute = keyAttribute;
        }

        public GroupedEntries(Domain.Session session, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute) : base()
        {
            this.owner = session;
            this.keyAttribute = keyAttribute;
        }

        public GroupedEntries(int capacity, Domain.Session session, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute) : base(capacity)
        {
            this.owner = session;
            this.keyAttribute = keyAttribute;
        }

        /// <summary>
        /// With create false a missing level yields null rather than a new group; FindItem relies
        /// on this to look up without adding empty levels.
        /// </summary>
        public KeyedEntries<TKey, T1> GetOrAddGroup(int level, bool create)
        {
            KeyedEntries<TKey, T1> group = null;
            if (!base.TryGetValue(level, out group) && create)
            {
                // The new group gets the current owner, which is still null if no session was
                // given and AddChild has not run yet.
                group = new KeyedEntries<TKey, T1>(this.owner, this.keyAttribute);
                base.Add(level, group);
            }
            return group;
        }

        public T1 FindItem(int level, TKey key)
        {
            KeyedEntries<TKey, T1> group = this.GetOrAddGroup(level, false);
            T1 item;
            if (group != null && group.TryGetValue(key, out item))
            {
                return item;
            }
            // Both a missing level and a missing key return default(T1), i.e. null.
            return default(T1);
        }

        public T1 AddChild(int level, TKey key, TKey parentKey, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo parentAttribute)
        {
            if (this.owner == null)
            {
                this.owner = new Domain.Session();
            }
            T1 item = (T1)(object)Runtime2.e2c42ab3d7a8493eb0877e196b9996d3.oxa(this.owner, Runtime2.auh.dbe084720e0e481da80feb1735964c81(GroupedEntries<TKey, T1>.itemType), true);
            Runtime2.c514f21c078b40629fe1c25bc1a65f39.oxc(item, this.keyAttribute, key);
            // Level 0 items are roots and parentKey is ignored; for AddChild(2, k, p, attr) the
            // parent p must already sit at level 1, otherwise the "parent not found" exception
            // below is thrown.
            if (level > 0)
            {
                T1 parent = this.FindItem(level - 1, parentKey);
                if (parent == null)
                {
                    throw new Exception("Не найден парент.");
                }
                Runtime2.c514f21c078b40629fe1c25bc1a65f39.oxc(item, parentAttribute, parent);
            }
            // SortedList.Add throws ArgumentException if key is already present at this level.
            this.GetOrAddGroup(level, true).Add(key, item);
            return item;
        }

        public void SetGroup(int level, KeyedEntries<TKey, T1> group)
        {
            // Always throws NotSupportedException; levels are filled only through GetOrAddGroup,
            // AddChild or FromList.
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Domain.Session Owner()
        {
            return this.owner;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int TotalCount()
        {
            // Counts items across all levels, e.g. 1 at level 0 and 3 at level 1 give 4, whereas
            // Count on the list itself gives the number of levels.
            int total = 0;
            foreach (KeyedEntries<TKey, T1> group in base.Values)
            {
                total += group.Count;
            }
            return total;
        }

        /// <summary>
        /// Построение иерархического словаря по плоскому
        /// </summary>
        /// <param name="items">ходдекция объектов</param>
        /// <param name="levelAttribute">имя атрибута, содержащего уровень объекта в иерархии</param>
        /// <param name="keyAttribute">имя атрибута, содержащего ключ</param>
        /// <returns></returns>
        public static GroupedEntries<TKey, T1> FromList(IList items, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo levelAttribute, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute)
        {
            return GroupedEntries<TKey, T1>.FromList(items, levelAttribute, keyAttribute, null);
        }

        public static GroupedEntries<TKey, T1> FromList(IList items, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo levelAttribute, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute, Domain.Session session)
        {
            GroupedEntries<TKey, T1> result = new GroupedEntries<TKey, T1>(session, keyAttribute);
            foreach (T1 item in items)
            {
                // The level value must unbox to int and the key to TKey or the cast throws. Items
                // go straight in with SortedList.Add, so unlike KeyedEntries.AddItem a duplicate
                // key within a level throws and the item's session is not compared with owner.
                result.GetOrAddGroup((int)Runtime2.awj.b205411a4c554e95a0dacb142094ea38(item, levelAttribute), true).Add((TKey)Runtime2.awj.b205411a4c554e95a0dacb142094ea38(item, keyAttribute), item);
            }
            return result;
        }

        public static GroupedEntries<TKey, T1> Create(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo levelAttribute, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute, f66a78535f394dee8f973086ff9aeca8.ValidationResult validation)
        {
            return GroupedEntries<TKey, T1>.Create(levelAttribute, keyAttribute, validation, null);
        }

        public static GroupedEntries<TKey, T1> Create(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo levelAttribute, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute, Domain.Session session)
        {
            return GroupedEntries<TKey, T1>.Create(levelAttribute, keyAttribute, null, session);
        }

        public static GroupedEntries<TKey, T1> Create(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo levelAttribute, __n7c9ba0e871db8260ce2b9758.KeyAttributeInfo keyAttribute, f66a78535f394dee8f973086ff9aeca8.ValidationResult validation, Domain.Session session)
        {
            __n84dfeb618fcefccef34a5611.ReasonFilter filter = new __n84dfeb618fcefccef34a5611.ReasonFilter(Runtime2.avl.oue(GroupedEntries<TKey, T1>.itemType));
            // A null validation is replaced by a new ValidationResult over keyAttribute; a
            // supplied one is used as is, without the MemberAppender.oxq call
            // KeyedEntries.CreateFor makes.
            Runtime2.b250f229578945b08872df4a0909f856.a1c6a90bb583483fba03beda06ce09d1(filter, validation ?? new f66a78535f394dee8f973086ff9aeca8.ValidationResult(keyAttribute));
            return GroupedEntries<TKey, T1>.FromList(Runtime2.c33cc8ee2ce042ee8e6a462355493678.oxt(filter), levelAttribute, keyAttribute, session);
        }

        static GroupedEntries()
        {
            // Runs once per closed generic type, so itemType is shared by all instances with the
            // same TKey and T1.
            GroupedEntries<TKey, T1>.itemType = Runtime2.eacf8222f4f747f8a46b831d63169757.opi(Runtime2.e79325e796d04dae972ea44c0cc258da.be1c9a90a2254075865c42bd1e83cf15(Runtime2.asu.oks(typeof(T1).TypeHandle)));
        }
    }
}
