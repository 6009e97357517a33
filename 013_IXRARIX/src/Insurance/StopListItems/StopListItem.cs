/*
 * Wraps one stop-list row as a persistent entity bound to the IES.STOP_LIST_ITEM definition,
 * exposing its columns as typed accessors read through the base indexer by column name. The static
 * constructor fills the field-name keys once, before the type is first used, so BuildRelationships
 * can give insuredPolicyKey, stopListResultKey and reasonKey to a ColoredRecord context.
 * GetDisplayColor reads the linked InsuredPolicy to choose a background color for the COLOR_TYPE
 * field. Static getters create or load items either through the default route or within a given
 * Session.
 */
using RaldaVia.SDProcessing;
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using Runtime2;
namespace Insurance.StopListItems
{
    /// <summary>
    /// Table: STOP_LIST_ITEM
    /// </summary>
    [Serializable()]
    public partial class StopListItem:PersistentObjectBase
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public StopListItem(): base("IES.STOP_LIST_ITEM")
        {
            
        }

        /// <summary>
        /// Passes the definition name straight to the base, so a derived type can bind to a
        /// definition other than IES.STOP_LIST_ITEM.
        /// </summary>
        protected StopListItem(string DataName):base(DataName) {  }

        /// <summary>
        /// CreateWith uses this to build an instance tied to a session and primary key.
        /// </summary>
        protected StopListItem(ObjectDefinition od, Session apartment, object pkValue):base(od, apartment, pkValue) { }

        /// <summary>
        /// Deserialization constructor for the [Serializable] type; the base restores the state
        /// from the info.
        /// </summary>
        protected StopListItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// The base calls this hook so that entities of this definition are built as StopListItem
        /// and not as a generic instance.
        /// </summary>
        protected override EntityInstance CreateWith(ObjectDefinition od, Session section, object pk)
        {
            return new StopListItem(od,section,pk);
        }

