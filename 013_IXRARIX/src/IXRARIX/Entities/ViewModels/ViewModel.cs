/*
 * View model for choosing F014 deny reasons for a set of objects. Construction stores the objects
 * and expertise type, then loads the matching reasons through GetReasons and derives each reason's
 * Group from its Osn text. The web-API constructor then narrows that list to a given set of
 * reasons, marks them selected, and picks a key reason. The UI changes the IsSelected and
 * IsKeySelected flags through RemoveCommand and, for EKMP only, through SelectCommand.
 * RunProcessCommand gathers the selected reasons and runs SetDenyReasonProcess on BaseObjects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using IXRARIX.Processes;

namespace IXRARIX.Entities.ViewModels
{
    using BaseObject = c200032c2b134ac88e04d75364aaa40c.e62babe29b7c4c5ca59e556a1c808883;
    using EntityDescription = b867528217914f08a85920ad3e399836.__nee50fe0301b97c26552e54ad;
    using PropertyChain = f60c2ea821cc4f31b9a7ae420c4d4319.d32e368a39864502a81969a347c654a7;
    using FieldReference = c6dfd6d2ff2f46a4878c74f305bda0d5.__na3e631abb5dc125053188bd6;
    using EntityProperty = __n47867541f67eb45966a6c5dc.bf801e0faf0744479c89a9c5c70dcaa4;
    using FilterGroup = __n682e6d584359dd5a1acced13.__n6774b95b71bf8c749f983076;
    using SubQuery = b246ed15212f4af89acdbd82cbb9adbe.__nc327dbaed335c6cb27ae104c;
    using SubQueryBase = __n9d3b73d73ab56f2aff4a488d.d24bbfaf75a341e5b0b3441eca2c4120;
    using FilterExpression = __n0e5c0f1634bb98c7589ac776.eab322fd3775489c81b3e95500a1ae18;
    using FilterCondition = __n104cf24e9f9fd1eb32152c98.__n696ee0e1133a6c7370c2031f;
    using ConditionOperator = __naff6cd8eb32f13deb8f95063.__n1f8cb92b4a6591e26be0b256;
    using GroupOperator = a51a7808c65f469b9f727823b5d1f891.__n0932fdb77f08979c1022def7;
    using ConstantValue = __n36d159cabe993bbcd4e3c88f.b364220a52b54d469699f7ed7193431e;
    using KeyProperty = d87e98f771d94cbaaff0879e8fb94114.__nc93df9a5c02391f9b8c3e1f6;
    using EntityInfo = e74358ffc15f4e37b5b12df22b197803.__n0be338206e055bb488e85fe3;
    using ValueList = __nd0d99fd73ccf8b0d7951c7e9.__n0138aa307588e791cf121911;
    using BinaryOperation = __n1bbb21f0c238ee8023c1f690.__n42da2b93e54b8f328401ea89;
    using TypedConstant = __n86b2d6e12b3e1fbcfc2a27d4.c664a2f4dd8948fcb3a00827203a2fe6;
    using EntityQuery = __n24775cfc48073f48fadd628c.__n1c2531bfe788d6c55badb279;

    public class ViewModel : BindableBase, IViewModel
    {
        private IEnumerable<BaseObject> _baseObjects;
        private ExpertiseHelper.ExpertiseType _expertiseType;
        private MEDICAL_REQUEST_ITEM _requestItem;
        private ICommand _selectCommand;
        /// <summary>
        /// Starts as an empty list, so Items is never null before initialization.
        /// </summary>
        private List<F014_DENY_REASON> _items = new List<F014_DENY_REASON>();
        /// <summary>
        /// Starts as a blank reason rather than null, which lets Select clear its flag without a
        /// null check.
        /// </summary>
        private F014_DENY_REASON _selectedItem = new F014_DENY_REASON();

        public ViewModel()
        {
        }

        /// <summary>
        /// InitializeItems sets ExpertiseType before InitializeCommand reads it, and GetReasons
        /// reads the same property, so this order must be kept.
        /// </summary>
        public ViewModel(EntityDescription description, IEnumerable<BaseObject> items, ExpertiseHelper.ExpertiseType expertiseType)
            : this()
        {
            InitializeItems(description, items, expertiseType);
            InitializeCommand();
        }

        /// <summary>
        /// Chains to the three-argument constructor first, so Items is already loaded from the
        /// query before it is narrowed to the given reasons.
        /// </summary>
        public ViewModel(
          EntityDescription description,
          IEnumerable<BaseObject> items,
          IEnumerable<F014_DENY_REASON> reasons,
          int reasonId,
          ExpertiseHelper.ExpertiseType expertiseType)
          : this(description, items, expertiseType)
        {
            InitializeItemsWebApi(reasons, reasonId, expertiseType);
        }

        private void InitializeCommand()
        {
            // Only EKMP gets a select command; for every other type SelectCommand stays null.
            if (ExpertiseType != ExpertiseHelper.ExpertiseType.EKMP)
                return;
            SelectCommand = (ICommand)new DelegateCommand<F014_DENY_REASON>(new Action<F014_DENY_REASON>(Select));
        }

        private void InitializeItemsWebApi(
          IEnumerable<F014_DENY_REASON> reasons,
          int reasonId,
          ExpertiseHelper.ExpertiseType expertiseType)
        {
            // Intersect yields the Items instances that equal an entry in reasons and drops
            // duplicates, using the type's own equality. The flags are therefore set on the loaded
            // objects, not on the passed-in ones.
            List<F014_DENY_REASON> list = this.Items.Intersect<F014_DENY_REASON>(reasons).ForEach<F014_DENY_REASON>((Action<F014_DENY_REASON>)(x => x.IsSelected = true)).ToList<F014_DENY_REASON>();
            // If no reason's ID equals reasonId, SelectedItem keeps its blank initial value and no
            // key flag is set.
            F014_DENY_REASON keyReason = list.FirstOrDefault<F014_DENY_REASON>(x => x.F014DenyReasonID.a5499fd3227e44e6a616277716df6256() == reasonId);
            if (keyReason != null)
            {
                keyReason.IsKeySelected = true;
                this.SelectedItem = keyReason;
            }
            // Reasons outside the given set are dropped. A new list is a different reference, so
            // the setter raises its notifications.
            this.Items = list.ToList<F014_DENY_REASON>();
        }

        private void InitializeItems(
          EntityDescription description,
          IEnumerable<BaseObject> items,
          ExpertiseHelper.ExpertiseType expertiseType)
        {
            this.BaseObjects = items;
            this.ExpertiseType = expertiseType;
            // Passes no extra property chain. Group becomes the Osn text before the first dot:
            // "5.1.2" gives "5", and text without a dot gives the whole string. A null or empty
            // Osn leaves Group unchanged.
            this.Items = this.GetReasons(description, items, (PropertyChain)null).ForEach<F014_DENY_REASON>((Action<F014_DENY_REASON>)(x =>
            {
                if (string.IsNullOrEmpty(x.Osn.a108cee3d9d14edf879ba43697c6ad48()))
                    return;
                string[] strArray = x.Osn.a108cee3d9d14edf879ba43697c6ad48().Split('.');
                x.Group = strArray[0];
            })).ToList<F014_DENY_REASON>();
        }

        public ICommand RunProcessCommand
        {
            get
            {
                // Builds a new command on each get. Setters raise a change notification for this
                // property so bindings read it again.
                return (ICommand)new DelegateCommand((Action)(() =>
                {
                    List<F014_DENY_REASON> reasons = this.Items.Where<F014_DENY_REASON>((Func<F014_DENY_REASON, bool>)(x => x.IsSelected)).ToList<F014_DENY_REASON>();
                    // For MEE or the enum's default value, every selected reason is also marked
                    // key. Other types, such as EKMP, keep the single key chosen through Select.
                    if (ExpertiseType == ExpertiseHelper.ExpertiseType.MEE || ExpertiseType == default(ExpertiseHelper.ExpertiseType))
                        reasons.ForEach((Action<F014_DENY_REASON>)(x => x.IsKeySelected = true));
                    SetDenyReasonProcess.Create(BaseObjects, (IEnumerable<F014_DENY_REASON>)reasons).Run();
                }));
            }
        }

        /// <summary>
        /// Builds and runs an entity query on IES.F014_DENY_REASON. The outer filter holds a
        /// subquery over the described entity, which covers date validity and item keys, and a
        /// bitmask condition on DenyType.
        /// </summary>
        public IEnumerable<F014_DENY_REASON> GetReasons(
          EntityDescription description,
          IEnumerable<BaseObject> items, PropertyChain pc = null)
        {
            FieldReference requestItemField = new FieldReference();
            // Subitems reach the date through their sipMedicalRequestItem link. Any other entity
            // passes an empty field reference to the date-expression helper.
            if (description.__nd50423d4cecf322e03d2bafb() == "IES.MEDICAL_REQUEST_SUBITEM")
                requestItemField = new FieldReference((EntityProperty)MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem);

            FilterGroup filter = new FilterGroup();
            SubQuery subQuery = new SubQuery();
            ((SubQueryBase)subQuery).__n2962822169441f1ddd531478(description.__nd50423d4cecf322e03d2bafb());
            FilterGroup subQueryFilter = new FilterGroup();

            FieldReference dateBeginField = new FieldReference((EntityProperty)F014_DENY_REASON.siaDATEBEG);
            dateBeginField.e62a8dc0b5db48f4812aa4fc430e0071(1);
            // Pairs DATEBEG with the expertise-item date expression using condition operator 4.
            subQueryFilter.c01ccc14871d4908998c597441b5c3e8((FilterExpression)new FilterCondition((FilterExpression)dateBeginField, (FilterExpression)CompanySettingsHolder.CurrentHolder.getLexemForMedicalExpertiseItemDate(requestItemField), (ConditionOperator)4));

            // A nested group with operator 1 holds two DATEEND conditions: one against the item
            // date, and one against a null constant.
            FilterGroup dateEndFilter = new FilterGroup((GroupOperator)1);
            FieldReference dateEndField = new FieldReference((EntityProperty)F014_DENY_REASON.siaDATEEND);
            dateEndField.e62a8dc0b5db48f4812aa4fc430e0071(1);
            dateEndFilter.c01ccc14871d4908998c597441b5c3e8((FilterExpression)new FilterCondition((FilterExpression)dateEndField, (FilterExpression)CompanySettingsHolder.CurrentHolder.getLexemForMedicalExpertiseItemDate(requestItemField), (ConditionOperator)2));
            FieldReference openDateEndField = new FieldReference((EntityProperty)F014_DENY_REASON.siaDATEEND);
            openDateEndField.e62a8dc0b5db48f4812aa4fc430e0071(1);
            dateEndFilter.c01ccc14871d4908998c597441b5c3e8((FilterExpression)new FilterCondition((FilterExpression)openDateEndField, (FilterExpression)new ConstantValue((ConstantValue)null)));
            subQueryFilter.c01ccc14871d4908998c597441b5c3e8((FilterExpression)dateEndFilter);

            FieldReference keyField = new FieldReference((EntityProperty)new KeyProperty(((EntityInfo)description.__nbe3e40973622ca43adb1a891()).__n81a6d8f2e67a849d8201da77()));
            // Builds a constant from each object, one per item. An empty items sequence gives an
            // empty value list.
            ValueList itemIds = new ValueList((IEnumerable<FilterExpression>)items.Select<BaseObject, ConstantValue>(bo => new ConstantValue((object)bo.__nf46d2a46cb239ca382eced7f())));
            // Uses condition operator 6 to match the entity's key against those constants.
            subQueryFilter.c01ccc14871d4908998c597441b5c3e8((FilterExpression)new FilterCondition((FilterExpression)keyField, (FilterExpression)itemIds, (ConditionOperator)6));

            ((SubQueryBase)subQuery).__n6e267d848e55b8c2f0872231 = subQueryFilter;
            // The subquery's filter is assigned first, and then the subquery is added to the outer
            // filter.
            filter.c01ccc14871d4908998c597441b5c3e8((FilterExpression)subQuery);

            BinaryOperation denyTypeMask = new BinaryOperation();
            denyTypeMask.dfd345666e204a8a87146136e54969b6("&");
            denyTypeMask.c8820341583a4e838f8ce66815740819((FilterExpression)new FieldReference((EntityProperty)F014_DENY_REASON.sichDenyType));
            denyTypeMask.__nbf4c25a50df4d136b71e7a8f((FilterExpression)new TypedConstant((object)(int)Math.Pow(2d, (double)(int)ExpertiseType), "IES.F014_DENY_REASON", "DenyType"));
            // ANDs DenyType with 2 raised to the integer value of ExpertiseType and pairs the
            // result with that same power. For an ExpertiseType of 3, both sides use 8: a DenyType
            // of 10 masks to 8, while 5 masks to 0.
            filter.c01ccc14871d4908998c597441b5c3e8((FilterExpression)new FilterCondition((FilterExpression)denyTypeMask, (FilterExpression)new TypedConstant((object)(int)Math.Pow(2d, (double)(int)ExpertiseType), "IES.F014_DENY_REASON", "DenyType")));

            EntityQuery query = new EntityQuery("IES.F014_DENY_REASON", (FilterExpression)filter);
            // Loads only the ID, Osn, Komment, ChargeSize and DenyForm columns. The Osn column is
            // what the Group derivation in InitializeItems needs.
            query.__n5f519200c382a8434e88f78a().__nd6c2e8b53a42c7884e7aca05((EntityProperty)F014_DENY_REASON.siaF014DenyReasonID);
            query.__n5f519200c382a8434e88f78a().__nd6c2e8b53a42c7884e7aca05((EntityProperty)F014_DENY_REASON.siaOsn);
            query.__n5f519200c382a8434e88f78a().__nd6c2e8b53a42c7884e7aca05((EntityProperty)F014_DENY_REASON.siaKomment);
            query.__n5f519200c382a8434e88f78a().__nd6c2e8b53a42c7884e7aca05((EntityProperty)F014_DENY_REASON.siaChargeSize);
            query.__n5f519200c382a8434e88f78a().__nd6c2e8b53a42c7884e7aca05((EntityProperty)F014_DENY_REASON.sichDenyForm);
            // Adds the extra property chain only when one is given; InitializeItems always passes
            // null.
            if ((object)pc != null)
                query.__n5f519200c382a8434e88f78a().__nc11e7adea2672aac1ae13074(pc);
            // Cast is deferred, so a result that is not an F014_DENY_REASON throws only when the
            // caller enumerates it.
            return Enumerable.Cast<F014_DENY_REASON>((System.Collections.IEnumerable)query.__n1e48b7500b227663367c28e4());
        }

        public ICommand RemoveCommand
        {
            get
            {
                // Builds a new command on each get. It clears both flags on the item passed as its
                // parameter.
                return (ICommand)new DelegateCommand<F014_DENY_REASON>((Action<F014_DENY_REASON>)(item =>
                {
                    item.IsSelected = false;
                    item.IsKeySelected = false;
                }));
            }
        }

        public IEnumerable<BaseObject> BaseObjects
        {
            get
            {
                return this._baseObjects;
            }
            set
            {
                // object.Equals skips both the assignment and the notifications when the same
                // sequence is assigned again.
                if (object.Equals((object)this.BaseObjects, (object)value))
                    return;
                this._baseObjects = value;
                // Also notifies RunProcessCommand, so bound controls fetch a fresh command.
                this.OnPropertyChanged(ab.RunProcessCommand);
                this.OnPropertyChanged(ab.BaseObjects);
            }
        }

        public ExpertiseHelper.ExpertiseType ExpertiseType
        {
            get
            {
                return this._expertiseType;
            }
            set
            {
                if (this._expertiseType == value)
                    return;
                this._expertiseType = value;
                this.OnPropertyChanged(ab.RunProcessCommand);
                this.OnPropertyChanged(ab.ExpertiseType);
            }
        }

        public List<F014_DENY_REASON> Items
        {
            get
            {
                return this._items;
            }
            set
            {
                // Only a different list instance, or one that compares unequal, raises
                // notifications; changing the current list in place raises none.
                if (object.Equals((object)this.Items, (object)value))
                    return;
                this._items = value;
                this.OnPropertyChanged(ab.RunProcessCommand);
                this.OnPropertyChanged(ab.Items);
            }
        }

        public MEDICAL_REQUEST_ITEM RequestItem
        {
            get
            {
                return this._requestItem;
            }
            set
            {
                if (object.Equals((object)this._requestItem, (object)value))
                    return;
                this._requestItem = value;
                this.OnPropertyChanged(ab.RequestItem);
            }
        }

        public ICommand SelectCommand
        {
            get
            {
                return this._selectCommand;
            }
            set
            {
                if (object.Equals((object)this._selectCommand, (object)value))
                    return;
                this._selectCommand = value;
                this.OnPropertyChanged(ab.SelectCommand);
            }
        }

        public F014_DENY_REASON SelectedItem
        {
            get
            {
                return this._selectedItem;
            }
            set
            {
                if (object.Equals((object)this._selectedItem, (object)value))
                    return;
                this._selectedItem = value;
                this.OnPropertyChanged(ab.SelectedItem);
            }
        }

        private void Select(F014_DENY_REASON item)
        {
            // SelectedItem starts as a blank reason unless a key reason was preset, so the first
            // call may clear a flag on an object that is not in Items.
            this.SelectedItem.IsKeySelected = false;
            // Clears the previous key before setting the new one. When item is already
            // SelectedItem, the flag therefore still ends up true.
            item.IsKeySelected = true;
            this.SelectedItem = item;
        }
    }
}
