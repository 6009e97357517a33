/*
 * Models the simple report-unload entity, a ReportUnload whose condition text, group-by paths and
 * Report link sit in framework fields looked up by string key. Create and Wrap produce instances
 * under "IES.REPORT_UNLOAD_SIMPLE" and choose a session-free or session-bound runtime call by
 * whether a session is given. ApplyValues passes changes to the runtime and targets this instance
 * when no entity is supplied.
 */
namespace Reports.Simple
{
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    public class SimpleReportUnload : ReportUnloads.ReportUnload
    {
        /// <summary>
        /// The Condition and GroupByPaths keys are the same as those on ReportGroupItem, and each
        /// name must match the literal its property passes.
        /// </summary>
        public static FieldNames.FieldName ConditionField = new FieldNames.FieldName("Condition"); //$NON-NLS-1$
        public static FieldNames.FieldName GroupByPathsField = new FieldNames.FieldName("GroupByPaths"); //$NON-NLS-1$
        public static FieldNames.FieldName ReportField = new FieldNames.FieldName("Report"); //$NON-NLS-1$

        #region Constructors
        /// <summary>
        /// Create and Wrap repeat this data name, so it must be changed in all three places.
        /// </summary>
        public SimpleReportUnload() : base("IES.REPORT_UNLOAD_SIMPLE")
        {
        }

        protected SimpleReportUnload(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// CreateInstance uses this overload to build an instance for a given definition, session
        /// and primary key.
        /// </summary>
        protected SimpleReportUnload(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected SimpleReportUnload(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            return new SimpleReportUnload(definition, session, pkValue);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new SimpleReportUnload(Runtime2.EntityHelper.osj(this));
        }
        #endregion

        public __ne48c0643124cfecc19c98cff.TextValue Condition
        {
            // Condition and GroupByPaths have no setters, so their values cannot be replaced
            // through these properties.
            get { return (__ne48c0643124cfecc19c98cff.TextValue)(object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Condition")); }
        }

        public __ne48c0643124cfecc19c98cff.TextValue GroupByPaths
        {
            get { return (__ne48c0643124cfecc19c98cff.TextValue)(object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "GroupByPaths")); }
        }

        public __n07b13b40be59754944ab2932.SimpleReportLink Report
        {
            // The field value is converted before the cast, which throws InvalidCastException if
            // the result is not a SimpleReportLink.
            get { return (__n07b13b40be59754944ab2932.SimpleReportLink)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Report"))); }
            set { Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Report"), value); }
        }

        public static SimpleReportUnload Create(bool initialize = true, Domain.Session session = null)
        {
            // The comparison through object bypasses any == operator on Session, so only a null
            // reference selects the factory path.
            if ((object)session == null)
                return (SimpleReportUnload)(object)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.REPORT_UNLOAD_SIMPLE", initialize); //$NON-NLS-1$
            return (SimpleReportUnload)(object)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.REPORT_UNLOAD_SIMPLE", initialize); //$NON-NLS-1$
        }

        public static SimpleReportUnload Wrap(object key, Domain.Session session = null)
        {
            // Wrap looks up by key; with no session, the call takes only the data name and the
            // key.
            if ((object)session == null)
                return (SimpleReportUnload)(object)Runtime2.EntityCreator.osz("IES.REPORT_UNLOAD_SIMPLE", key); //$NON-NLS-1$
            return (SimpleReportUnload)(object)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.REPORT_UNLOAD_SIMPLE", key); //$NON-NLS-1$
        }

        public override void ApplyValues(b4ac912222a4416694ef1c75f5b893d7.ChangeContext context, EntityModels.EntityInstance entity, string path, __nf7fa79d3bf5a67ea5ddccfd0.ChangeInfo change)
        {
            Runtime2.bks.rbi(context, entity ?? this, path, change);
        }
    }
}