        /// <summary>
        /// Builds a fresh item from this item's definition; no field values are passed on here.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new StopListItem(this.getOD());
        }


        #region Calculated fields


        /// <summary>
        /// Extends the base result only when the context is a ColoredRecord: it assigns the policy
        /// and result attributes and overrides the column set. For any other context the base
        /// result is returned unchanged.
        /// </summary>
        public override ValidationResult BuildRelationships(ValidationContext FieldName)
        {
            ValidationResult result = base.BuildRelationships(FieldName);

            if (FieldName is ColoredRecord)
            {
                result.assignAttribute(insuredPolicyKey);
                result.assignAttribute(stopListResultKey);
                // The overridden column set pairs this item's reason key with the StopListError
                // name key.
                result.assignOverriden(new ColumnSet(new ParameterValue[] { reasonKey, global::StopLists.StopListError.nameKey }));
            }

            return result;
        }


        /// <summary>
        /// Only COLOR_TYPE is handled here; any other field, or a case that matches no rule, falls
        /// through to the base. Example: an acceptable policy with POLIND 1 or 2 gives BGGREEN,
        /// POLIND 0 gives DARKGRAY, and POLIND 3 reaches the base.
        /// </summary>
        public override string GetDisplayColor(string FieldName, string CurrentResult )
        {
              if (FNAtts.compareValues(FieldName, "COLOR_TYPE"))
              {
                  // An item with no matched policy is always red.
                  if (this.InsuredPolicy==null)
                      return "BGRED";
                  // For an acceptable policy POLIND picks the color; for an unacceptable one,
                  // BGLIGHTBLUE is returned only if the converted STATE is a key in the map from
                  // GetStatuses(1).
                  if (!CodeValue.IsUnacceptable(this.InsuredPolicy))
                  {
                      if (this.InsuredPolicy.POLIND.ToInt32() == 0)
                          return "DARKGRAY";
                      if (this.InsuredPolicy.POLIND.ToInt32() == 1 || this.InsuredPolicy.POLIND.ToInt32() == 2)
                          return "BGGREEN";
                  }
                  else if (CodeValue.GetStatuses(1).ContainsKey(ExtProcedures.CBO(this.InsuredPolicy.STATE)))
                      return "BGLIGHTBLUE";
              }

              return base.GetDisplayColor(FieldName, CurrentResult);
        }
        #endregion //Calculated fields

        #region Class fields
        /// <summary>
        /// These read-only accessors return the field wrapper from the indexer, while the reference
        /// properties below read and write its Value instead.
        /// </summary>
        public IdValue StopListItemId { get { return (IdValue)this["StopListItemID"]; } }

        public TextValue Id { get { return (TextValue)this["ID"]; } }

        public TextValue Enp { get { return (TextValue)this["ENP"]; } }

        public NumberValue VPolic { get { return (NumberValue)this["VPOLIC"]; } }

        public TextValue NPolic { get { return (TextValue)this["NPOLIC"]; } }

        public TextValue SPolic { get { return (TextValue)this["SPOLIC"]; } }

        public DateValue DBeg { get { return (DateValue)this["DBEG"]; } }

        public DateValue DEnd { get { return (DateValue)this["DEND"]; } }

        public DateValue DStop { get { return (DateValue)this["DSTOP"]; } }

        public DateValue DDeath { get { return (DateValue)this["DDEATH"]; } }

        /// <summary>
        /// Its key is one of the attributes BuildRelationships assigns for colored records.
        /// </summary>
        public CodeValue StopListResult { get { return (CodeValue)this["StopListResult"]; } }

        public Insurance.StopLists.StopList StopList
        {
            get {return (Insurance.StopLists.StopList)this["StopList"].Value;}
            set { this["StopList"].Value=value; }
        }

        /// <summary>
        /// GetDisplayColor reads this on every COLOR_TYPE request, and its key is assigned to
        /// colored records.
        /// </summary>
        public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy
        {
            get {return (App.InsurancePolicy.InsurancePolicyRecord)this["InsuredPolicy"].Value;}
            set { this["InsuredPolicy"].Value=value; }
        }

        /// <summary>
        /// Its key, together with the StopListError name, forms the column set that colored records
        /// override.
        /// </summary>
        public global::StopLists.StopListError Reason
        {
            get {return (global::StopLists.StopListError)this["Reason"].Value;}
            set { this["Reason"].Value=value; }
        }


        #endregion //Class fields

        #region Class methods
        /// <summary>
        /// Returns the instance of the StopListItem class.
        /// </summary>
        /// <param name="LogChanges">
        ///     Indicates if chages should be logged or not. This parameter is valid for attributes with "Track changes" option enabled.
        /// </param>
        /// <param name="section">
        ///     Database section.
        /// </param>

        public static Insurance.StopListItems.StopListItem GetStopListItem(bool LogChanges = true,Session section = null)
        {
            // Without a session the item comes from EntityFactory; with one, EntityLoader loads it
            // within that session. LogChanges is passed on either way.
            if (section == null)
            {
                return (Insurance.StopListItems.StopListItem)EntityFactory.RetrieveObject("IES.STOP_LIST_ITEM", LogChanges);
            }
            else
            {
                return (Insurance.StopListItems.StopListItem)EntityLoader.RetrieveObject(section, "IES.STOP_LIST_ITEM", LogChanges);
            }
        }

        /// <summary>
        /// Returns the instance of the StopListItem class.
        /// </summary>
        /// <param name="pkValue">
        ///     Specifies the value of PK attribute.
        /// </param>
        /// <param name="section">
        ///     Database section.
        /// </param>
        public static Insurance.StopListItems.StopListItem GetStopListItemByKey(object pkValue,Session section= null)
        {
            // A key lookup goes to EntityCreator when no session is given and to EntityFinder
            // within the given one.
            if (section == null)
            {
                return (Insurance.StopListItems.StopListItem)EntityCreator.RetrieveObject("IES.STOP_LIST_ITEM",pkValue);
            }
            else
            {
                return (Insurance.StopListItems.StopListItem)EntityFinder.RetrieveObject(section,"IES.STOP_LIST_ITEM", pkValue);
            }
        }
        #endregion //Class methods

        /// <summary>
        /// Each key name matches the column name used by the matching accessor, e.g.
        /// "StopListResult" for both StopListResult and stopListResultKey.
        /// </summary>
        static StopListItem()
        {
            stopListItemIdKey = new FieldName("StopListItemID");
            idKey = new FieldName("ID");
            enpKey = new FieldName("ENP");
            vpolicKey = new FieldName("VPOLIC");
            npolicKey = new FieldName("NPOLIC");
            spolicKey = new FieldName("SPOLIC");
            dbegKey = new FieldName("DBEG");
            dendKey = new FieldName("DEND");
            dstopKey = new FieldName("DSTOP");
            ddeathKey = new FieldName("DDEATH");
            stopListResultKey = new FieldName("StopListResult");
            stopListKey = new FieldName("StopList");
            insuredPolicyKey = new FieldName("InsuredPolicy");
            reasonKey = new FieldName("Reason");
        }
    }
}
