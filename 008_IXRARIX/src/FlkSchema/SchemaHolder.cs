/*
 * Builds schema records from XSD files and XML mapping documents and keeps a cache of settings
 * records keyed by Guid, inherited from RecordCacheBase. LoadVerificationSettings reads a
 * verification XML file, skips pattern/version pairs already stored, and for each file entry
 * creates settings, file-settings and schema records, then starts an XSD walk and, for bulk
 * schemas, a mapping load into a dictionary of type names shared across the whole run. ReadXsdFile
 * follows each include once, then hands every top-level schema object to AppServices.bxf.nvw in a
 * SchemaWalkState whose item and type dictionaries are shared. ProcessSchemaObject turns groups,
 * simple types, elements and sequences into item and type records and reuses earlier records by
 * name. SaveSettings refills the cache from a settings query, and GetSchemas returns the cached
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using ActEntry = __n0f100f724403e865a114f462.ActEntry;
using ActionDescriptor = __naa539dbe0fa7b0275771f9a9.ActionDescriptor;
using BillingPeriod = __nd39fa7197d9568f2d0634ba7.BillingPeriod;
using CompareOperator = __n7c9ba0e871db8260ce2b9758.CompareOperator;
using Condition = f7862eadbcc14a7e8b132812492a1e92.Condition;
using ConditionGroup = d6d118a0234a4d72ba085a2eb52bc70c.ConditionGroup;
using EntityQuery = __n84dfeb618fcefccef34a5611.EntityQuery;
using ExecutionPlan = __n44c7af0f80cb9769738a4ac0.ExecutionPlan;
using FilterableQuery = __n868cf0965dbd158710e8fc04.FilterableQuery;
using FilterClause = f6a2fba7917c427ebe00adcd6cdc52af.FilterClause;
using MessageList = f66a78535f394dee8f973086ff9aeca8.MessageList;
using ParameterCollection = __ne0e512a515d10703370c2883.ParameterCollection;
using SchemaItem = ccf2904b698b46ebb3bd62c883455489.__n0c2db7790ff4915933c401af;
using SchemaType = cc4b63a86cb646e8b12230b298995a6c.__nfad5f308b1abb4ed68b0740d;
using SchemaEntity = __na4eba05026ea568665c22651.__n3c65c00f8e017643184e55ab;
using SettingsEntity = __n46b2f3b73ff3592546d66e42.__n138487c7d8d163ce55a915a0;
using FileSettingsEntity = bd9d6b758f0f44be9ae04b9702a534ab.__nf1198dba03a5a7c665a9af0a;
using FlkException = __n403a9e3aa247457090aa21a9.__nee98653bf086f9b43bb37a34;
using BoolField = __n3bc8671d28339bdca1440b46.b6f74082f4d546bf821d7e312b385d57;
using StringField = __ne48c0643124cfecc19c98cff.b800eea804244d1d8cea307316e045cf;

namespace FlkSchema
{
    public partial class SchemaHolder : __n91e83dbee1b6d7f93ea1371d.RecordCacheBase<Guid, bp.ig>
    {
        /// <summary>
        /// Passes this holder and a display name to an AppServices call, then publishes it through
        /// the static Instance. Building a second holder overwrites Instance, so the refresh branch
        /// of OnProcessCompleted then acts on the newest holder rather than on the one that got the
        /// callback.
        /// </summary>
        public SchemaHolder()
        {
            AppServices.bfb275d967ce4898b4e90fdf6e10332f.fdbef76bf88448ba83d0ac48c1257ca4(this, "Холдер ФЛК схем");
            Instance = this;
        }

        /// <summary>
        /// Starts from the command list the AppServices call returns for this holder and appends
        /// one REFRESH_FLK_HOLDER action with a null second argument. OnProcessCompleted matches
        /// that same name to run the refresh, so the two strings must stay identical.
        /// </summary>
        public override List<ActionDescriptor> GetCommands()
        {
            List<ActionDescriptor> commands = AppServices.bwi.nst(this);
            commands.Add(new ActionDescriptor("REFRESH_FLK_HOLDER", (string)null));
            return commands;
        }

        /// <summary>
        /// Dispatches on the name of the finished process. REFRESH_FLK_HOLDER passes Instance to an
        /// AppServices call. LOAD_FLK_SCHEMA builds a new schema record from one file, choosing the
        /// XSD walk or the mapping load by extension. Every other name skips both branches. The
        /// trailing call runs in all cases, after whichever branch was taken.
        /// </summary>
        public override void OnProcessCompleted(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.ProcessNames.itw(process), "REFRESH_FLK_HOLDER"))
            {
                // Uses the static Instance, not this. The two differ once another holder has been
                // constructed.
                AppServices.b3dd3f8656c146f1b83ec53d3cd6f2a3.fa31fc60b4fe4fa485799c69014cab69(Instance);
            }
            else if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.ProcessNames.itw(process), "LOAD_FLK_SCHEMA"))
            {
                // The process payload is cast straight to string, so a non-string payload throws
                // InvalidCastException before any record is created.
                string xsdPath = (string)AppServices.f27c9d57a6fc41a28442ad5cf63e03e8.ith(process);
                // The extension comes from the path and is compared with ".xsd" below. Whether
                // ".XSD" also matches depends on how TextMatcher compares strings.
                string ext = AppServices.qw.cda32067433b4fdd9c2cc325d7038210(AppServices.qv.exp(xsdPath));
                // Obtains an IES.FLK_SCHEMA record through the same factory call this file uses
                // for every new settings, schema type and schema item record.
                var schema = (SchemaEntity)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA", true);
                // Writes a value derived from the path into the schema field that
                // LoadVerificationSettings fills from a file element's pattern attribute. The
                // record therefore carries its source name before its contents are built.
                AppServices.wy.fzb(AppServices.bwp.e818ba504d474aa1a3e1de835a916397(schema), AppServices.qv.ad4b85ffc429495cb31f640bf43fb69d(xsdPath));
                // Every path in this file goes through this call before it is parsed: the uploaded
                // file here, each schema and loadschema path in LoadVerificationSettings.
                AppServices.si.b37b00d8144f4d37b712a1211f588dde(xsdPath);
                // Picks the loader and sets the schema's flag to match. For example, "a.xsd" sets
                // the flag false and walks the file as XSD. "a.xml" sets it true and loads it as a
                // mapping document.
                if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(ext, ".xsd"))
                {
                    // This is the same flag LoadVerificationSettings sets from the bulk attribute
                    // and reads back to decide whether a mapping file also has to be loaded.
                    AppServices.agd.hze(AppServices.cfd5b9296130410babc7805dc5591af3.ntr(schema), false);
                    // The walk state starts with no root schema and fresh dictionaries. Only
                    // schemaFile is set, so top-level elements found during the walk are attached
                    // to this schema record.
                    AppServices.bwq.ntt(new SchemaWalkState((XmlSchema)null) { schemaFile = schema }, xsdPath);
                }
                else
                {
                    AppServices.agd.hze(AppServices.cfd5b9296130410babc7805dc5591af3.ntr(schema), true);
                    // A new empty dictionary means no type names carry over from other loads.
                    // Every AttributeType in this file creates a fresh type record.
                    AppServices.bwr.ntw(new Dictionary<string, SchemaType>(), schema, xsdPath);
                }
                // The same call is made on every record this file builds, each time after its
                // fields and children have been set.
                AppServices.ww.b0f336f06ed0462e8a5ef6aac9c35923(schema);
            }
            // Runs for every process, including names neither branch recognises, and after the
            // branch's own work has finished.
            AppServices.d8678460abf34f479fd86854df914842.f882452f8fbb45e08013142a7cb6274c(this, process, output);
        }

        /// <summary>
        /// First hands parameters to two AppServices calls, one of them with the fixed name
        /// fileNameSettings.xml. It then queries IES.FLK_SETTINGS rows with SettingsType 836
        /// together with four nested levels of related records. Each row is stored in the
        /// dictionary returned by the base call, keyed by the row's Guid.
        /// </summary>
        protected override void SaveSettings(Dictionary<string, object> parameters)
        {
            AppServices.bwl.d987eb53df874a44a698f54787070f4c(this, parameters);
            AppServices.bdb0a543247a4f659ba215f4dfb5df6d.nue("fileNameSettings.xml", parameters);
            var inputParameters = new EntityQuery("IES.FLK_SETTINGS");
            // Attaches a MessageList built from the same operator member that ends each condition
            // array below.
            AppServices.bb49935e02d24075867b5223ae0f63aa.dd5f91d2afa44649986861e2dd16f2aa(inputParameters, new MessageList((CompareOperator)CompareOperator.__ne5a5c1797a2e17b8c62a07d7));
            // Each of these four condition groups extends the previous path by one link: settings,
            // then their file settings, then those files' schemas, then the schemas' items. The
            // query result therefore arrives with the whole tree loaded.
            AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(AppServices.xb.af0df52de34f417fa4674a89b1cf7053(inputParameters), new ConditionGroup(new Condition[] { SettingsEntity.__nb9f12a4f99500ff176198d34, CompareOperator.__ne5a5c1797a2e17b8c62a07d7 }));
            AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(AppServices.xb.af0df52de34f417fa4674a89b1cf7053(inputParameters), new ConditionGroup(new Condition[] { SettingsEntity.__nb9f12a4f99500ff176198d34, FileSettingsEntity.__n44cd27878eb8d06dec75c84e, CompareOperator.__ne5a5c1797a2e17b8c62a07d7 }));
            AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(AppServices.xb.af0df52de34f417fa4674a89b1cf7053(inputParameters), new ConditionGroup(new Condition[] { SettingsEntity.__nb9f12a4f99500ff176198d34, FileSettingsEntity.__n44cd27878eb8d06dec75c84e, SchemaEntity.__n39e362f5cf6ffd6e8ca792f8, CompareOperator.__ne5a5c1797a2e17b8c62a07d7 }));
            AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b(AppServices.xb.af0df52de34f417fa4674a89b1cf7053(inputParameters), new ConditionGroup(new Condition[] { SettingsEntity.__nb9f12a4f99500ff176198d34, FileSettingsEntity.__n44cd27878eb8d06dec75c84e, SchemaEntity.__n39e362f5cf6ffd6e8ca792f8, SchemaItem.a51744fc8647447497ef6d50b4ac94ea, CompareOperator.__ne5a5c1797a2e17b8c62a07d7 }));
            var relation = new ParameterCollection();
            // Filters on SettingsType equal to 836. LoadVerificationSettings builds the identical
            // filter, so both methods work on the same set of settings rows.
            AppServices.f9cedb50089a4a809039f887669accb1.fzk(relation, new FilterClause((Condition)new ConditionGroup((CompareOperator)SettingsEntity.__n01edb8d0c481826219b19b44), (Condition)new eac679d743e54c31a768069d77b2e20b.d063ec899c054cbb8c3c420e184bd614((object)836, "IES.FLK_SETTINGS", "SettingsType")));
            ((FilterableQuery)inputParameters).__n4ca119b67e91912373f9358f = relation;
            // Sets a query flag before execution. The property is used only here, not in
            // LoadVerificationSettings' own query.
            inputParameters.e175b5af764c45259d873157d8e4aad3 = true;
            ExecutionPlan resultSet = AppServices.xc.fzr(inputParameters);
            // The base call with parameters and true supplies the dictionary the rows are written
            // into. Assigning through the indexer replaces an entry with an existing Guid instead
            // of throwing, so if two rows share a Guid the later one wins.
            IDictionary<Guid, bp.ig> settingsSet = base.f5e6d9c21b1c44728b4f932e3a83b8b6(parameters, true);
            IEnumerator<ActEntry> entries = AppServices.xi.db946380298440af9b4a9670db3e6dd6(resultSet);
            // The finally block releases the enumerator even if a cast or a bp.ig constructor
            // throws partway through the rows.
            try
            {
                while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(entries))
                {
                    // A direct cast, so a row that is not a SettingsEntity throws
                    // InvalidCastException and ends the save at that row.
                    var current = (SettingsEntity)entries.Current;
                    settingsSet[(Guid)AppServices.yx.gmz(current)] = new bp.ig(current);
                }
            }
            finally
            {
                if (entries != null)
                {
                    AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(entries);
                }
            }
        }

        /// <summary>
        /// Imports verification settings from an XML file under schemasPath. Stored settings are
        /// first turned into "name; ver:version" keys so that already imported patterns are
        /// skipped. Each new pattern element then yields one settings record with one file-settings
        /// record and one schema per child element. A FlkException for one pattern is logged as a
        /// warning and the next pattern is tried. Any other exception ends the whole import in the
        /// outer catch, which logs it; the method never throws.
        /// </summary>
        private static void LoadVerificationSettings(string schemasPath, Dictionary<string, object> parameters)
        {
            try
            {
                // Collects the schema and loadschema paths for one file entry. It is replaced with
                // a new list for each file entry.
                var paths = new List<string>();
                // Holds a key for every pattern/version pair already stored or already handled in
                // this run. A pair that repeats later in the XML is skipped.
                var ignoreValidationFile = new List<string>();
                // Maps each stored schema type name to its record. ContainsKey before Add keeps
                // the first record for a name instead of throwing on duplicates.
                var allRef = new Dictionary<string, SchemaType>();
                // Shared by every mapping load in this run, so a type name declared in one mapping
                // file is reused by later mapping files rather than created again.
                var allRefDate = new Dictionary<string, SchemaType>();
                var inputParameters = new EntityQuery("IES.FLK_SETTINGS");
                // Registers two SettingsEntity members with the query before it runs. The loop
                // below reads a name and a version from each returned row.
                AppServices.aaf.gsl(AppServices.xb.af0df52de34f417fa4674a89b1cf7053(inputParameters), SettingsEntity.cce829f88ec246a38ff107e984445481);
                AppServices.aaf.gsl(AppServices.xb.af0df52de34f417fa4674a89b1cf7053(inputParameters), SettingsEntity.__n74c32615927f5a59a9f964a0);
                var relation = new ParameterCollection();
                // Same SettingsType 836 filter as in SaveSettings, so only those rows can block
                // re-import.
                AppServices.f9cedb50089a4a809039f887669accb1.fzk(relation, new FilterClause((Condition)new ConditionGroup((CompareOperator)SettingsEntity.__n01edb8d0c481826219b19b44), (Condition)new eac679d743e54c31a768069d77b2e20b.d063ec899c054cbb8c3c420e184bd614((object)836, "IES.FLK_SETTINGS", "SettingsType")));
                ((FilterableQuery)inputParameters).__n4ca119b67e91912373f9358f = relation;
                IEnumerator<ActEntry> entries = AppServices.xi.db946380298440af9b4a9670db3e6dd6(AppServices.xc.fzr(inputParameters));
                try
                {
                    while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(entries))
                    {
                        var s = (SettingsEntity)entries.Current;
                        // Builds the key from the stored name, the text "; ver:" and the stored
                        // version. For example, name "A*" and version "2.0" give "A*; ver:2.0",
                        // the same form built from each XML pattern element below, which lets
                        // stored settings suppress their XML twins.
                        ignoreValidationFile.Add(AppServices.ec363e81e9214e0ba730d3d329dac357.b977f9636cf34a60b0e76986dd59faeb(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.bws.nuk(s)), "; ver:", AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.bws.c98e438aa5474a7ca47d15cca8920450(s))));
                    }
                }
                finally
                {
                    if (entries != null)
                    {
                        AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(entries);
                    }
                }

                // A second query over IES.FLK_SCHEMA_TYPE that reads one SchemaType member per row
                // into allRef.
                var inputParameters2 = new EntityQuery("IES.FLK_SCHEMA_TYPE");
                AppServices.aaf.gsl(AppServices.xb.af0df52de34f417fa4674a89b1cf7053(inputParameters2), SchemaType.__n6be56b7dfc2087b2e831a49f);
                entries = AppServices.xi.db946380298440af9b4a9670db3e6dd6(AppServices.xc.fzr(inputParameters2));
                try
                {
                    while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(entries))
                    {
                        var t = (SchemaType)entries.Current;
                        if (!allRef.ContainsKey(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(t))))
                        {
                            allRef.Add(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(t)), t);
                        }
                    }
                }
                finally
                {
                    if (entries != null)
                    {
                        AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(entries);
                    }
                }

                // Loads the file found from schemasPath, descends through the
                // fileNameVerificationSettings and schetVerificationPatterns elements, and visits
                // each child element as one pattern.
                foreach (XElement r in AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(AppServices.bsl.nfr(AppServices.bsl.nfr(AppServices.bsj.cce21b87efe74b55af9e144cf116edf4(AppServices.qv.e01bcbc3807f4e31929429c6366e9505(schemasPath)), AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("fileNameVerificationSettings")), AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("schetVerificationPatterns"))))
                {
                    // A missing pattern attribute becomes the literal "patternIsNull", so a key
                    // can still be formed. Two patternless entries with the same version therefore
                    // count as duplicates.
                    string pattern = AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("pattern")) != null
                        ? AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("pattern")))
                        : "patternIsNull";
                    // A missing version attribute defaults to "1.0". An entry without a version
                    // and one with version="1.0" produce the same key.
                    string version = AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("version")) != null
                        ? AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("version")))
                        : "1.0";
                    // Scopes error handling to one pattern element, so a FlkException here does
                    // not stop the remaining patterns.
                    try
                    {
                        // Skips a pair seen before. For example, two elements with pattern "R*"
                        // and no version both give "R*; ver:1.0", and only the first is imported.
                        if (ignoreValidationFile.Contains(AppServices.ec363e81e9214e0ba730d3d329dac357.b977f9636cf34a60b0e76986dd59faeb(pattern, "; ver:", version)))
                        {
                            continue;
                        }
                        // The key is recorded before the records are built. If this pattern later
                        // fails with a FlkException, a repeat further down the file is still
                        // skipped.
                        ignoreValidationFile.Add(AppServices.ec363e81e9214e0ba730d3d329dac357.b977f9636cf34a60b0e76986dd59faeb(pattern, "; ver:", version));

                        var par = (SettingsEntity)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SETTINGS", true);
                        // Stores the pattern in the same name member that the stored-settings loop
                        // reads back when building keys. A missing procedure attribute stores
                        // null.
                        AppServices.wy.fzb(AppServices.bws.nuk(par), pattern);
                        AppServices.wy.fzb(AppServices.bws.f52ac812a48e4db9a77b517928018f97(par), AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("procedure")) != null ? AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("procedure"))) : null);

                        BoolField additionalField = AppServices.bwu.f438f065a4f041889af23362bd21ef79(par);
                        // True only when the attribute exists and reads "true" or "1". A value
                        // such as "yes" gives false, as does a missing attribute.
                        bool isAdditional = AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("IsAdditional")) != null
                            && (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("IsAdditional"))), "true")
                                || AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("IsAdditional"))), "1"));
                        AppServices.agd.hze(additionalField, isAdditional);

                        BoolField ignoreCountField = AppServices.bwu.b020bee7bf694991a7ab6b8fb17b8f9b(par);
                        // Uses the same rule as IsAdditional: present and "true" or "1", otherwise
                        // false.
                        bool ignoreFileCount = AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("IgnoreFileCount")) != null
                            && (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("IgnoreFileCount"))), "true")
                                || AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("IgnoreFileCount"))), "1"));
                        AppServices.agd.hze(ignoreCountField, ignoreFileCount);
                        // Writes the version used in the key, including the "1.0" default, so a
                        // later run reads this pair back as already imported.
                        AppServices.wy.fzb(AppServices.bws.c98e438aa5474a7ca47d15cca8920450(par), version);

                        // Counts the file elements under this pattern from 0. Each file-settings
                        // record stores its position in that order.
                        int fileIndex = 0;
                        // Each child element of the pattern element describes one file: its
                        // pattern, procedure, schema path and, for bulk patterns, a loadschema
                        // path.
                        foreach (XElement patten in AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(r))
                        {
                            paths = new List<string>();
                            // Gets the file-settings record through a call on a member of par. The
                            // record is filled below and then linked back to par.
                            var fileSettings = (FileSettingsEntity)AppServices.abd.gwt(AppServices.bwv.ae963456b021424cb2761033d0496db2(par));
                            StringField fileNameField = AppServices.bws.nuk(fileSettings);
                            string filePattern;
                            // Writes the file pattern to two members of the file-settings record:
                            // the one assigned in the call here and the name member assigned next.
                            AppServices.wy.fzb(AppServices.bws.c4a68cc8bdf5454a93d4e005dcabe706(fileSettings), filePattern = AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(patten, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("pattern"))));
                            AppServices.wy.fzb(fileNameField, filePattern);
                            AppServices.wy.fzb(AppServices.bws.f52ac812a48e4db9a77b517928018f97(fileSettings), AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(patten, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("procedure")) != null ? AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(patten, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("procedure"))) : null);
                            AppServices.bww.nvb(fileSettings, par);
                            // Stores the 0-based position of this file within its pattern, so
                            // three file elements get 0, 1 and 2.
                            AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.c509530c330a4a5d940384645f06697a.a80be81eedac4b2e8f45f8416c5600c0(fileSettings), fileIndex);

                            // Obtains the schema record through par's member, the same call shape
                            // LoadConstantMappingSchema uses to create its root item.
                            var ema = (SchemaEntity)AppServices.akg.f623d0d100ee496ba5c04f5044c1d3cd(((ActEntry)par).__n7881579d8e8e3f0e925b9ac2, "IES.FLK_SCHEMA", true);
                            BoolField bulkField = AppServices.cfd5b9296130410babc7805dc5591af3.ntr(ema);
                            // Read from the pattern element r, not from the file element, so every
                            // file of a pattern gets the same value. Unlike IsAdditional, only the
                            // exact text "true" counts; "1" gives false.
                            bool isBulk = AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("bulk")) != null
                                && AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(r, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("bulk"))), "true");
                            AppServices.agd.hze(bulkField, isBulk);
                            // The file's pattern goes into the same schema field that
                            // OnProcessCompleted fills from the uploaded path.
                            AppServices.wy.fzb(AppServices.bwp.e818ba504d474aa1a3e1de835a916397(ema), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(patten, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("pattern"))));

                            // The schema attribute is added to paths unformatted, while the
                            // formatted copy below is what gets checked and walked.
                            paths.Add(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(patten, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("schema"))));
                            string pathFormattedForScheme = AppServices.qv.e01bcbc3807f4e31929429c6366e9505(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(patten, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("schema"))));
                            AppServices.si.b37b00d8144f4d37b712a1211f588dde(pathFormattedForScheme);
                            // Each file gets a fresh walk state, so element and type names from
                            // one file's XSD are not shared with another file's walk.
                            AppServices.bwq.ntt(new SchemaWalkState((XmlSchema)null) { schemaFile = ema }, pathFormattedForScheme);

                            // Reads back the bulk flag set just above. The loadschema attribute is
                            // read and its mapping file loaded only when that flag is set.
                            if (AppServices.afe.huf(AppServices.cfd5b9296130410babc7805dc5591af3.ntr(ema)))
                            {
                                paths.Add(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(patten, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("loadschema"))));
                                string pathForSchemeValidator = AppServices.qv.e01bcbc3807f4e31929429c6366e9505(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(patten, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("loadschema"))));
                                AppServices.si.b37b00d8144f4d37b712a1211f588dde(pathForSchemeValidator);
                                // Loads the mapping with allRefDate, which is shared across
                                // patterns. A type declared by an earlier file is reused here, and
                                // a name declared twice in one file would collide on Add inside
                                // the loader.
                                AppServices.bwr.ntx(allRefDate, ema, pathForSchemeValidator);
                            }

                            // Takes the schema's item through the same call LoadMappingSchema uses
                            // on its schema argument, then gives it order 0.
                            SchemaItem na = AppServices.bwx.nve(ema);
                            AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.bwy.nvg(na), 0);
                            AppServices.bwz.nvi(fileSettings, ema);
                            // The same call RenumberChildren makes on each child after numbering
                            // it; here it is made on the schema's item after the file's walk and
                            // links are done.
                            AppServices.bxa.nvk(na);
                            fileIndex++;
                        }
                        // Runs only after every file entry of the pattern succeeded. If a file
                        // throws, par is not finished, but its key stays in ignoreValidationFile.
                        AppServices.ww.b0f336f06ed0462e8a5ef6aac9c35923(par);
                    }
                    catch (Exception e)
                    {
                        // Accepts a FlkException thrown directly or the one AppServices.bib.mcb
                        // returns for the caught exception. Anything else is rethrown to the outer
                        // catch, which ends the whole import.
                        if (e is FlkException || AppServices.bib.mcb(e) != null && AppServices.bib.mcb(e) is FlkException)
                        {
                            // Logs the message at warning level against the pattern, then
                            // continues with the next pattern element.
                            AppServices.be2c5c75ad784dbeac7b565fd0fa6d08.fgi(AppServices.VersionFormatter.cae4ae27058349048028a1324c40bae0(e), pattern, RaldaVia.Common.Logging.LogLevel.Warning);
                        }
                        else
                        {
                            throw e;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception that reaches here, including file or query errors and rethrown
                // non-FlkExceptions, is passed to the AppServices call as text. Remaining patterns
                // are not processed and the method returns normally.
                AppServices.si.ecb68688615145c993e73b181af686f2(AppServices.VersionFormatter.cae4ae27058349048028a1324c40bae0(e));
            }
        }

        /// <summary>
        /// Reads one XSD file into an XmlSchema using OnSchemaValidation. It first walks the
        /// schema's includes, sending each new location once through the same AppServices.bwq.ntt
        /// call that starts a walk. It then sends every top-level object to AppServices.bxf.nvw
        /// with a new state that has this schema as root but shares inf's item and type
        /// dictionaries.
        /// </summary>
        private static void ReadXsdFile(SchemaWalkState inf, string path)
        {
            var xmlKsdReader = new XmlTextReader(path);
            // A null XmlResolver stops the reader from fetching external resources such as DTDs
            // while parsing. Includes are followed by the loop below instead.
            xmlKsdReader.XmlResolver = null;
            // Schema errors reach OnSchemaValidation, which ignores warnings and throws
            // FlkException for everything else, so a malformed XSD aborts the walk here.
            XmlSchema sc = AppServices.bnk.ffcf1febd0d34910849faa8a16067451(xmlKsdReader, new ValidationEventHandler(OnSchemaValidation));
            AppServices.f4d6ce31319d4f6f85da2d7ca37bb3d9.f7d144abffcd411aaf94e383ccf2448e(xmlKsdReader);
            // The first loop walks the schema's include list. The second loop below walks the
            // top-level items.
            XmlSchemaObjectEnumerator incStack = AppServices.bxc.nvp(AppServices.bxb.nvn(sc));
            try
            {
                while (AppServices.bxe.nvu(incStack))
                {
                    var item = (XmlSchemaInclude)AppServices.dfffff0854c7479b80e07806edf3fe22.nvr(incStack);
                    // The check and the add use the string from the include itself, before
                    // formatting. Two includes naming one file in different spellings are
                    // therefore each read once.
                    if (!inf.visitedIncludes.Contains(AppServices.bxd.c76a2b1449124ed9b604735ebea41ebd(item)))
                    {
                        // Recording the location before the nested read stops files that include
                        // each other from being read again and again.
                        inf.visitedIncludes.Add(AppServices.bxd.c76a2b1449124ed9b604735ebea41ebd(item));
                        AppServices.bwq.ntt(inf, AppServices.qv.e01bcbc3807f4e31929429c6366e9505(AppServices.bxd.c76a2b1449124ed9b604735ebea41ebd(item)));
                    }
                }
            }
            finally
            {
                // The finally block disposes the enumerator only when it implements IDisposable.
                // Otherwise nothing is released.
                var disposable = (object)incStack as IDisposable;
                if (disposable != null)
                {
                    AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(disposable);
                }
            }

            XmlSchemaObjectEnumerator ienm = AppServices.bxc.nvp(AppServices.bxb.a89d54c6ab3446e0a13da51178769041(sc));
            try
            {
                while (AppServices.bxe.nvu(ienm))
                {
                    XmlSchemaObject current = AppServices.dfffff0854c7479b80e07806edf3fe22.nvr(ienm);
                    // The constructor creates fresh collections, but the initializer replaces the
                    // item and type dictionaries with inf's, so every top-level object adds to the
                    // same maps. visitedIncludes stays fresh and parentItem stays null, which
                    // marks these as top-level objects.
                    AppServices.bxf.nvw(new SchemaWalkState(sc)
                    {
                        schemaFile = inf.schemaFile,
                        xmlObject = current,
                        typesByKey = inf.typesByKey,
                        itemsByKey = inf.itemsByKey
                    });
                }
            }
            finally
            {
                var disposable = (object)ienm as IDisposable;
                if (disposable != null)
                {
                    AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(disposable);
                }
            }
        }

        /// <summary>
        /// Turns one schema object into records. It branches on the object's runtime type, and
        /// checks each kind only in the order written, so each object takes the first branch it
        /// matches. Named groups, complex elements and simple types are registered by name in the
        /// shared dictionaries, and later uses of the same name reuse the registered record. Object
        /// kinds matched by no branch, such as top-level complex types or choices, are ignored; a
        /// whole XmlSchema throws.
        /// </summary>
        private static void ProcessSchemaObject(SchemaWalkState inf)
        {
            if (inf.xmlObject is XmlSchemaGroupRef)
            {
                // The lookup key is the string form of the reference's qualified name, the same
                // kind of key the group branch registers under the group's name.
                var groupRef = (XmlSchemaGroupRef)inf.xmlObject;
                if (!inf.itemsByKey.ContainsKey(AppServices.bxg.nwa(AppServices.a85b99b6b55a49158413230eeb465d94.nvy(groupRef))))
                {
                    // The group is found among the root schema's top-level items by name. First
                    // throws InvalidOperationException when no such group exists.
                    XmlSchemaGroup group = ((System.Collections.IEnumerable)AppServices.bxb.a89d54c6ab3446e0a13da51178769041(inf.rootSchema))
                        .OfType<XmlSchemaGroup>()
                        .First(g => AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bxx.nyb(g), AppServices.bxg.nwa(AppServices.a85b99b6b55a49158413230eeb465d94.nvy(groupRef))));
                    // On the first reference the group is only built and registered, then the
                    // method returns. Copying into a parent happens in the lines below, which run
                    // when the key is already present.
                    AppServices.bxf.nvw(new SchemaWalkState(inf) { xmlObject = group });
                    return;
                }

                // Each registered child is duplicated with the same call CopyItem uses for
                // children, then given the current parent. For example, a group G with items A and
                // B referenced from X and from Y gives X and Y separate copies of A and B.
                IEnumerator<ActEntry> props = AppServices.yr.glq(AppServices.bxh.nwc(inf.itemsByKey[AppServices.bxg.nwa(AppServices.a85b99b6b55a49158413230eeb465d94.nvy(groupRef))]));
                try
                {
                    while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(props))
                    {
                        SchemaItem item = AppServices.bxi.c345315a9c004c73923f8e89545de4eb((SchemaItem)props.Current);
                        AppServices.bxj.e92fdbd086d741828b50ba8a8267ada9(item, inf.parentItem);
                        AppServices.b209858f73eb4eed8f5430a345a5c524.jsd(AppServices.bxh.nwc(inf.parentItem), item);
                    }
                }
                finally
                {
                    if (props != null)
                    {
                        AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(props);
                    }
                }
            }
            else if (inf.xmlObject is XmlSchemaSimpleType)
            {
                // A simple type is built once per name. A name already in typesByKey takes no
                // branch here and the method simply ends.
                var simple = (XmlSchemaSimpleType)inf.xmlObject;
                if (!inf.typesByKey.ContainsKey(AppServices.bxk.nwg(simple)))
                {
                    var fukSchTyp = (SchemaType)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA_TYPE", true);
                    AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(fukSchTyp), AppServices.bxk.nwg(simple));
                    // Only restriction-based simple types get a base type and facets. A list or
                    // union type is registered with just its name.
                    var xsdST = AppServices.bxl.c4e13a59b1d04fe79f1c5037ead5753a(simple) as XmlSchemaSimpleTypeRestriction;
                    if (xsdST != null)
                    {
                        AppServices.a64f3e23611745508362a7783658f457.nwl(fukSchTyp, AppServices.bxg.nwa(AppServices.bxm.nwj(xsdST)));
                        // Walks the facets in declaration order. The position w counts all facets,
                        // not just enumerations, and the enumeration branch uses it.
                        for (int w = 0; w < AppServices.b371ffef24204d9c9568d91707c5730e.krt(AppServices.bxn.nwn(xsdST)); w++)
                        {
                            var f = (XmlSchemaFacet)AppServices.bxo.c154c6700e0d482d9f692fde6930d28b(AppServices.bxn.nwn(xsdST), w);
                            if (f is XmlSchemaMinLengthFacet)
                            {
                                // Length-like facets are parsed to integers by AppServices.zz.gru,
                                // while the inclusive bounds below are stored as text.
                                AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.bxp.nwt(fukSchTyp), AppServices.zz.gru(AppServices.bxq.nwy(f)));
                            }
                            else if (f is XmlSchemaMinInclusiveFacet)
                            {
                                AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.nur(fukSchTyp), AppServices.bxq.nwy(f));
                            }
                            else if (f is XmlSchemaMaxLengthFacet)
                            {
                                AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.bxp.nwu(fukSchTyp), AppServices.zz.gru(AppServices.bxq.nwy(f)));
                            }
                            else if (f is XmlSchemaMaxInclusiveFacet)
                            {
                                AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.b9577eda721f45c7b10d63695fa3b404(fukSchTyp), AppServices.bxq.nwy(f));
                            }
                            else if (f is XmlSchemaEnumerationFacet || f is XmlSchemaPatternFacet)
                            {
                                // Enumeration and pattern values are joined with "|" by position
                                // among all facets. For example, enumerations a, b and c as the
                                // only facets give "a|", then "a|b|", then "a|b|c". A single facet
                                // is stored with no separator.
                                if (w == 0)
                                {
                                    if (AppServices.b371ffef24204d9c9568d91707c5730e.krt(AppServices.bxn.nwn(xsdST)) > 1)
                                    {
                                        AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.a3ed5bc5c8044720b612040c8ac973ee(fukSchTyp), AppServices.ra.eyp(AppServices.bxq.nwy(f), "|"));
                                    }
                                    else
                                    {
                                        AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.a3ed5bc5c8044720b612040c8ac973ee(fukSchTyp), AppServices.bxq.nwy(f));
                                    }
                                }
                                else if (w != AppServices.b371ffef24204d9c9568d91707c5730e.krt(AppServices.bxn.nwn(xsdST)) - 1)
                                {
                                    AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.a3ed5bc5c8044720b612040c8ac973ee(fukSchTyp), AppServices.ec363e81e9214e0ba730d3d329dac357.b977f9636cf34a60b0e76986dd59faeb(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.a3ed5bc5c8044720b612040c8ac973ee(fukSchTyp)), AppServices.bxq.nwy(f), "|"));
                                }
                                else
                                {
                                    AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.a3ed5bc5c8044720b612040c8ac973ee(fukSchTyp), AppServices.ra.eyp(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.a3ed5bc5c8044720b612040c8ac973ee(fukSchTyp)), AppServices.bxq.nwy(f)));
                                }
                            }
                            else if (f is XmlSchemaFractionDigitsFacet)
                            {
                                AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.bxp.nwv(fukSchTyp), AppServices.zz.gru(AppServices.bxq.nwy(f)));
                            }
                            else if (f is XmlSchemaLengthFacet || f is XmlSchemaTotalDigitsFacet)
                            {
                                // Length and totalDigits write the same member, so if both are
                                // present the later facet's value wins.
                                AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.bxp.nww(fukSchTyp), AppServices.zz.gru(AppServices.bxq.nwy(f)));
                            }
                            else
                            {
                                // Any facet kind not listed above, for example whiteSpace or an
                                // exclusive bound, stops the walk with a FlkException.
                                throw new FlkException((RaldaVia.Common.Process)null, "Invalid type of Facet");
                            }
                        }
                    }
                    AppServices.ww.b0f336f06ed0462e8a5ef6aac9c35923(fukSchTyp);
                    // The type is registered only after it has been finished, so each later
                    // element naming it is linked to this record.
                    inf.typesByKey.Add(AppServices.bxk.nwg(simple), fukSchTyp);
                    return;
                }
            }
            else
            {
                if (inf.xmlObject is XmlSchemaElement)
                {
                    // Every element gets a new item, but a reference element or a repeated complex
                    // name may still not attach this item anywhere.
                    var fukSchItem = (SchemaItem)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA_ITEM", true);
                    var element = (XmlSchemaElement)inf.xmlObject;
                    AppServices.df3357355ee148deb1518c78731cccd3.a16e87704b574c9880af89e5dcb67d9a(fukSchItem, element);

                    // A null name marks a reference element. The item is then built from the
                    // referenced top-level element and a copy is attached to the parent.
                    if (AppServices.bxr.b3fe330f70bd4373893f8a198ced2b70(element) == null)
                    {
                        if (!inf.itemsByKey.ContainsKey(AppServices.bxg.nwa(AppServices.bxs.nxd(element))))
                        {
                            // Finds the top-level element whose name matches the reference's
                            // qualified name. First throws if the root schema has none.
                            XmlSchemaElement ed = ((System.Collections.IEnumerable)AppServices.bxb.a89d54c6ab3446e0a13da51178769041(inf.rootSchema))
                                .OfType<XmlSchemaElement>()
                                .First(candidate => AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bxr.b3fe330f70bd4373893f8a198ced2b70(candidate), AppServices.bxg.nwa(AppServices.bxs.nxd(element))));
                            AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl(fukSchItem), AppServices.bxr.b3fe330f70bd4373893f8a198ced2b70(ed));
                            var eleST = AppServices.b206657fe5c54abe80d135f2fe2fc477.e8eb3e92e60c4fcf9589f2cde897e31b(ed) as XmlSchemaComplexType;
                            if (eleST != null)
                            {
                                // The content particle is cast to XmlSchemaSequence, so a
                                // referenced type using choice or all throws InvalidCastException.
                                XmlSchemaObjectEnumerator nameNode = AppServices.bxc.nvp(AppServices.bxt.nxr((XmlSchemaSequence)AppServices.d22334b51b404795a59b91e7e575e39d.c09b5bd025bf498b80d7997e29714588(eleST)));
                                try
                                {
                                    while (AppServices.bxe.nvu(nameNode))
                                    {
                                        XmlSchemaObject cur = AppServices.dfffff0854c7479b80e07806edf3fe22.nvr(nameNode);
                                        AppServices.bxf.nvw(new SchemaWalkState(inf) { xmlObject = cur, parentItem = fukSchItem });
                                    }
                                }
                                finally
                                {
                                    var disposable = (object)nameNode as IDisposable;
                                    if (disposable != null)
                                    {
                                        AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(disposable);
                                    }
                                }
                                // Registered only when the referenced element has a complex type.
                                // Otherwise the key stays absent and the lookup just below throws
                                // KeyNotFoundException.
                                inf.itemsByKey.Add(AppServices.bxr.b3fe330f70bd4373893f8a198ced2b70(ed), fukSchItem);
                            }
                        }
                        // Attaches a copy, not the registered item, so each reference gets its own
                        // subtree to number and link. The copy uses the registered record, not the
                        // item built from this element.
                        SchemaItem refItem = AppServices.bxi.c345315a9c004c73923f8e89545de4eb(inf.itemsByKey[AppServices.bxg.nwa(AppServices.bxs.nxd(element))]);
                        AppServices.bxj.e92fdbd086d741828b50ba8a8267ada9(refItem, inf.parentItem);
                        AppServices.b209858f73eb4eed8f5430a345a5c524.jsd(AppServices.bxh.nwc(inf.parentItem), refItem);
                        return;
                    }

                    AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl(fukSchItem), AppServices.bxr.b3fe330f70bd4373893f8a198ced2b70(element));
                    var complexType = AppServices.b206657fe5c54abe80d135f2fe2fc477.e8eb3e92e60c4fcf9589f2cde897e31b(element) as XmlSchemaComplexType;
                    if (complexType != null)
                    {
                        // The name is registered before the children are walked. A nested
                        // reference to the same name then finds the key and copies the partial
                        // item instead of descending again.
                        if (!inf.itemsByKey.ContainsKey(AppServices.bxr.b3fe330f70bd4373893f8a198ced2b70(element)))
                        {
                            inf.itemsByKey.Add(AppServices.bxr.b3fe330f70bd4373893f8a198ced2b70(element), fukSchItem);
                            // Elements whose complex type has a content particle walk the
                            // particle's items. Elements without one walk the collection bxu.nxt
                            // returns for the type instead.
                            if (AppServices.d22334b51b404795a59b91e7e575e39d.c09b5bd025bf498b80d7997e29714588(complexType) != null)
                            {
                                XmlSchemaObjectEnumerator children = AppServices.bxc.nvp(AppServices.bxt.nxr((XmlSchemaSequence)AppServices.d22334b51b404795a59b91e7e575e39d.c09b5bd025bf498b80d7997e29714588(complexType)));
                                try
                                {
                                    while (AppServices.bxe.nvu(children))
                                    {
                                        XmlSchemaObject child = AppServices.dfffff0854c7479b80e07806edf3fe22.nvr(children);
                                        AppServices.bxf.nvw(new SchemaWalkState(inf) { xmlObject = child, parentItem = fukSchItem });
                                    }
                                }
                                finally
                                {
                                    var disposable = (object)children as IDisposable;
                                    if (disposable != null)
                                    {
                                        AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(disposable);
                                    }
                                }
                            }
                            else
                            {
                                XmlSchemaObjectEnumerator children = AppServices.bxc.nvp(AppServices.bxu.nxt(complexType));
                                try
                                {
                                    while (AppServices.bxe.nvu(children))
                                    {
                                        XmlSchemaObject child = AppServices.dfffff0854c7479b80e07806edf3fe22.nvr(children);
                                        AppServices.bxf.nvw(new SchemaWalkState(inf) { xmlObject = child, parentItem = fukSchItem });
                                    }
                                }
                                finally
                                {
                                    var disposable = (object)children as IDisposable;
                                    if (disposable != null)
                                    {
                                        AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(disposable);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A complex element whose name is already registered is dropped: the
                            // new item is not attached to the parent or to the schema.
                            return;
                        }
                    }
                    else if (!AppServices.bxv.nxv(AppServices.bxs.nxe(element)))
                    {
                        if (!inf.typesByKey.ContainsKey(AppServices.bxg.nwa(AppServices.bxs.nxe(element))))
                        {
                            var fukSchTyp = (SchemaType)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA_TYPE", true);
                            AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(fukSchTyp), AppServices.bxg.nwa(AppServices.bxs.nxe(element)));
                            // The element's type name is used both as the record's name and as the
                            // value passed on. For example, an element of type "string" yields a
                            // type record named "string".
                            AppServices.a64f3e23611745508362a7783658f457.nwl(fukSchTyp, AppServices.bxg.nwa(AppServices.bxs.nxe(element)));
                            AppServices.ww.b0f336f06ed0462e8a5ef6aac9c35923(fukSchTyp);
                            inf.typesByKey.Add(AppServices.bxg.nwa(AppServices.bxs.nxe(element)), fukSchTyp);
                        }
                        AppServices.b7daaa3961844905bdd136e7de58ff10.nxx(fukSchItem, inf.typesByKey[AppServices.bxg.nwa(AppServices.bxs.nxe(element))]);
                    }

                    // An element inside a parent is linked to it and added to its children. A
                    // top-level element has no parent and is attached to the schema record
                    // instead.
                    if ((object)inf.parentItem != null)
                    {
                        AppServices.bxj.e92fdbd086d741828b50ba8a8267ada9(fukSchItem, inf.parentItem);
                        AppServices.b209858f73eb4eed8f5430a345a5c524.jsd(AppServices.bxh.nwc(inf.parentItem), fukSchItem);
                        return;
                    }
                    AppServices.bxw.nxz(inf.schemaFile, fukSchItem);
                    return;
                }

                if (inf.xmlObject is XmlSchemaGroup)
                {
                    var group = (XmlSchemaGroup)inf.xmlObject;
                    if (!inf.itemsByKey.ContainsKey(AppServices.bxx.nyb(group)))
                    {
                        var groupItem = (SchemaItem)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA_ITEM", true);
                        // The group item gets 0 in the same member SetNullability fills. The item
                        // is registered before its children are walked so nested references to the
                        // group find it.
                        AppServices.abj.gxl(AppServices.cfe915bc9717463cadcab129b01b6f67.nyd(groupItem), 0);
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl(groupItem), AppServices.bxx.nyb(group));
                        inf.itemsByKey.Add(AppServices.bxx.nyb(group), groupItem);
                        // The group's particle is cast to XmlSchemaSequence, so a group built on
                        // choice or all throws InvalidCastException.
                        XmlSchemaObjectEnumerator children = AppServices.bxc.nvp(AppServices.bxt.nxr((XmlSchemaSequence)AppServices.bxy.db7f0acb6a894f2eb2a87aa4b9cce95c(group)));
                        try
                        {
                            while (AppServices.bxe.nvu(children))
                            {
                                XmlSchemaObject child = AppServices.dfffff0854c7479b80e07806edf3fe22.nvr(children);
                                AppServices.bxf.nvw(new SchemaWalkState(inf) { xmlObject = child, parentItem = groupItem });
                            }
                        }
                        finally
                        {
                            var disposable = (object)children as IDisposable;
                            if (disposable != null)
                            {
                                AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(disposable);
                            }
                        }
                    }
                }
                else if (inf.xmlObject is XmlSchemaSequence)
                {
                    // A sequence creates no item of its own. Its children inherit the current
                    // parent, so elements in nested sequences attach directly to the enclosing
                    // element.
                    XmlSchemaObjectEnumerator children = AppServices.bxc.nvp(AppServices.bxt.nxr((XmlSchemaSequence)inf.xmlObject));
                    try
                    {
                        while (AppServices.bxe.nvu(children))
                        {
                            XmlSchemaObject child = AppServices.dfffff0854c7479b80e07806edf3fe22.nvr(children);
                            AppServices.bxf.nvw(new SchemaWalkState(inf) { xmlObject = child });
                        }
                    }
                    finally
                    {
                        var disposable = (object)children as IDisposable;
                        if (disposable != null)
                        {
                            AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(disposable);
                        }
                    }
                }
                else if (inf.xmlObject is XmlSchema)
                {
                    // A whole schema should never arrive as a walk object, and if one does the
                    // walk stops with this FlkException.
                    throw new FlkException((RaldaVia.Common.Process)null, "strange xmlObjectType");
                }
            }
        }

        /// <summary>
        /// Maps an XSD type name to a numeric code in one member of the type record: string gives
        /// 0; int, integer and unsignedInt give 1; decimal gives 2; date and dateTime give 3;
        /// uniqueidentifier gives 4. The switch is exact and case-sensitive, so "Int" or "long"
        /// throws FlkException with the name in the message.
        /// </summary>
        public static void SetColumnType(SchemaType fukType, string xmlType)
        {
            switch (xmlType)
            {
                case "string":
                    AppServices.abj.gxl(AppServices.bxz.nyg(fukType), 0);
                    break;
                case "int":
                case "integer":
                case "unsignedInt":
                    AppServices.abj.gxl(AppServices.bxz.nyg(fukType), 1);
                    break;
                case "decimal":
                    AppServices.abj.gxl(AppServices.bxz.nyg(fukType), 2);
                    break;
                case "date":
                case "dateTime":
                    AppServices.abj.gxl(AppServices.bxz.nyg(fukType), 3);
                    break;
                case "uniqueidentifier":
                    AppServices.abj.gxl(AppServices.bxz.nyg(fukType), 4);
                    break;
                default:
                    throw new FlkException((RaldaVia.Common.Process)null, AppServices.ra.eyp("strange type: ", xmlType));
            }
        }

        /// <summary>
        /// Picks one of four codes from two decimal values read from the element, each tested
        /// against 1 with the same AppServices call. First true and second true give 1. First true
        /// and second false give 3. First false and second true give 0. Both false give 2.
        /// </summary>
        public static void SetNullability(SchemaItem fukSchItem, XmlSchemaElement xsdElement)
        {
            if (AppServices.e2e6e5530aec42018475ca838277c8ea.grf(AppServices.bya.e2c311ed3a4d4d16a2cb42f6aba401f9(xsdElement), decimal.One))
            {
                if (AppServices.e2e6e5530aec42018475ca838277c8ea.grf(AppServices.bya.nyj(xsdElement), decimal.One))
                {
                    AppServices.abj.gxl(AppServices.cfe915bc9717463cadcab129b01b6f67.nyd(fukSchItem), 1);
                    return;
                }
                AppServices.abj.gxl(AppServices.cfe915bc9717463cadcab129b01b6f67.nyd(fukSchItem), 3);
                return;
            }
            if (AppServices.e2e6e5530aec42018475ca838277c8ea.grf(AppServices.bya.nyj(xsdElement), decimal.One))
            {
                AppServices.abj.gxl(AppServices.cfe915bc9717463cadcab129b01b6f67.nyd(fukSchItem), 0);
                return;
            }
            AppServices.abj.gxl(AppServices.cfe915bc9717463cadcab129b01b6f67.nyd(fukSchItem), 2);
        }

        /// <summary>
        /// Loads a mapping document into the schema's existing item. The root definition is the
        /// first element with is-constant="1" in SqlNamespace, and First throws when none exists.
        /// The relation is copied only when the item's name equals the definition's name attribute.
        /// Each child element then goes to the AppServices call whose signature matches
        /// LoadMappingElement, with the shared type dictionary.
        /// </summary>
        private static void LoadMappingSchema(Dictionary<string, SchemaType> allRefDates, SchemaEntity fName, string path)
        {
            XDocument xa = AppServices.bsj.cce21b87efe74b55af9e144cf116edf4(path);
            XElement rootNode = AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(AppServices.cbc4f6668b9341918c91c4423c4d5f88.nyl(xa))
                .First(e => AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "is-constant")) != null
                    && AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "is-constant"))), "1"));
            SchemaItem item = AppServices.bwx.nve(fName);
            // If the names differ, the relation is left unset but the children are still processed
            // against the same item.
            if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl(item)), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(rootNode, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name")))))
            {
                AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.e6b58243e113426cb32b880b8a8a143d(item), AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(rootNode, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "relation")) != null
                    ? AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(rootNode, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "relation")))
                    : null);
            }
            foreach (XElement child in AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(rootNode))
            {
                AppServices.f9e9573694144447a7c456a31da048e2.nyq(allRefDates, item, xa, child);
            }
            // After the children are processed the item passes through the same call
            // RenumberChildren makes, is linked with fName, and is attached to it.
            AppServices.bxa.nvk(item);
            AppServices.byb.b9c96b91c5bc434ba32ecd96fa31c393(item, fName);
            AppServices.bxw.nxz(fName, item);
        }

        /// <summary>
        /// Applies one mapping element to the child of parent whose name equals the element's type
        /// attribute. First throws when there is no such child, and the catch turns that into a
        /// FlkException. typeName tracks the last name handled, so the error message points at the
        /// part being processed.
        /// </summary>
        private static void LoadMappingElement(Dictionary<string, SchemaType> allRefDates, SchemaItem parent, XDocument document, XElement relationElement)
        {
            string typeName = string.Empty;
            int parsedDefault = default(int);
            try
            {
                var refKey = (SchemaItem)((IEnumerable<ActEntry>)AppServices.bxh.nwc(parent))
                    .First(entry => AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl((SchemaItem)entry)), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationElement, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")))));
                typeName = AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationElement, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")));
                // The relationship child is read only when this AppServices call accepts the
                // element. Its key-relation, key and foreign-key attributes are written to the
                // matched child.
                if (AppServices.byc.b777888354af48dabc955be5bb719a74(relationElement))
                {
                    if (AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(relationElement).FirstOrDefault(e => AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(e)), "relationship")) != null)
                    {
                        XElement relationship = AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(relationElement).First(e => AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(e)), "relationship"));
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.e8d2e7c85dd646778cd25198bc265a53(refKey), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationship, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("key-relation"))));
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxm(refKey), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationship, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("key"))));
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.e28539933bb648dc82f11ee73326d003(refKey), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationship, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("foreign-key"))));
                    }
                }
                if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationElement, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")) != null)
                {
                    // If any top-level element has a name attribute, the element is replaced by
                    // the top-level definition named by its type. From here on, relation and child
                    // nodes are read from that definition, and the error message reports it.
                    if (AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(AppServices.cbc4f6668b9341918c91c4423c4d5f88.nyl(document)).FirstOrDefault(e => AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name")) != null) != null)
                    {
                        relationElement = AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(AppServices.cbc4f6668b9341918c91c4423c4d5f88.nyl(document))
                            .First(e => AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name")) != null
                                && AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name"))), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationElement, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")))));
                    }
                }
                if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationElement, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "relation")) != null)
                {
                    AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.e6b58243e113426cb32b880b8a8a143d(refKey), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationElement, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "relation"))));
                }

                foreach (XElement node in AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(relationElement))
                {
                    // Only AttributeType nodes with a name not yet in allRefDates create a type. A
                    // repeated name matches none of the branches and is skipped.
                    if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(node)), "AttributeType")
                        && !allRefDates.ContainsKey(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name")))))
                    {
                        var fukSchTyp = (SchemaType)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA_TYPE", true);
                        AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(fukSchTyp), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name"))));
                        typeName = AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name")));
                        if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "datatype")) != null)
                        {
                            AppServices.a64f3e23611745508362a7783658f457.nwl(fukSchTyp, AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "datatype"))));
                        }
                        if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("default")) != null)
                        {
                            AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.nus(fukSchTyp), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("default"))));
                            // A default that the call parses as an integer, for example "12",
                            // gives code 1; text such as "N/A" gives 0. These are the codes
                            // SetColumnType uses for int and string. A node without a default sets
                            // neither.
                            if (AppServices.aws.kox(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.nus(fukSchTyp)), ref parsedDefault))
                            {
                                AppServices.abj.gxl(AppServices.bxz.nyg(fukSchTyp), 1);
                            }
                            else
                            {
                                AppServices.abj.gxl(AppServices.bxz.nyg(fukSchTyp), 0);
                            }
                        }
                        AppServices.ww.b0f336f06ed0462e8a5ef6aac9c35923(fukSchTyp);
                        allRefDates.Add(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(fukSchTyp)), fukSchTyp);
                    }
                    else if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(node)), "attribute"))
                    {
                        var attributeItem = (SchemaItem)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA_ITEM", true);
                        typeName = AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")));
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl(attributeItem), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type"))));
                        AppServices.agd.hze(AppServices.byd.nyu(attributeItem), true);
                        // The attribute's type must already be in allRefDates, from an earlier
                        // AttributeType in document order or an earlier file of the same import.
                        // Otherwise the indexer throws KeyNotFoundException and the element fails.
                        AppServices.b7daaa3961844905bdd136e7de58ff10.nxx(attributeItem, allRefDates[AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")))]);
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxn(attributeItem), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "field"))));
                        AppServices.bxj.e92fdbd086d741828b50ba8a8267ada9(attributeItem, refKey);
                        AppServices.b209858f73eb4eed8f5430a345a5c524.jsd(AppServices.bxh.nwc(refKey), attributeItem);
                    }
                    else if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(node)), "element"))
                    {
                        if (AppServices.byc.b777888354af48dabc955be5bb719a74(node))
                        {
                            // Nested elements accepted by the byc call are passed on with the
                            // matched child as their parent, through the same call
                            // LoadMappingSchema uses for top-level children.
                            AppServices.f9e9573694144447a7c456a31da048e2.nyq(allRefDates, refKey, document, node);
                        }
                        else
                        {
                            typeName = AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")));
                            // A plain element only sets the field of an existing child with the
                            // same name. If no child matches, the element is ignored.
                            ActEntry child = ((IEnumerable<ActEntry>)AppServices.bxh.nwc(refKey))
                                .FirstOrDefault(entry => AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl((SchemaItem)entry)), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")))));
                            if ((object)child != null)
                            {
                                AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxn((SchemaItem)child), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "field"))));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Wraps any failure as "element-typeName-error", using the definition element when
                // it was swapped in above.
                throw new FlkException((RaldaVia.Common.Process)null, AppServices.b221a27146d24bc5a70c850019cb7a5c.b413f0d5141c4f8eb961cbe470e58049("{0}-{1}-{2}", AppServices.VersionFormatter.cae4ae27058349048028a1324c40bae0(relationElement), typeName, AppServices.VersionFormatter.cae4ae27058349048028a1324c40bae0(e)));
            }
        }

        /// <summary>
        /// Warnings are ignored. Any other severity throws FlkException out of the schema read,
        /// which stops the file's walk.
        /// </summary>
        private static void OnSchemaValidation(object sender, ValidationEventArgs args)
        {
            if (AppServices.bhh.fd980984280c4f51988f01c3400a1fe8(args) == XmlSeverityType.Warning)
            {
                return;
            }
            throw new FlkException((RaldaVia.Common.Process)null, "Xsd имеет неверную структуру");
        }

        /// <summary>
        /// Returns when the AppServices check passes for the path. Otherwise throws FlkException
        /// with a message built from an empty string and the path.
        /// </summary>
        private static void CheckFileExists(string path)
        {
            if (AppServices.qi.etr(path))
            {
                return;
            }
            throw new FlkException((RaldaVia.Common.Process)null, AppServices.qk.eug("", path));
        }

        /// <summary>
        /// Numbers the parent's children 0, 1, 2 in collection order, then passes each child
        /// through the same AppServices call. The method does not recurse into grandchildren
        /// itself.
        /// </summary>
        private static void RenumberChildren(SchemaItem parent)
        {
            int position = 0;
            IEnumerator<ActEntry> children = AppServices.yr.glq(AppServices.bxh.nwc(parent));
            try
            {
                while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(children))
                {
                    var child = (SchemaItem)children.Current;
                    AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.bwy.nvg(child), position++);
                    AppServices.bxa.nvk(child);
                }
            }
            finally
            {
                if (children != null)
                {
                    AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(children);
                }
            }
        }

        /// <summary>
        /// Copies the source record through an AppServices call with a new BillingPeriod, then
        /// duplicates each child and attaches the duplicate to the copy. Children are added to the
        /// copy's collection first and given their parent second, the reverse of the order used in
        /// ProcessSchemaObject.
        /// </summary>
        private static SchemaItem CopyItem(SchemaItem source)
        {
            var period = new BillingPeriod();
            var copy = (SchemaItem)AppServices.b5c36719a18f41df81b2b254c93bb7cb.jxy(source, new MessageList((CompareOperator)CompareOperator.__ne5a5c1797a2e17b8c62a07d7), period, 0, "IES.FLK_SCHEMA_ITEM", true);
            IEnumerator<ActEntry> children = AppServices.yr.glq(AppServices.bxh.nwc(source));
            try
            {
                while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(children))
                {
                    // Uses the same duplicating call ProcessSchemaObject uses, so grandchildren
                    // are handled by that call rather than by this loop.
                    SchemaItem child = AppServices.bxi.c345315a9c004c73923f8e89545de4eb((SchemaItem)children.Current);
                    AppServices.b209858f73eb4eed8f5430a345a5c524.jsd(AppServices.bxh.nwc(copy), child);
                    AppServices.bxj.e92fdbd086d741828b50ba8a8267ada9(child, copy);
                }
            }
            finally
            {
                if (children != null)
                {
                    AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(children);
                }
            }
            return copy;
        }

        /// <summary>
        /// Like LoadMappingSchema, but builds a new root item tied to fName instead of reusing the
        /// schema's existing item. It names the item after the definition, copies the relation
        /// through nuw, which gives null when the attribute is absent, and sets code 1. Each child
        /// then goes to the call whose signature matches LoadConstantMappingElement.
        /// </summary>
        private static void LoadConstantMappingSchema(Dictionary<string, SchemaType> allRefDates, SchemaEntity fName, string path)
        {
            XDocument xa = AppServices.bsj.cce21b87efe74b55af9e144cf116edf4(path);
            XElement rootNode = AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(AppServices.cbc4f6668b9341918c91c4423c4d5f88.nyl(xa))
                .First(e => AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "is-constant")) != null
                    && AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "is-constant"))), "1"));
            var item = (SchemaItem)AppServices.akg.f623d0d100ee496ba5c04f5044c1d3cd(((ActEntry)fName).__n7881579d8e8e3f0e925b9ac2, "IES.FLK_SCHEMA_ITEM", true);
            AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl(item), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(rootNode, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name"))));
            StringField relationField = AppServices.ea609eb733594f41b5a0a2345ab9ce7a.e6b58243e113426cb32b880b8a8a143d(item);
            XAttribute relationAttribute = AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(rootNode, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "relation"));
            string relation = relationAttribute == null ? null : AppServices.bwt.nuw(relationAttribute);
            AppServices.wy.fzb(relationField, relation);
            // Writes 1 into the member that LoadConstantMappingElement later sets to 2 on the
            // records it fills.
            AppServices.abj.gxl(AppServices.cfe915bc9717463cadcab129b01b6f67.nyd(item), 1);
            foreach (XElement child in AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(rootNode))
            {
                AppServices.f9e9573694144447a7c456a31da048e2.f5d65b7a79db4a47ba450caeedb53fc0(allRefDates, item, xa, child);
            }
            AppServices.bxa.nvk(item);
            AppServices.byb.b9c96b91c5bc434ba32ecd96fa31c393(item, fName);
            AppServices.bxw.nxz(fName, item);
        }

        /// <summary>
        /// Applies one constant mapping element to the record abd.gwt returns from parent's
        /// children, the same call used to pick the record for plain child elements. Every record
        /// touched here gets code 2. When a type attribute resolves to a definition that is itself
        /// an AttributeType, the definition's type is created once per name or taken from
        /// allRefDates and linked. Any failure becomes a FlkException of the form "element-error".
        /// </summary>
        private static void LoadConstantMappingElement(Dictionary<string, SchemaType> allRefDates, SchemaItem parent, XDocument document, XElement element)
        {
            int parsedTypeDefault = default(int);
            int parsedAttributeDefault = default(int);
            try
            {
                var item = (SchemaItem)AppServices.abd.gwt(AppServices.bxh.nwc(parent));
                // Code 2 is set before the element is examined, so it is set even if a later step
                // fails.
                AppServices.abj.gxl(AppServices.cfe915bc9717463cadcab129b01b6f67.nyd(item), 2);
                if (AppServices.byc.b777888354af48dabc955be5bb719a74(element))
                {
                    if (AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(element).FirstOrDefault(e => AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(e)), "relationship")) != null)
                    {
                        XElement relationship = AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(element).First(e => AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(e)), "relationship"));
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.e8d2e7c85dd646778cd25198bc265a53(item), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationship, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("key-relation"))));
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxm(item), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationship, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("key"))));
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.e28539933bb648dc82f11ee73326d003(item), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(relationship, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("foreign-key"))));
                    }
                }
                if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(element, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")) != null)
                {
                    if (AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(AppServices.cbc4f6668b9341918c91c4423c4d5f88.nyl(document)).FirstOrDefault(e => AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name")) != null) != null)
                    {
                        // As in LoadMappingElement, the element is swapped for the top-level
                        // definition named by its type. First throws when none matches, and the
                        // catch wraps that.
                        element = AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(AppServices.cbc4f6668b9341918c91c4423c4d5f88.nyl(document))
                            .First(e => AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name")) != null
                                && AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name"))), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(element, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")))));
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl(item), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(element, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type"))));
                        // The kind test is made on element, which by now is the definition.
                        // typeNode is therefore found only when the named definition is itself an
                        // AttributeType.
                        XElement typeNode = AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(AppServices.cbc4f6668b9341918c91c4423c4d5f88.nyl(document))
                            .FirstOrDefault(e => AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name")) != null
                                && AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(e, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name"))), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(element, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type"))))
                                && AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(element)), "AttributeType"));
                        if (typeNode != null)
                        {
                            // Builds the type once per name, with datatype and default handled as
                            // for AttributeType nodes. Later elements naming the same type get the
                            // stored record.
                            if (!allRefDates.ContainsKey(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(element, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")))))
                            {
                                var fukSchTyp = (SchemaType)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA_TYPE", true);
                                AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(fukSchTyp), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(element, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type"))));
                                if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(typeNode, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "datatype")) != null)
                                {
                                    AppServices.a64f3e23611745508362a7783658f457.nwl(fukSchTyp, AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(typeNode, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "datatype"))));
                                }
                                if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(typeNode, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("default")) != null)
                                {
                                    AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.nus(fukSchTyp), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(typeNode, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("default"))));
                                    // A default parsed as an integer gives code 1 and anything
                                    // else gives 0, matching the AttributeType handling below.
                                    if (AppServices.aws.kox(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.nus(fukSchTyp)), ref parsedTypeDefault))
                                    {
                                        AppServices.abj.gxl(AppServices.bxz.nyg(fukSchTyp), 1);
                                    }
                                    else
                                    {
                                        AppServices.abj.gxl(AppServices.bxz.nyg(fukSchTyp), 0);
                                    }
                                }
                                AppServices.ww.b0f336f06ed0462e8a5ef6aac9c35923(fukSchTyp);
                                allRefDates.Add(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(fukSchTyp)), fukSchTyp);
                                AppServices.b7daaa3961844905bdd136e7de58ff10.nxx(item, fukSchTyp);
                            }
                            else
                            {
                                AppServices.b7daaa3961844905bdd136e7de58ff10.nxx(item, allRefDates[AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(element, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")))]);
                            }
                        }
                    }
                }
                if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(element, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "relation")) != null)
                {
                    AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.e6b58243e113426cb32b880b8a8a143d(item), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(element, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "relation"))));
                }

                foreach (XElement node in AppServices.b42edb59cacb479a98f7d6ef5ae0ca2f.nft(element))
                {
                    // A repeated AttributeType name matches no branch and is skipped, so the first
                    // declaration's datatype and default remain in use.
                    if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(node)), "AttributeType")
                        && !allRefDates.ContainsKey(AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name")))))
                    {
                        var attributeType = (SchemaType)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA_TYPE", true);
                        AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(attributeType), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("name"))));
                        if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "datatype")) != null)
                        {
                            AppServices.a64f3e23611745508362a7783658f457.nwl(attributeType, AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "datatype"))));
                        }
                        if (AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("default")) != null)
                        {
                            AppServices.wy.fzb(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.nus(attributeType), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("default"))));
                            if (AppServices.aws.kox(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.nus(attributeType)), ref parsedAttributeDefault))
                            {
                                AppServices.abj.gxl(AppServices.bxz.nyg(attributeType), 1);
                            }
                            else
                            {
                                AppServices.abj.gxl(AppServices.bxz.nyg(attributeType), 0);
                            }
                        }
                        AppServices.ww.b0f336f06ed0462e8a5ef6aac9c35923(attributeType);
                        allRefDates.Add(AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.cd83ac40a26c4e6e90752693fcc0cda8.c8958eac684a410c9bd588046409f61f(attributeType)), attributeType);
                    }
                    else if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(node)), "attribute"))
                    {
                        var attributeItem = (SchemaItem)AppServices.d4a4607bef6748d999afa31a6fcbadf6.d7ed1c1d135a471bb8dc65a076c85237("IES.FLK_SCHEMA_ITEM", true);
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxl(attributeItem), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type"))));
                        AppServices.agd.hze(AppServices.byd.nyu(attributeItem), true);
                        // The type must already be in allRefDates, otherwise KeyNotFoundException
                        // ends this element.
                        AppServices.b7daaa3961844905bdd136e7de58ff10.nxx(attributeItem, allRefDates[AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.bsk.ecff436a7cc0401c92d4635445f916d6("type")))]);
                        AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxn(attributeItem), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "field"))));
                        AppServices.abj.gxl(AppServices.cfe915bc9717463cadcab129b01b6f67.nyd(attributeItem), 2);
                        AppServices.bxj.e92fdbd086d741828b50ba8a8267ada9(attributeItem, item);
                        AppServices.b209858f73eb4eed8f5430a345a5c524.jsd(AppServices.bxh.nwc(item), attributeItem);
                    }
                    else if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.qq.ewe(AppServices.a4d63764b68748858a997192370da76c.cb1c0ff754444a9c990055ce527d1482(node)), "element"))
                    {
                        if (AppServices.byc.b777888354af48dabc955be5bb719a74(node))
                        {
                            // A nested element accepted by the byc call is processed with item as
                            // its parent, so deeper levels again work on the record abd.gwt
                            // returns from item's children.
                            AppServices.f9e9573694144447a7c456a31da048e2.f5d65b7a79db4a47ba450caeedb53fc0(allRefDates, item, document, node);
                        }
                        else
                        {
                            // A plain element writes its field and code 2 onto the record abd.gwt
                            // returns from item's children, whatever the element's name.
                            var firstChild = (SchemaItem)AppServices.abd.gwt(AppServices.bxh.nwc(item));
                            AppServices.wy.fzb(AppServices.ea609eb733594f41b5a0a2345ab9ce7a.nxn(firstChild), AppServices.bwt.nuv(AppServices.bsm.d54a60e164104fa1b358849b93bd6fd4(node, AppServices.e51567908218467b939d6126a42fcc62.nyn(SqlNamespace, "field"))));
                            AppServices.abj.gxl(AppServices.cfe915bc9717463cadcab129b01b6f67.nyd(firstChild), 2);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new FlkException((RaldaVia.Common.Process)null, AppServices.sr.fhg("{0}-{1}", AppServices.VersionFormatter.cae4ae27058349048028a1324c40bae0(element), AppServices.VersionFormatter.cae4ae27058349048028a1324c40bae0(e)));
            }
        }

        /// <summary>
        /// Copies the cached values into a new list in the dictionary's enumeration order. Changing
        /// the returned list does not change the cache. A null innerHashtable throws a plain
        /// Exception whose message includes the holder's state.
        /// </summary>
        public List<bp.ig> GetSchemas()
        {
            if (innerHashtable == null)
            {
                throw new Exception(AppServices.sr.fhg("Ошибка получения схем, состояние холдера {0}: {1}, innerHashtable == null", AppServices.byf.nyz(AppServices.bye.nyx(this)).__n952cbcdc740feb9cd7617bc5, AppServices.ed4bb78b4e2b476fa553fdf1eed30f4b.e75cd097607c44ac99443efbceea6210(this)));
            }
            var schemas = new List<bp.ig>();
            foreach (KeyValuePair<Guid, bp.ig> pair in innerHashtable)
            {
                schemas.Add(pair.Value);
            }
            return schemas;
        }

        /// <summary>
        /// Sets SqlNamespace once, before any mapping loader runs. Every is-constant, relation,
        /// datatype and field attribute in the mapping documents is read in this namespace.
        /// </summary>
        static SchemaHolder()
        {
            SqlNamespace = AppServices.db2146bc24b04bb8beb706988c100a5f.f86bf3b7e6894d529bb15a47de0d9555("urn:schemas-microsoft-com:xml-sql");
        }

        internal partial struct SchemaWalkState
        {
            /// <summary>
            /// Starts a walk with new include, item and type collections and an optional root
            /// schema. The parent item and current object stay null until the caller's initializer
            /// sets them.
            /// </summary>
            public SchemaWalkState(XmlSchema schema)
            {
                visitedIncludes = new List<string>();
                itemsByKey = new Dictionary<string, SchemaItem>();
                typesByKey = new Dictionary<string, SchemaType>();
                schemaFile = null;
                xmlObject = null;
                parentItem = null;
                rootSchema = schema;
            }

            /// <summary>
            /// Copies every reference from source, so the struct copy shares source's include list
            /// and both dictionaries. Registrations made through any copy are visible to the rest
            /// of the walk, while parentItem and xmlObject can be overridden per step.
            /// </summary>
            public SchemaWalkState(SchemaWalkState source)
            {
                visitedIncludes = source.visitedIncludes;
                itemsByKey = source.itemsByKey;
                typesByKey = source.typesByKey;
                schemaFile = source.schemaFile;
                xmlObject = source.xmlObject;
                parentItem = source.parentItem;
                rootSchema = source.rootSchema;
            }
        }
    }
}
