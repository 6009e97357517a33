/*
 * Models the report-unload group-item entity, which derives from PersistentObjectBase rather than
 * ReportUnload and defines no ApplyValues override. Its values live in framework fields reached by
 * string key. The ID, condition text and group-by paths are read-only, while GenericReportMainItem
 * and ReportUnloadGeneric, the latter typed as GenericReportUnload, can also be assigned.
 * Instances come from Create or Wrap under "IES.REPORT_UNLOAD_GR_ITEM", or from the base through
 * CreateInstance and CreateCopy.
 */
namespace Reports.GroupItems
{
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    public class ReportGroupItem : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Each name mirrors the key its property uses; the Condition and GroupByPaths keys are
        /// also used by SimpleReportUnload.
        /// </summary>
        public static FieldNames.FieldName ReportUnloadGrItemIDField = new FieldNames.FieldName("ReportUnloadGrItemID"); //$NON-NLS-1$
        public static FieldNames.FieldName ConditionField = new FieldNames.FieldName("Condition"); //$NON-NLS-1$
        public static FieldNames.FieldName GroupByPathsField = new FieldNames.FieldName("GroupByPaths"); //$NON-NLS-1$
        public static FieldNames.FieldName GenericReportMainItemField = new FieldNames.FieldName("GenericReportMainItem"); //$NON-NLS-1$
        public static FieldNames.FieldName ReportUnloadGenericField = new FieldNames.FieldName("ReportUnloadGeneric"); //$NON-NLS-1$

        #region Constructors
        /// <summary>
        /// Keep this data name equal to the literal passed in Create and Wrap.
        /// </summary>
        public ReportGroupItem() : base("IES.REPORT_UNLOAD_GR_ITEM")
        {
        }

        protected ReportGroupItem(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// CreateInstance builds instances through this overload, passing on the definition,
        /// session and key it receives.
        /// </summary>
        protected ReportGroupItem(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected ReportGroupItem(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            return new ReportGroupItem(definition, session, pkValue);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Only the single-string constructor accepts one argument, so the copy goes through
            // it.
            return new ReportGroupItem(Runtime2.EntityHelper.osj(this));
        }
        #endregion

        public Types.IdValue ReportUnloadGrItemID
        {
            // The double cast through object lets the compiler accept the conversion; at run time
            // a value of another type throws InvalidCastException.
            get { return (Types.IdValue)(object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ReportUnloadGrItemID")); }
        }

        public __ne48c0643124cfecc19c98cff.TextValue Condition
        {
            get { return (__ne48c0643124cfecc19c98cff.TextValue)(object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Condition")); }
        }

        public __ne48c0643124cfecc19c98cff.TextValue GroupByPaths
        {
            get { return (__ne48c0643124cfecc19c98cff.TextValue)(object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "GroupByPaths")); }
        }

        public __nfa699db45d1ba250503821f1.__n96bf8bbff8d0953744a5fb3a GenericReportMainItem
        {
            get { return (__nfa699db45d1ba250503821f1.__n96bf8bbff8d0953744a5fb3a)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "GenericReportMainItem"))); }
            set { Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "GenericReportMainItem"), value); }
        }
        public Reports.Generic.GenericReportUnload ReportUnloadGeneric
        {
            get { return (Reports.Generic.GenericReportUnload)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ReportUnloadGeneric"))); }
            // Assignment targets the same field object that the getter reads, looked up by the
            // same key.
            set { Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ReportUnloadGeneric"), value); }
        }

        public static ReportGroupItem Create(bool initialize = true, Domain.Session session = null)
        {
            // A reference comparison through object avoids any == overload on Session. Without a
            // session the factory call creates the item; otherwise the loader bound to that
            // session does.
            if ((object)session == null)
                return (ReportGroupItem)(object)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.REPORT_UNLOAD_GR_ITEM", initialize); //$NON-NLS-1$
            return (ReportGroupItem)(object)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.REPORT_UNLOAD_GR_ITEM", initialize); //$NON-NLS-1$
        }

        public static ReportGroupItem Wrap(object key, Domain.Session session = null)
        {
            // Wrap takes an existing key rather than an initialize flag; a null return from either
            // call passes through the cast as null.
            if ((object)session == null)
                return (ReportGroupItem)(object)Runtime2.EntityCreator.osz("IES.REPORT_UNLOAD_GR_ITEM", key); //$NON-NLS-1$
            return (ReportGroupItem)(object)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.REPORT_UNLOAD_GR_ITEM", key); //$NON-NLS-1$
        }
    }
}
