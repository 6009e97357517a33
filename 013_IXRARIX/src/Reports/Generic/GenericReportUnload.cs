/*
 * Models the generic report-unload entity as a ReportUnload whose values sit in framework fields
 * looked up by string key. Instances come from Create or Wrap under the data name
 * "IES.REPORT_UNLOAD_GENERIC", or from the base through CreateInstance and CreateCopy. ApplyValues
 * hands change application to the runtime and makes this instance the target when no entity is
 * supplied.
 */
namespace Reports.Generic
{
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    public class GenericReportUnload : ReportUnloads.ReportUnload
    {
        /// <summary>
        /// Each static name repeats the key that its property passes to the field lookup, so
        /// renaming one means renaming both.
        /// </summary>
        public static FieldNames.FieldName GenericReportMainField = new FieldNames.FieldName("GenericReportMain"); //$NON-NLS-1$
        public static FieldNames.FieldName ReportUnloadGrItemsField = new FieldNames.FieldName("ReportUnloadGrItems"); //$NON-NLS-1$

        #region Constructors
        /// <summary>
        /// This data name must match the literal in Create and Wrap so that every construction path
        /// refers to the same definition.
        /// </summary>
        public GenericReportUnload() : base("IES.REPORT_UNLOAD_GENERIC")
        {
        }

        protected GenericReportUnload(string DataName) : base(DataName)
        {
        }

        protected GenericReportUnload(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected GenericReportUnload(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            return new GenericReportUnload(definition, session, pkValue);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The data-name constructor is the only one-argument overload, so the copy is built
            // through it.
            return new GenericReportUnload(Runtime2.EntityHelper.osj(this));
        }
        #endregion

        public cc551472406245a8885fdbcca5b83e83.GenericReportMainLink GenericReportMain
        {
            // A stored value of another type makes this cast throw InvalidCastException; the
            // setter writes to the same field object under the same key.
            get { return (cc551472406245a8885fdbcca5b83e83.GenericReportMainLink)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "GenericReportMain"))); }
            set { Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "GenericReportMain"), value); }
        }

        public __nef40760483bc017dbaefce9e.EntityCollection ReportUnloadGrItems
        {
            // With no setter, the collection field cannot be reassigned through this property.
            get { return (__nef40760483bc017dbaefce9e.EntityCollection)(object)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ReportUnloadGrItems")); }
        }

        public static GenericReportUnload Create(bool initialize = true, Domain.Session session = null)
        {
            // Casting to object forces a reference check that ignores any == overload on Session;
            // a null session goes to the session-free factory call, and any other session goes to
            // the loader.
            if ((object)session == null)
                return (GenericReportUnload)(object)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.REPORT_UNLOAD_GENERIC", initialize); //$NON-NLS-1$
            return (GenericReportUnload)(object)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.REPORT_UNLOAD_GENERIC", initialize); //$NON-NLS-1$
        }

        public static GenericReportUnload Wrap(object key, Domain.Session session = null)
        {
            if ((object)session == null)
                return (GenericReportUnload)(object)Runtime2.EntityCreator.osz("IES.REPORT_UNLOAD_GENERIC", key); //$NON-NLS-1$
            return (GenericReportUnload)(object)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.REPORT_UNLOAD_GENERIC", key); //$NON-NLS-1$
        }

        public override void ApplyValues(b4ac912222a4416694ef1c75f5b893d7.ChangeContext context, EntityModels.EntityInstance entity, string path, __nf7fa79d3bf5a67ea5ddccfd0.ChangeInfo change)
        {
            Runtime2.bks.rbi(context, entity ?? this, path, change);
        }
    }
}
