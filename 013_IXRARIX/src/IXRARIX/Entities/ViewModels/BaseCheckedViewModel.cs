/*
 * Builds a list of view-model items for a set of objects and marks which items are checked and
 * which one is the main item. Construction stores the description, objects and delete flag, then
 * fills Items through the derived GetItems. The longer constructor then runs InitializeChecked.
 * That method finds checked items either by intersecting with given items or by matching primary
 * keys of type P. The main item is the checked one whose key equals mainItemId.
 * CreateSelectionQuery and LoadItemsState reload Objects by primary key, using the attributes a
 * derived class requires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities.ViewModels
{
    public abstract class BaseCheckedViewModel<M, P>
        where M : IViewModelItem<BaseObject>
        where P : struct
    {
        protected IObjectDescription ObjectDescription;
        protected abstract List<M> GetItems(PathsCollection pc = null);
        protected abstract PathsCollection GetObjectRequiredAttributes(IObjectDescription od);

        // input
        public IEnumerable<BaseObject> Objects { get; set; }
        public bool IsDeleteItems { get; set; }

        // to fill & display
        public List<M> Items { get; set; } = new List<M>();
        /// <summary>
        /// Created through M's parameterless constructor, so SelectedItem is not null before a main
        /// item is chosen.
        /// </summary>
        public M SelectedItem { get; set; } = Activator.CreateInstance<M>();

        public BaseCheckedViewModel(IObjectDescription objectDescription, IEnumerable<BaseObject> objects, bool isDeleteItems = false, PathsCollection pc = null)
        {
            this.ObjectDescription = objectDescription;
            this.Objects = objects;
            this.IsDeleteItems = isDeleteItems;
            // GetItems is called from the base constructor, before any derived constructor body
            // runs, so it can rely only on the fields assigned above.
            this.Items = GetItems(pc);
        }

        public BaseCheckedViewModel(IObjectDescription objectDescription, IEnumerable<BaseObject> objects, IEnumerable<M> items, P? mainItemId, bool isDeleteItems = false, PathsCollection pc = null)
            : this(objectDescription, objects, isDeleteItems, pc)
        {
            InitializeChecked(items, mainItemId);
        }

        protected void InitializeChecked(IEnumerable<M> items, P? mainItemId)
        {
            // Items present in both sequences, matched by M's equality, get IsSelected set and are
            // kept for the main-item search.
            var checkedItems = Items.Intersect(items).ForEach(x => x.IsSelected = true).ToList();

            M mainItem = default(M);
            // SelectedItem changes only if mainItemId has a value and one of the checked items has
            // that key. An id that belongs to an unchecked item leaves it as it was.
            if (mainItemId.HasValue && (mainItem = checkedItems.FirstOrDefault(x => IsSameKey(x.Owner.PrimaryKey, mainItemId.Value))) != null)
            {
                mainItem.IsKeySelected = true;
                SelectedItem = mainItem;
            }
        }

        protected void InitializeChecked(IEnumerable<P> items, P? mainItemId)
        {
            // The set gives fast key checks, and duplicate ids in the input count once.
            HashSet<P> keys = new HashSet<P>(items);

            List<M> checkedItems = new List<M>();
            M mainItem = default(M);
            P key = default(P);
            foreach (var m in Items)
            {
                object o = m.Owner.PrimaryKey;

                // Every key must already be a boxed P. A null key, or an int key when P is long,
                // throws here rather than being converted.
                if (!(o is P))
                {
                    string type = o?.GetType().Name ?? "null";
                    throw new InvalidOperationException($"Некорректно определен тип ключа {nameof(Items)}. " +
                        $"Ожидается {typeof(P).Name}, но фактический тип: {type}.");
                }

                key = (P)o;

                if (keys.Contains(key))
                {
                    m.IsSelected = true;
                    checkedItems.Add(m);
                }
            }

            if (mainItemId.HasValue
                && (mainItem = checkedItems.FirstOrDefault(x => IsSameKey(x.Owner.PrimaryKey, mainItemId.Value))) != null)
            {
                mainItem.IsKeySelected = true;
                SelectedItem = mainItem;
            }
        }

        /// <summary>
        /// Null on either side means no match. Different runtime types throw, and equal types are
        /// compared with object.Equals, so boxed values compare by value.
        /// </summary>
        private static bool IsSameKey(object primaryKey, object key)
        {
            if (primaryKey == null || key == null)
                return false;

            if (primaryKey.GetType() != key.GetType())
                throw new InvalidOperationException("Некорректно определен тип ключа Items");

            return object.Equals(primaryKey, key);
        }

        public virtual Query CreateSelectionQuery()
        {
            // pkValues has one slot per object and receives each converted primary key in order.
            // It then serves as the value list of the In criterion on the primary key.
            Array pkValues = U.GetArrayOfType(ObjectDescription.PrimaryKey.Type, Objects.Count());
            Array.Copy(Objects.Select(bo =>
                U.ChangeType(bo.PrimaryKey, ObjectDescription.PrimaryKey.Type)).ToArray(), pkValues, pkValues.Length);

            Query query = new Query(ObjectDescription.Name);
            query.ReturnAttributes = GetObjectRequiredAttributes(ObjectDescription);
            query.Condition = new Criterion(
                new StepString(ObjectDescription.PrimaryKey.Name), new ConstOperand(pkValues), CriterionOperator.In);

            return query;
        }

        public virtual void LoadItemsState()
        {
            // The selection query's result replaces Objects through the overload. Items and their
            // checked state are not rebuilt here.
            LoadItemsState(CreateSelectionQuery().Run());
        }

        public virtual void LoadItemsState(IEnumerable<BaseObject> objects)
        {
            Objects = objects;
        }
    }
}
