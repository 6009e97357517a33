/*
 * Maps a persisted export definition, registered under IXRARIX.EXPORT_XML_DATA, to a typed object
 * with name, procedure, filter and archive settings, plus collections of entities, roles and
 * parameters. Properties read their values by field-name string from the base class's field set,
 * and only Entities has a setter. Accept builds a validation result for this object and, for one
 * context type, attaches a child result that lists its scalar fields and the Entities column set.
 * It then links the parameters field to the EXPORT_XML_DATA_PARAMS definition.
 */
namespace XmlExport
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class ExportXmlData.<br />
    /// <br />
    /// </summary>
    [Serializable]
    public class ExportXmlData : Common.Data.PersistentObjectBase
    {
        #region Instance Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExportXmlData()
            : base("IXRARIX.EXPORT_XML_DATA")
        {

        }


        /// <summary>
        /// Reached from Clone, so a copy carries the source instance's data name rather than the
        /// fixed default.
        /// </summary>
        protected ExportXmlData(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Read constructor. <br />
        /// </summary>
        protected ExportXmlData(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
          : base(od, apartment, pkValue)
        {
        }

        protected ExportXmlData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion


        /// <summary>
        /// Base-class hook that returns this concrete type, so objects built through the base can
        /// be cast to ExportXmlData.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new ExportXmlData(f, s, ap);
        }

        /// <summary>
        /// The new instance receives only the data name; nothing else from this object is passed.
        /// </summary>
        protected override EntityModels.EntityInstance Clone()
        {
            return new ExportXmlData(Runtime2.EntityHelper.GetDataName(this));
        }



        public static readonly FieldNames.FieldName JEXPORTXMLDATAID = new FieldNames.FieldName("ExportXmlDataID");
        public Types.IdValue DataId { get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExportXmlDataID"); } }

        public static readonly FieldNames.FieldName JFILTERLEXEM = new FieldNames.FieldName("FilterLexem");
        public TextTypes.TextValue FilterLexem { get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FilterLexem"); } }

        public static readonly FieldNames.FieldName JPROCEDURENAME = new FieldNames.FieldName("ProcedureName");
        public TextTypes.TextValue ProcedureName { get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ProcedureName"); } }

        public static readonly FieldNames.FieldName JISARCHIVE = new FieldNames.FieldName("IsArchive");
        public FlagTypes.FlagValue IsArchive { get { return (FlagTypes.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsArchive"); } }

        public static readonly FieldNames.FieldName JNAME = new FieldNames.FieldName("Name");
        public TextTypes.TextValue Name { get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name"); } }

        public static readonly FieldNames.FieldName JARCHIVEEXTENSION = new FieldNames.FieldName("ArchiveExtension");
        public TextTypes.TextValue ArchiveExtension { get { return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ArchiveExtension"); } }

        public static readonly FieldNames.FieldName JENTITIES = new FieldNames.FieldName("Entities");
        /// <summary>
        /// Entities passes through ToEntity before its cast, while Roles and Parameters below are
        /// cast straight from the raw field value.
        /// </summary>
        public Collections2.EntityCollection Entities { get { return (Collections2.EntityCollection)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Entities")); } set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Entities"), value); } }

        public static readonly FieldNames.FieldName JEXPORTXMLDATAROLESS = new FieldNames.FieldName("ExportXmlDataRoless");
        /// <summary>
        /// The lookup uses the literal rather than the constant, so this string must match
        /// JEXPORTXMLDATAROLESS exactly as spelled.
        /// </summary>
        public Collections3.EntityCollection Roles { get { return (Collections3.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExportXmlDataRoless"); } }

        public static readonly FieldNames.FieldName JEXPORTXMLDATAPARAMSS = new FieldNames.FieldName("ExportXmlDataParamss");
        public Collections3.EntityCollection Parameters { get { return (Collections3.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExportXmlDataParamss"); } }

        #region Static Method


        /// <summary>
        /// f defaults to true and goes to EntityFactory.Create when s is null; otherwise it goes to
        /// EntityLoader.Load with the session.
        /// </summary>
        public static ExportXmlData Get(bool f = true, Domain.Session s = null)
        {
            if (s == null)
            {
                return (ExportXmlData)Runtime2.EntityFactory.Create("IXRARIX.EXPORT_XML_DATA", f);
            }
            return (ExportXmlData)Runtime2.EntityLoader.Load(s, "IXRARIX.EXPORT_XML_DATA", f);
        }

        public static ExportXmlData Fetch(object f, Domain.Session s = null)
        {
            if (s == null)
            {
                return (ExportXmlData)Runtime2.EntityCreator.Create("IXRARIX.EXPORT_XML_DATA", f);
            }
            return (ExportXmlData)Runtime2.EntityFinder.Find(s, "IXRARIX.EXPORT_XML_DATA", f);
        }


        #endregion


        public override Validation.ValidationResult Accept(Validation2.ValidationContext f)
        {
            // The base result is built for every context; the steps below run only for a
            // Validation3.ValidationContext, and any other context gets s exactly as built here.
            Validation.ValidationResult s = Runtime2.QueryBuilder.Build(this, f);

            if (f is Validation3.ValidationContext)
            {
                Validation.ValidationResult ap = s;

                // The child result lists the five scalar fields in this order; Roles is not added
                // anywhere in Accept, and Parameters is handled separately below.
                var s1 = new Validation.ValidationResult();
                Runtime2.MemberAppender.Append(s1, JNAME);
                Runtime2.MemberAppender.Append(s1, JPROCEDURENAME);
                Runtime2.MemberAppender.Append(s1, JFILTERLEXEM);
                Runtime2.MemberAppender.Append(s1, JISARCHIVE);
                Runtime2.MemberAppender.Append(s1, JARCHIVEEXTENSION);
                // Entities is described as a column set that pairs its field name with the
                // EntityCollection type name, rather than being appended as a plain member.
                Runtime2.PropertyAdder.Add(s1, new Columns.ColumnSet(new Parameters2.ParameterValue[] { JENTITIES, Collections2.EntityCollection.TypeName }));
                // The child result is linked under ap, which is assigned from s just above.
                Runtime2.ChildLinker.Link(ap, s1);
                // The parameters field is resolved out of s and linked to whatever DataResolver
                // returns for the EXPORT_XML_DATA_PARAMS name in the same context.
                Runtime2.ChildLinker.Link(Runtime2.FieldResolver.Resolve(s, JEXPORTXMLDATAPARAMSS), Runtime2.DataResolver.Resolve("IXRARIX.EXPORT_XML_DATA_PARAMS", f));
            }

            return s;
        }
    }
}
