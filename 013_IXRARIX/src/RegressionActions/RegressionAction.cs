/*
 * Maps the IXRARIX.REGRESSION_ACTION entity onto a typed class derived from
 * Common.Data.PersistentObjectBase. Every scalar attribute, reference and reverse-reference
 * collection is read the same way: EntityAccess.phc(this) and a literal field name go to
 * FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752, and the result is cast to the property's type.
 * The class declares no instance fields, so all state lives behind that accessor. Reference
 * properties also convert on read through ValueConverter.ovy and write through ValueWriter;
 * scalars and collections have no setters. CreateInstance, CreateClone and GenerateNumber override
 * base members, and the static loaders choose a session-less or session-bound call depending on
 * whether a Domain.Session is given.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using Runtime2;
using Types;
using b1c603af8c644ee58514013cfeecb0ef;
using b48ed280d5714673a5a2285833469aac;
using __n3bc8671d28339bdca1440b46;
using __nc5b769568b2452f55dc268ed;
using __ne48c0643124cfecc19c98cff;
using __nef40760483bc017dbaefce9e;

namespace RegressionActions {
    /// <summary>
    /// Представляет сущность IXRARIX.REGRESSION_ACTION
    /// </summary>
    [Serializable]
    public class RegressionAction : Common.Data.PersistentObjectBase {
        #region SDFramework
        #region Имена полей
        /// <summary>
        /// Each static FieldName wraps the same string that the matching property getter passes as
        /// a literal. The getters never use these objects, so renaming a field means changing both
        /// the string here and the literal in the property; otherwise the two drift apart with no
        /// compile-time error.
        /// </summary>
        public static readonly FieldNames.FieldName DOCNUMIDField = new FieldNames.FieldName("DOCNUMID");
        public static readonly FieldNames.FieldName NUM_DOCField = new FieldNames.FieldName("NUM_DOC");
        public static readonly FieldNames.FieldName DATE_DOCField = new FieldNames.FieldName("DATE_DOC");
        /// <summary>
        /// DATE_DOC_Z and the later DATE_Z are separate fields with separate storage names, so code
        /// must pick the exact one it needs.
        /// </summary>
        public static readonly FieldNames.FieldName DATE_DOC_ZField = new FieldNames.FieldName("DATE_DOC_Z");
        public static readonly FieldNames.FieldName OTVETSTVField = new FieldNames.FieldName("OTVETSTV");
        public static readonly FieldNames.FieldName DOLG_OTVETSTVField = new FieldNames.FieldName("DOLG_OTVETSTV");
        public static readonly FieldNames.FieldName DATE_JUDField = new FieldNames.FieldName("DATE_JUD");
        public static readonly FieldNames.FieldName TIME_JUDField = new FieldNames.FieldName("TIME_JUD");
        public static readonly FieldNames.FieldName SUM_PAYField = new FieldNames.FieldName("SUM_PAY");
        public static readonly FieldNames.FieldName SUM_LEGField = new FieldNames.FieldName("SUM_LEG");
        public static readonly FieldNames.FieldName NAM_ACTField = new FieldNames.FieldName("NAM_ACT");
        public static readonly FieldNames.FieldName DATE_ACTField = new FieldNames.FieldName("DATE_ACT");
        public static readonly FieldNames.FieldName FIO_GISTField = new FieldNames.FieldName("FIO_GIST");
        public static readonly FieldNames.FieldName REP_GISTField = new FieldNames.FieldName("REP_GIST");
        public static readonly FieldNames.FieldName ADDRES_GISTField = new FieldNames.FieldName("ADDRES_GIST");
        /// <summary>
        /// ADDR_GIST and ADDRES_GIST on the line above are two distinct names, each with its own
        /// TextValue property; nothing in this class maps one onto the other.
        /// </summary>
        public static readonly FieldNames.FieldName ADDR_GISTField = new FieldNames.FieldName("ADDR_GIST");
        public static readonly FieldNames.FieldName INN_GISTField = new FieldNames.FieldName("INN_GIST");
        public static readonly FieldNames.FieldName OGRN_GISTField = new FieldNames.FieldName("OGRN_GIST");
        public static readonly FieldNames.FieldName PHONE_GISTField = new FieldNames.FieldName("PHONE_GIST");
        public static readonly FieldNames.FieldName FAX_GISTField = new FieldNames.FieldName("FAX_GIST");
        public static readonly FieldNames.FieldName EMAIL_GISTField = new FieldNames.FieldName("EMAIL_GIST");
        public static readonly FieldNames.FieldName COMMENT_GISTField = new FieldNames.FieldName("COMMENT_GIST");
        public static readonly FieldNames.FieldName IT_APPField = new FieldNames.FieldName("IT_APP");
        public static readonly FieldNames.FieldName DATE_JUD_APPField = new FieldNames.FieldName("DATE_JUD_APP");
        public static readonly FieldNames.FieldName RES_COMPField = new FieldNames.FieldName("RES_COMP");
        public static readonly FieldNames.FieldName ACTD_COMPField = new FieldNames.FieldName("ACTD_COMP");
        public static readonly FieldNames.FieldName ACTN_COMPField = new FieldNames.FieldName("ACTN_COMP");
        public static readonly FieldNames.FieldName COMMENTField = new FieldNames.FieldName("COMMENT");
        public static readonly FieldNames.FieldName DATE_ZField = new FieldNames.FieldName("DATE_Z");
        /// <summary>
        /// From here on the names use mixed case (IsArchive, CommentOSD, RadStatus and the Ra…
        /// collections), unlike the upper-case names above, and the property literals repeat them
        /// character for character.
        /// </summary>
        public static readonly FieldNames.FieldName IsArchiveField = new FieldNames.FieldName("IsArchive");
        public static readonly FieldNames.FieldName CommentOSDField = new FieldNames.FieldName("CommentOSD");
        public static readonly FieldNames.FieldName CommentOBJField = new FieldNames.FieldName("CommentOBJ");
        public static readonly FieldNames.FieldName CommentISPField = new FieldNames.FieldName("CommentISP");
        public static readonly FieldNames.FieldName CommentSUDField = new FieldNames.FieldName("CommentSUD");
        public static readonly FieldNames.FieldName TIME_JUD_APPField = new FieldNames.FieldName("TIME_JUD_APP");
        public static readonly FieldNames.FieldName COD_VIDLEGField = new FieldNames.FieldName("COD_VIDLEG");
        public static readonly FieldNames.FieldName COD_PROCField = new FieldNames.FieldName("COD_PROC");
        public static readonly FieldNames.FieldName COD_SUBISKField = new FieldNames.FieldName("COD_SUBISK");
        public static readonly FieldNames.FieldName COD_SUD_INField = new FieldNames.FieldName("COD_SUD_IN");
        public static readonly FieldNames.FieldName COD_EXAMREGRISKField = new FieldNames.FieldName("COD_EXAMREGRISK");
        public static readonly FieldNames.FieldName COD_RESREGRISKField = new FieldNames.FieldName("COD_RESREGRISK");
        public static readonly FieldNames.FieldName COD_ISTField = new FieldNames.FieldName("COD_IST");
        public static readonly FieldNames.FieldName COD_PROSEField = new FieldNames.FieldName("COD_PROSE");
        public static readonly FieldNames.FieldName SUD_APPField = new FieldNames.FieldName("SUD_APP");
        public static readonly FieldNames.FieldName RadStatusField = new FieldNames.FieldName("RadStatus");
        /// <summary>
        /// The last six names, starting here, belong to the reverse-reference EntityCollection
        /// properties near the end of the class, not to scalar or reference attributes.
        /// </summary>
        public static readonly FieldNames.FieldName RaRegactionSpecRegrIsksField = new FieldNames.FieldName("RaRegactionSpecRegrIsks");
        public static readonly FieldNames.FieldName RaRefereesField = new FieldNames.FieldName("RaReferees");
        public static readonly FieldNames.FieldName RaDefendantsField = new FieldNames.FieldName("RaDefendants");
        public static readonly FieldNames.FieldName RaVictimsField = new FieldNames.FieldName("RaVictims");
        public static readonly FieldNames.FieldName RaOplatasField = new FieldNames.FieldName("RaOplatas");
        public static readonly FieldNames.FieldName RaRegactionVidDocsField = new FieldNames.FieldName("RaRegactionVidDocs");
        #endregion
        #region Конструкторы
        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        public RegressionAction()
            : base("IXRARIX.REGRESSION_ACTION") {
        }
        /// <summary>
        /// Создает новый экземпляр класса
        /// </summary>
        protected RegressionAction(string DataName) : base(DataName) { }
        /// <summary>
        /// Создает экземпляр сущности с заданным источником данных и с объектом доступа к данным, для которого задана сессия
        /// </summary>
        /// <param name="od">Источник данных</param>
        /// <param name="apartment">Сессия с данными</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected RegressionAction(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        #endregion
        #region Реализация указанных членов
        /// <summary>
        /// Factory override that returns a RegressionAction built by the protected three-argument
        /// constructor, passing the object definition, session and key value through unchanged.
        /// Instances created through this hook are therefore of this subclass, so the typed
        /// properties and the casts in the static loaders work on them.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new RegressionAction(f, s, ap);
        }
        /// <summary>
        /// The only one-argument constructor with a matching parameter is the protected string
        /// DataName one, so EntityHelper.osj(this) must yield a string used as the new object's
        /// data name. This method passes only that name and sets no attribute values on the new
        /// object itself.
        /// </summary>
        protected override EntityModels.EntityInstance CreateClone() {
            return new RegressionAction(EntityHelper.osj(this));
        }
        #endregion
        /// <summary>
        /// Serialization constructor for the [Serializable] class that forwards info and context
        /// straight to the base and reads nothing itself. That is enough because the class declares
        /// no instance fields. A field added to this class would need its own handling here to
        /// survive serialization.
        /// </summary>
        protected RegressionAction(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        #region Свойства и методы класса

        #region Свойства
        #region Атрибуты
        #region Пользовательские атрибуты
        #region Уникальные нумераторы
        /// <summary>
        /// Получает уникальный нумератор с именем DOCNUMID
        /// </summary>
        public IdValue DOCNUMID {
            // Read-only: the getter fetches the accessor result for DOCNUMID and casts it through
            // object to IdValue. A cast through object is checked only at run time, so a stored
            // value of another type shows up as an invalid cast, not a compile error. Each read
            // repeats the lookup, and nothing is cached.
            get { return (IdValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DOCNUMID"); }
        }
        #endregion
        #region Простые атрибуты
        /// <summary>
        /// Получает атрибут с именем NUM_DOC
        /// </summary>
        public CodeValue NUM_DOC {
            // NUM_DOC has no setter here. GenerateNumber sends this same name as the literal
            // NUM_DOC in its NumberName parameter, so renaming the attribute means updating that
            // literal, this getter and NUM_DOCField together.
            get { return (CodeValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NUM_DOC"); }
        }
        /// <summary>
        /// Получает атрибут с именем DATE_DOC
        /// </summary>
        public DateValue DATE_DOC {
            // Every date getter follows one pattern: the accessor result for its name is cast to
            // DateValue. DATE_DOC, DATE_DOC_Z, DATE_JUD and the rest differ only in the field name
            // string passed.
            get { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATE_DOC"); }
        }
        /// <summary>
        /// Получает атрибут с именем DATE_DOC_Z
        /// </summary>
        public DateValue DATE_DOC_Z {
            get { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATE_DOC_Z"); }
        }
        /// <summary>
        /// Получает атрибут с именем OTVETSTV
        /// </summary>
        public TextValue OTVETSTV {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "OTVETSTV"); }
        }
        /// <summary>
        /// Получает атрибут с именем DOLG_OTVETSTV
        /// </summary>
        public TextValue DOLG_OTVETSTV {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DOLG_OTVETSTV"); }
        }
        /// <summary>
        /// Получает атрибут с именем DATE_JUD
        /// </summary>
        public DateValue DATE_JUD {
            get { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATE_JUD"); }
        }
        /// <summary>
        /// Получает атрибут с именем TIME_JUD
        /// </summary>
        public DateValue TIME_JUD {
            // TIME_JUD, like TIME_JUD_APP further down, is exposed as DateValue, the same type as
            // the date attributes, so callers get the same value type back for both kinds.
            get { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TIME_JUD"); }
        }
        /// <summary>
        /// Получает атрибут с именем SUM_PAY
        /// </summary>
        public MoneyValue SUM_PAY {
            // SUM_PAY and SUM_LEG are both MoneyValue but are read from separate fields, each on
            // its own. The class computes nothing between them.
            get { return (MoneyValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SUM_PAY"); }
        }
        /// <summary>
        /// Получает атрибут с именем SUM_LEG
        /// </summary>
        public MoneyValue SUM_LEG {
            get { return (MoneyValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SUM_LEG"); }
        }
        /// <summary>
        /// Получает атрибут с именем NAM_ACT
        /// </summary>
        public TextValue NAM_ACT {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAM_ACT"); }
        }
        /// <summary>
        /// Получает атрибут с именем DATE_ACT
        /// </summary>
        public DateValue DATE_ACT {
            get { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATE_ACT"); }
        }
        /// <summary>
        /// Получает атрибут с именем FIO_GIST
        /// </summary>
        public TextValue FIO_GIST {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FIO_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем REP_GIST
        /// </summary>
        public TextValue REP_GIST {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "REP_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем ADDRES_GIST
        /// </summary>
        public TextValue ADDRES_GIST {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ADDRES_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем ADDR_GIST
        /// </summary>
        public TextValue ADDR_GIST {
            // Same TextValue pattern as ADDRES_GIST above, but bound to the separate ADDR_GIST
            // name, so the two properties read different stored values.
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ADDR_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем INN_GIST
        /// </summary>
        public TextValue INN_GIST {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "INN_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем OGRN_GIST
        /// </summary>
        public TextValue OGRN_GIST {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "OGRN_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем PHONE_GIST
        /// </summary>
        public TextValue PHONE_GIST {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PHONE_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем FAX_GIST
        /// </summary>
        public TextValue FAX_GIST {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FAX_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем EMAIL_GIST
        /// </summary>
        public TextValue EMAIL_GIST {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EMAIL_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем COMMENT_GIST
        /// </summary>
        public TextValue COMMENT_GIST {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COMMENT_GIST"); }
        }
        /// <summary>
        /// Получает атрибут с именем IT_APP
        /// </summary>
        public TextValue IT_APP {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IT_APP"); }
        }
        /// <summary>
        /// Получает атрибут с именем DATE_JUD_APP
        /// </summary>
        public DateValue DATE_JUD_APP {
            get { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATE_JUD_APP"); }
        }
        /// <summary>
        /// Получает атрибут с именем RES_COMP
        /// </summary>
        public TextValue RES_COMP {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RES_COMP"); }
        }
        /// <summary>
        /// Получает атрибут с именем ACTD_COMP
        /// </summary>
        public DateValue ACTD_COMP {
            get { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ACTD_COMP"); }
        }
        /// <summary>
        /// Получает атрибут с именем ACTN_COMP
        /// </summary>
        public TextValue ACTN_COMP {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ACTN_COMP"); }
        }
        /// <summary>
        /// Получает атрибут с именем COMMENT
        /// </summary>
        public TextValue COMMENT {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COMMENT"); }
        }
        /// <summary>
        /// Получает атрибут с именем DATE_Z
        /// </summary>
        public DateValue DATE_Z {
            get { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATE_Z"); }
        }
        /// <summary>
        /// Получает атрибут с именем IsArchive
        /// </summary>
        public FlagValue IsArchive {
            // IsArchive is the only FlagValue attribute. Like the other scalars it has no setter
            // in this class, and the runtime-checked cast applies to it too.
            get { return (FlagValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IsArchive"); }
        }
        /// <summary>
        /// Получает атрибут с именем CommentOSD
        /// </summary>
        public TextValue CommentOSD {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CommentOSD"); }
        }
        /// <summary>
        /// Получает атрибут с именем CommentOBJ
        /// </summary>
        public TextValue CommentOBJ {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CommentOBJ"); }
        }
        /// <summary>
        /// Получает атрибут с именем CommentISP
        /// </summary>
        public TextValue CommentISP {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CommentISP"); }
        }
        /// <summary>
        /// Получает атрибут с именем CommentSUD
        /// </summary>
        public TextValue CommentSUD {
            get { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CommentSUD"); }
        }
        /// <summary>
        /// Получает атрибут с именем TIME_JUD_APP
        /// </summary>
        public DateValue TIME_JUD_APP {
            get { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TIME_JUD_APP"); }
        }
        #endregion
        #region Ссылки
        /// <summary>
        /// Получает атрибут с именем COD_VIDLEG
        /// </summary>
        public VideoLegalRecords.VideoLegalRecord COD_VIDLEG {
            // Reference getters add one step that scalar getters lack: the accessor result passes
            // through ValueConverter.ovy before it is cast to VideoLegalRecords.VideoLegalRecord.
            // That cast is checked at run time, so a converted value of another record type throws
            // an invalid cast here.
            get { return (VideoLegalRecords.VideoLegalRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_VIDLEG")); }
            set {
                // The setter looks up the same accessor for COD_VIDLEG and hands it, with the new
                // value, to ValueWriter.d241e3c6622143849c6b468cb0d0662c. Reading and writing
                // therefore go through the same field name, and the property keeps no copy of the
                // value.
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_VIDLEG"), value);
            }
        }
        /// <summary>
        /// Получает атрибут с именем COD_PROC
        /// </summary>
        public Procedures.ProcedureRecord COD_PROC {
            // Same read/write pair as COD_VIDLEG, bound to the COD_PROC name and cast to
            // Procedures.ProcedureRecord on read.
            get { return (Procedures.ProcedureRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_PROC")); }
            set {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_PROC"), value);
            }
        }
        /// <summary>
        /// Получает атрибут с именем COD_SUBISK
        /// </summary>
        public SubsidyModels.SubsidyIskRecord COD_SUBISK {
            // Same pattern, with COD_SUBISK cast to SubsidyModels.SubsidyIskRecord. The setter
            // accepts that type, so only values of it can be assigned through this property.
            get { return (SubsidyModels.SubsidyIskRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_SUBISK")); }
            set {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_SUBISK"), value);
            }
        }
        /// <summary>
        /// Получает атрибут с именем COD_SUD_IN
        /// </summary>
        public SudRecords.SudRecord COD_SUD_IN {
            // COD_SUD_IN and SUD_APP below both use SudRecords.SudRecord but read and write under
            // different field names. Each setter passes only its own name to the writer.
            get { return (SudRecords.SudRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_SUD_IN")); }
            set {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_SUD_IN"), value);
            }
        }
        /// <summary>
        /// Получает атрибут с именем COD_EXAMREGRISK
        /// </summary>
        public ExamRisks.ExamRiskRecord COD_EXAMREGRISK {
            // Same pattern, bound to COD_EXAMREGRISK with ExamRisks.ExamRiskRecord as the record
            // type.
            get { return (ExamRisks.ExamRiskRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_EXAMREGRISK")); }
            set {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_EXAMREGRISK"), value);
            }
        }
        /// <summary>
        /// Получает атрибут с именем COD_RESREGRISK
        /// </summary>
        public ResidualRegressionModels.ResidualRegressionRecord COD_RESREGRISK {
            // Same pattern, bound to COD_RESREGRISK with
            // ResidualRegressionModels.ResidualRegressionRecord as the record type.
            get { return (ResidualRegressionModels.ResidualRegressionRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_RESREGRISK")); }
            set {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_RESREGRISK"), value);
            }
        }
        /// <summary>
        /// Получает атрибут с именем COD_IST
        /// </summary>
        public Institutions.InstitutionRecord COD_IST {
            // Same pattern, bound to COD_IST with Institutions.InstitutionRecord as the record
            // type.
            get { return (Institutions.InstitutionRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_IST")); }
            set {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_IST"), value);
            }
        }
        /// <summary>
        /// Получает атрибут с именем COD_PROSE
        /// </summary>
        public ProseOffices.ProseOfficeRecord COD_PROSE {
            // Same pattern, bound to COD_PROSE with ProseOffices.ProseOfficeRecord as the record
            // type.
            get { return (ProseOffices.ProseOfficeRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_PROSE")); }
            set {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COD_PROSE"), value);
            }
        }
        /// <summary>
        /// Получает атрибут с именем SUD_APP
        /// </summary>
        public SudRecords.SudRecord SUD_APP {
            // Second SudRecord reference. It uses the SUD_APP name, so reading or assigning it
            // goes through a different field from COD_SUD_IN.
            get { return (SudRecords.SudRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SUD_APP")); }
            set {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SUD_APP"), value);
            }
        }
        /// <summary>
        /// Получает атрибут с именем RadStatus
        /// </summary>
        public StatusModels.RadStatusRecord RadStatus {
            // RadStatus follows the same convert-then-cast read and the same ValueWriter write,
            // with StatusModels.RadStatusRecord as the record type.
            get { return (StatusModels.RadStatusRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RadStatus")); }
            set {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RadStatus"), value);
            }
        }
        #endregion
        #region Обратные ссылки
        /// <summary>
        /// Предоставляет доступ к обратной ссылке с именем RaRegactionSpecRegrIsks
        /// </summary>
        public EntityCollection RaRegactionSpecRegrIsks {
            get {
                // Reverse references are read-only: the accessor result for
                // RaRegactionSpecRegrIsks is cast through object to EntityCollection, with no
                // ValueConverter step, unlike the reference getters. There is no setter, so
                // callers work with the returned collection object.
                return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RaRegactionSpecRegrIsks");
            }
        }
        /// <summary>
        /// Предоставляет доступ к обратной ссылке с именем RaReferees
        /// </summary>
        public EntityCollection RaReferees {
            get {
                // Same collection pattern for RaReferees. Each getter call repeats the accessor
                // lookup instead of holding the collection in a field.
                return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RaReferees");
            }
        }
        /// <summary>
        /// Предоставляет доступ к обратной ссылке с именем RaDefendants
        /// </summary>
        public EntityCollection RaDefendants {
            get {
                // Same collection pattern for RaDefendants, with the runtime-checked cast to
                // EntityCollection.
                return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RaDefendants");
            }
        }
        /// <summary>
        /// Предоставляет доступ к обратной ссылке с именем RaVictims
        /// </summary>
        public EntityCollection RaVictims {
            get {
                // Same collection pattern for RaVictims.
                return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RaVictims");
            }
        }
        /// <summary>
        /// Предоставляет доступ к обратной ссылке с именем RaOplatas
        /// </summary>
        public EntityCollection RaOplatas {
            get {
                // Same collection pattern for RaOplatas.
                return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RaOplatas");
            }
        }
        /// <summary>
        /// Предоставляет доступ к обратной ссылке с именем RaRegactionVidDocs
        /// </summary>
        public EntityCollection RaRegactionVidDocs {
            get {
                // Same collection pattern for RaRegactionVidDocs, the last of the six reverse
                // references named in the field list.
                return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RaRegactionVidDocs");
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion

        #region Методы
        #region Сервисные методы
        /// <summary>
        /// Override that builds a parameter table, runs sp_CustomGenerateNumber through the process
        /// helpers and feeds the result back through the calls on the last two lines. The steps
        /// must stay in this order because each uses what the previous one produced: the table
        /// feeds the process, the process yields the output, and the output and process together
        /// give the result.
        /// </summary>
        protected override void GenerateNumber() {
            // ata.oly receives this entity before any parameter is prepared. Its return value, if
            // any, is not used by the later steps.
            ata.oly(this);
            // A new Hashtable is made on every call, so values from one number request never carry
            // into the next. Its two keys, EntityID and NumberName, are plain strings that the
            // procedure call receives as given.
            Hashtable parameters = new Hashtable();
            // EntityID is derived from the entity name "IXRARIX.REGRESSION_ACTION", the same
            // string passed to the base constructor and to the static loaders. If the entity is
            // renamed, all of these literals must change together.
            af04f7e6b7e94a5c8f39c0fc3930286b.a7a52909ca634b8c96bc92ef2ea8a8f2(parameters, "EntityID", (object)auh.dbe084720e0e481da80feb1735964c81(eacf8222f4f747f8a46b831d63169757.opi("IXRARIX.REGRESSION_ACTION")));
            // NumberName is the literal NUM_DOC, matching the NUM_DOC attribute and NUM_DOCField.
            // Because it travels as a string, a mismatch after a rename would not be caught at
            // compile time.
            af04f7e6b7e94a5c8f39c0fc3930286b.a7a52909ca634b8c96bc92ef2ea8a8f2(parameters, "NumberName", "NUM_DOC");
            // The procedure name is passed as a string together with the filled table.
            // atm.e430fabc85524b1fa57bbaf9e0153076 returns the RaldaVia.Common.Process that the
            // next line hands on.
            RaldaVia.Common.Process process = atm.e430fabc85524b1fa57bbaf9e0153076("sp_CustomGenerateNumber", parameters);
            // dd90be65757942caa62a37a6a912fddf.olb takes the process and returns a
            // RaldaVia.Common.ProcessOutput. The next line needs both the output and the process.
            RaldaVia.Common.ProcessOutput output = dd90be65757942caa62a37a6a912fddf.olb(process);
            // asy.c6a8484500f34edcac2971459b116254 reads from the output and the process, and its
            // result is cast to string. A non-string value throws an invalid cast here, while null
            // passes the cast unchanged into beg.pzf. That converted value then goes to
            // f0b0f4c86c734cad99df88de7726cd93.oqx along with bkz.rbz(this).
            f0b0f4c86c734cad99df88de7726cd93.oqx(bkz.rbz(this), beg.pzf((string)asy.c6a8484500f34edcac2971459b116254(output, process)));
            // Runs only after the result has been passed back on the previous line:
            // bao.d4554a6bbed141cb91e71e322c8b1f0a receives the value derived from this entity by
            // b9c193c6cccb44bab4f3b9356bd3acd9 and the literal false.
            bao.d4554a6bbed141cb91e71e322c8b1f0a(b9c193c6cccb44bab4f3b9356bd3acd9.a358624c8330427cb8ce6301e5393ab4(this), false);
        }
        #endregion
        #region Пользовательские методы
        #region Статические методы доступа
        /// <summary>
        /// Возвращает сущность IXRARIX.REGRESSION_ACTION
        /// </summary>
        public static RegressionAction LoadByKey(bool f = true, Domain.Session s = null) {
            // Takes no key value: only the flag f and an optional session reach the loaders. With
            // s null, EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1 gets just the entity name and
            // f, and its result is cast through object to RegressionAction.
            if(s == null) return (RegressionAction)(object)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.REGRESSION_ACTION", f);
            // With a session, EntityLoader.a3d150697eda48e7a22563eaa05ab009 receives that session
            // first, then the same entity name and f. Both branches use a runtime-checked cast, so
            // a returned object of another type throws an invalid cast.
            return (RegressionAction)(object)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.REGRESSION_ACTION", f);
        }
        /// <summary>
        /// Возвращает сущность IXRARIX.REGRESSION_ACTION.
        /// </summary>
        public static RegressionAction LoadByKeyValue(object f, Domain.Session s = null) {
            // f is passed on unchanged as the value argument. Without a session, EntityCreator.osz
            // gets only the entity name and f.
            if(s == null) return (RegressionAction)(object)EntityCreator.osz("IXRARIX.REGRESSION_ACTION", f);
            // A supplied session routes the call to EntityFinder instead. The entity name literal
            // here must stay identical to the ones in the parameterless constructor, LoadByKey and
            // GenerateNumber.
            return (RegressionAction)(object)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.REGRESSION_ACTION", f);
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
