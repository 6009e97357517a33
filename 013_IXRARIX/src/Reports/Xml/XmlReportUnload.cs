/*
 * Models the XML report-unload entity, a ReportUnload with a single framework field, the XmlReport
 * link, which is read and written by string key. Create and Wrap build instances under
 * "IES.REPORT_UNLOAD_XML" and use the session-bound runtime call only when a session is passed.
 * CreateInstance and CreateCopy let the base produce further instances.
 */
namespace Reports.Xml
{
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    public class XmlReportUnload : ReportUnloads.ReportUnload
    {
        /// <summary>
        /// This key must match the literal that the XmlReport property passes to the field lookup.
        /// </summary>
        public static FieldNames.FieldName XmlReportField = new FieldNames.FieldName("XmlReport"); //$NON-NLS-1$

        #region Constructors
        /// <summary>
        /// This data name is repeated in Create and Wrap and must stay identical there.
        /// </summary>
        public XmlReportUnload() : base("IES.REPORT_UNLOAD_XML")
        {
        }

        protected XmlReportUnload(string DataName) : base(DataName)
        {
        }

        protected XmlReportUnload(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected XmlReportUnload(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            return new XmlReportUnload(definition, session, pkValue);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The copy is built through the single-string data-name constructor, the only
            // one-argument overload.
            return new XmlReportUnload(Runtime2.EntityHelper.osj(this));
        }
        #endregion

        public f0f472620d97438a9f5b5c633ed9957b.XmlReportLink XmlReport
        {
            // A value that is not an XmlReportLink makes the cast throw InvalidCastException.
            get { return (f0f472620d97438a9f5b5c633ed9957b.XmlReportLink)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "XmlReport"))); }
            set { Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "XmlReport"), value); }
        }

        public static XmlReportUnload Create(bool initialize = true, Domain.Session session = null)
        {
            // Casting session to object gives a plain reference test that ignores any == overload.
            if ((object)session == null)
                return (XmlReportUnload)(object)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.REPORT_UNLOAD_XML", initialize); //$NON-NLS-1$
            return (XmlReportUnload)(object)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.REPORT_UNLOAD_XML", initialize); //$NON-NLS-1$
        }

        public static XmlReportUnload Wrap(object key, Domain.Session session = null)
        {
            if ((object)session == null)
                return (XmlReportUnload)(object)Runtime2.EntityCreator.osz("IES.REPORT_UNLOAD_XML", key); //$NON-NLS-1$
            return (XmlReportUnload)(object)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.REPORT_UNLOAD_XML", key); //$NON-NLS-1$
        }
    }
}
