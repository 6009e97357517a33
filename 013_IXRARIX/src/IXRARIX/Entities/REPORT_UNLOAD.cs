/*
 * Defines the base batch report unload entity, bound to the IES.REPORT_UNLOAD data description. It
 * exposes typed accessors over the Fields dictionary, including a child collection of unload
 * items. Subclasses for specific report sources reuse the constructors and factory hooks, and they
 * extend the required-attribute path list with their own paths. Validation requires a save path
 * when results handling is 1. CollectUserQueryOperands can fetch the required attributes first. It
 * then walks the items and the subtype-specific sources, parses each non-empty lexem XML into user
 * query operands, and keeps one operand per name.
 */
using ZENDATRA.Entities;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Пакетная выгрузка отчета
    /// </summary>
    [global::System.Serializable()]
    public class REPORT_UNLOAD : IESDataObject
    {

        #region Собственные объекты

        /// <summary>
        /// Numeric codes for the ResultsHandling choice field. OnServer is an alias of _1 rather
        /// than its own value, so a check against either one matches the same records.
        /// </summary>
        public static class _ResultsHandling
        {
            public const int _0 = 0; // Сохранить в таблицу результатов
            public const int _1 = 1; // Сохранить файл в каталог с указанными параметрами
            public const int _2 = 2; // Отправить по почте
            public const int OnServer = _1; // the report unloads save the file in the folder on the server
            public const int InApi = 3; // to the web API's caller (or to the folder when a save path is given outside the API)
            public const int FromApiOnServer = 4; // to the caller, from the web API run on the server
        }

        #endregion

        #region Шаблоны OID-объектов
        /// <summary>
        /// Path-step templates built from the name constants below. GetRequiredAttributes uses them
        /// as fetch paths, and InternalValidate uses siaSavePath as the key for its error.
        /// </summary>
        public static readonly StepString siaReportUnloadID = new StepString(aReportUnloadID);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString siaSavePath = new StepString(aSavePath);
        public static readonly StepString siaFileName = new StepString(aFileName);
        public static readonly StepString sichResultsHandling = new StepString(chResultsHandling);
        public static readonly StepString sicReportUnloadItems = new StepString(cReportUnloadItems);
        #endregion

        #region Имена атрибутов и коллекций дочерних объектов (для вызова методов в стиле Fluent)
        /// <summary>
        /// Keys into Fields. Each must match an attribute or collection name in the data
        /// description, because the accessors below index Fields by these strings and cast the
        /// result.
        /// </summary>
        public const string aReportUnloadID = "ReportUnloadID";
        public const string aName = "Name";
        public const string aSavePath = "SavePath";
        public const string aFileName = "FileName";
        public const string chResultsHandling = "ResultsHandling";
        public const string cReportUnloadItems = "ReportUnloadItems";
        #endregion

        public const string ObjectDescription = "Пакетная выгрузка отчета";
        /// <summary>
        /// Entity name passed to the base constructor and to the static factories. Each subclass
        /// hides it with its own `new const`, so every class's factories resolve its own entity.
        /// </summary>
        public const string _Entity = "IES.REPORT_UNLOAD";

        #region Конструкторы, методы создания экземпляра класса

        /// <summary>
        /// Public constructor for this entity. Subclasses use the protected DataName overload
        /// instead, passing their own entity name.
        /// </summary>
        public REPORT_UNLOAD() : base(_Entity)
        {
        }

        protected REPORT_UNLOAD(string DataName) : base(DataName)
        {
        }

        protected REPORT_UNLOAD(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected REPORT_UNLOAD(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Framework factory hook for description-based loading. Every subclass overrides both
        /// KernelGetObject overloads with its own type, so the framework creates an object of the
        /// matching class.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new REPORT_UNLOAD(od, apartment, pkValue);
        }

        /// <summary>
        /// Создает и возвращает экземпляр класса
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            // Keeps the current DataName, so the new instance refers to the same entity
            // description as this one.
            return new REPORT_UNLOAD(this.DataName);
        }

        #endregion

        #region методы доступа к атрибутам
        /// <summary>
        ///Атрибут PK объекта 
        ///ID пакетной выгрузки 
        /// </summary>
        public GuidField ReportUnloadID
        {
            get { return (GuidField)Fields[aReportUnloadID]; }
        }

        /// <summary>
        ///   Тема пакетной выгрузки 
        /// </summary>
        public StringField Name
        {
            get { return (StringField)this.Fields[aName]; }
        }

        /// <summary>
        ///Каталог для сохранения 
        /// </summary>
        public StringField SavePath
        {
            get { return (StringField)Fields[aSavePath]; }
        }

        /// <summary>
        ///   Макрос для формирования имени файла 
        /// </summary>
        public StringField FileName
        {
            get { return (StringField)Fields[aFileName]; }
        }

        /// <summary>
        ///Выбор способа обработки результатов выгрузки (0-Сохранить в таблицу результатов, 1-Сохранить файл в каталог с указанными параметрами, 2-Отправить по почте)
        /// </summary>
        public ChoiceField ResultsHandling
        {
            // Values are the integer codes from _ResultsHandling. InternalValidate compares Value
            // directly with 1.
            get { return (ChoiceField)Fields[chResultsHandling]; }
        }
        #endregion

        #region методы доступа к дочерним объектам
        /// <summary>
        /// Дочерняя коллекция Элементы пакетной выгрузки 
        /// </summary>
        public GEst.Common.Collections.ChildList ReportUnloadItems
        {
            // Child unload items. CollectUserQueryOperands iterates this collection with an
            // explicit REPORT_UNLOAD_ITEM loop variable, so an element of any other type would
            // throw InvalidCastException there.
            get { return (GEst.Common.Collections.ChildList)(Fields[cReportUnloadItems]); }
        }
        /// <summary>
        /// Метод создания экземпляра класса "Пакетная выгрузка отчета"
        /// </summary>
        public new static REPORT_UNLOAD GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Without an apartment, the static BaseObject factory creates the object. With one,
            // the apartment's own factory is used. The result is cast to this class in both cases.
            if (apartment is null)
                return (REPORT_UNLOAD)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            return (REPORT_UNLOAD)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Метод загрузки экземпляра класса "Пакетная выгрузка отчета" по первичному ключу
        /// </summary>
        public new static REPORT_UNLOAD GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads an existing unload by primary key. The apartment choice works the same way as
            // in the overload above.
            if (apartment is null)
                return (REPORT_UNLOAD)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (REPORT_UNLOAD)apartment.GetInstance(_Entity, primaryKey);
        }

        #endregion

        protected override void Initialize()
        {
            base.Initialize();
            // New unloads default to mode 0. Because of this, SavePath is not demanded by
            // validation until the mode is switched to 1.
            ResultsHandling.Value = 0;
        }

        /// <summary>
        /// Defines no commands for the base entity. REPORT_UNLOAD_EXPORT and REPORT_UNLOAD_GENERIC
        /// override this to add the standard command set.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
        }

        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            var result = base.InternalValidate(context);
            // Only mode 1 (OnServer) requires SavePath. Modes 0, 2, 3 and 4 pass validation with
            // an empty path. The error is keyed by the SavePath step, on top of whatever errors
            // the base returned.
            if (ResultsHandling.Value == 1 && SavePath.IsNull)
                result[this, siaSavePath] = "Обязательное поле";
            return result;
        }

        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            // Subclasses call this first and append their own paths, so the list grows down the
            // inheritance chain.
            var result = base.GetRequiredAttributes(context);
            switch (context)
            {
                // Paths are added only for the ReportUnloadRequiredAttributes context. Any other
                // context gets the base list unchanged. The list covers every item attribute that
                // CollectUserQueryOperands reads, so a fetch loads them before parsing.
                case ReportUnloadRequiredAttributes x:
                    result.Add(siaName);
                    result.Add(siaSavePath);
                    result.Add(siaFileName);
                    result.Add(sichResultsHandling);
                    // Paths that start at the child collection load the named attribute on every
                    // unload item.
                    result.Add(new Path(sicReportUnloadItems, REPORT_UNLOAD_ITEM.siaCondition));
                    result.Add(new Path(sicReportUnloadItems, REPORT_UNLOAD_ITEM.siaGroupByPaths));
                    result.Add(new Path(sicReportUnloadItems, REPORT_UNLOAD_ITEM.sipEntities, ENTITIES.siaEntName));
                    result.Add(new Path(sicReportUnloadItems, REPORT_UNLOAD_ITEM.sipEntities, ENTITIES.sipSchema));
                    result.Add(new Path(sicReportUnloadItems, REPORT_UNLOAD_ITEM.siaRealReportID));
                    result.Add(new Path(sicReportUnloadItems, REPORT_UNLOAD_ITEM.siaRealCondition));
                    // Для дочерних из REPORT_UNLOAD_GR_ITEM и REPORT_UNLOAD_EXPORT_TABLE
                    result.Add(new Path(sicReportUnloadItems, new StepAs(REPORT_UNLOAD_GR_ITEM._Entity), REPORT_UNLOAD_GR_ITEM.sipGenericReportMainItem, GENERIC_REPORT_MAIN_ITEM.siaCondition));
                    // StepAs restricts the collection step to items of the named entity. This way,
                    // subtype-only links such as GenericReportMainItem or ExportTable are fetched
                    // only where they exist.
                    result.Add(new Path(sicReportUnloadItems, new StepAs(REPORT_UNLOAD_GR_ITEM._Entity), REPORT_UNLOAD_GR_ITEM.sipGenericReportMainItem, GENERIC_REPORT_MAIN_ITEM.siaSorting));
                    result.Add(new Path(sicReportUnloadItems, new StepAs(REPORT_UNLOAD_EXPORT_TABLE._Entity), REPORT_UNLOAD_EXPORT_TABLE.sipExportTable, EXPORT_TABLE.siaCondition));
                    result.Add(new Path(sicReportUnloadItems, new StepAs(REPORT_UNLOAD_EXPORT_TABLE._Entity), REPORT_UNLOAD_EXPORT_TABLE.sipExportTable, EXPORT_TABLE.siaSortAttributes));
                    result.Add(new Path(sicReportUnloadItems, new StepAs(REPORT_UNLOAD_EXPORT_TABLE._Entity), REPORT_UNLOAD_EXPORT_TABLE.sipExportTable, EXPORT_TABLE.siaGroupByPaths));
                    result.Add(new Path(sicReportUnloadItems, new StepAs(REPORT_UNLOAD_EXPORT_TABLE._Entity), REPORT_UNLOAD_EXPORT_TABLE.sipExportTable, EXPORT_TABLE.siaFileNameAttrs));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Собрать пользовательские операнды
        /// </summary>
        /// <param name="reportUnload">Объект пакетной выгрузки</param>
        /// <param name="process"></param>
        /// <param name="fetch">Поднимать объект?</param>
        /// <param name="userQueryOperands"></param>
        public static void CollectUserQueryOperands(RaldaVia.Common.Process process, out List<UserQueryOperand> userQueryOperands, bool fetch, REPORT_UNLOAD reportUnload = null)
        {
            // When no unload is passed, the process object is used. If that object is not a
            // REPORT_UNLOAD, the cast throws.
            if (reportUnload is null)
                reportUnload = (REPORT_UNLOAD)process.Object;
            if (fetch)
            {
                // GetRequiredAttributes is virtual, so the concrete subclass's list is used. This
                // loads fields such as ExportData or GenericReportMain before the type switch
                // below reads them.
                reportUnload.FetchAttributes = reportUnload.GetRequiredAttributes(new ReportUnloadRequiredAttributes());
                reportUnload.Fetch();
            }
            // Operands from every source collect here, and duplicates are allowed. Names are made
            // unique only at the end.
            var operands = new List<UserQueryOperand>();
            // The common item attributes, Condition and GroupByPaths, are parsed for every item.
            // Empty values are skipped.
            foreach (REPORT_UNLOAD_ITEM item in reportUnload.ReportUnloadItems)
            {
                // Общие атрибуты
                if (!item.Condition.IsEmpty)
                    UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(item.Condition.Value), operands);
                if (!item.GroupByPaths.IsEmpty)
                    UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(item.GroupByPaths.Value), operands);
                // Items of a type not listed here contribute only the common attributes above.
                switch (item)
                {
                    // Adds the linked generic report main item's condition and sorting, each only
                    // when non-empty.
                    case REPORT_UNLOAD_GR_ITEM x:
                        GENERIC_REPORT_MAIN_ITEM reportMainItem = x.GenericReportMainItem;
                        if (!reportMainItem.Condition.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(reportMainItem.Condition.Value), operands);
                        if (!reportMainItem.Sorting.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(reportMainItem.Sorting.Value), operands);
                        break;
                    // Adds the linked export table's condition, sort attributes, group-by paths
                    // and file-name attributes, each only when non-empty.
                    case REPORT_UNLOAD_EXPORT_TABLE x:
                        EXPORT_TABLE exportTable = x.ExportTable;
                        if (!exportTable.Condition.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(exportTable.Condition.Value), operands);
                        if (!exportTable.SortAttributes.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(exportTable.SortAttributes.Value), operands);
                        if (!exportTable.GroupByPaths.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(exportTable.GroupByPaths.Value), operands);
                        if (!exportTable.FileNameAttrs.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(exportTable.FileNameAttrs.Value), operands);
                        break;
                }
            }
            // Adds operands from the source specific to the unload's concrete type. A plain
            // REPORT_UNLOAD matches no case and keeps only the item operands.
            switch (reportUnload)
            {
                // Starts from the operands in the report's default group. The unload's own
                // Condition replaces the report's filter. For example, when Condition is empty the
                // report filter is parsed instead, and when that filter is also null nothing more
                // is added.
                case REPORT_UNLOAD_SIMPLE x:
                    var ops = GEst.Report.ReportHelper.GetUserQueryOperandsFromDefaultGroup(x.Report, process);
                    var lexem = x.Condition.IsEmpty ? GEst.Report.ReportHelper.GetFilterValue(x.Report) : LexemProcessor.ParseXml(x.Condition.Value);
                    if (lexem is not null)
                        UserQueryOperand.CollectUserQueryOperands(lexem, ops);
                    operands.AddRange(ops);
                    break;
                // Starts from the generic report's values. For each generic item, its own
                // Condition takes precedence, and the main item's condition is used only when the
                // item's is empty. These conditions were already parsed in the item loop, and the
                // resulting repeats collapse by name at the end.
                case REPORT_UNLOAD_GENERIC x:
                    var genericOperands = GENERIC_REPORT_MAIN.CollectUCOValues(x.GenericReportMain, false);
                    foreach (REPORT_UNLOAD_GR_ITEM item in x.ReportUnloadItems.OfType<REPORT_UNLOAD_GR_ITEM>())
                    {
                        if (!item.Condition.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(item.Condition.Value), genericOperands);
                        else if (!item.GenericReportMainItem.Condition.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(item.GenericReportMainItem.Condition.Value), genericOperands);
                    }
                    operands.AddRange(genericOperands);
                    break;
                // Export table conditions are gathered into a separate list with the same
                // precedence: the item's Condition first, then the table's.
                case REPORT_UNLOAD_EXPORT x:
                    var uqoExportTables = new List<UserQueryOperand>();
                    foreach (REPORT_UNLOAD_EXPORT_TABLE item in x.ReportUnloadItems.OfType<REPORT_UNLOAD_EXPORT_TABLE>())
                    {
                        if (!item.Condition.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(item.Condition.Value), uqoExportTables);
                        else if (!item.ExportTable.Condition.IsEmpty)
                            UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(item.ExportTable.Condition.Value), uqoExportTables);
                    }
                    // An empty dictionary is set under RESOLVED_USER_QUERIES on the process before
                    // EXPORT_DATA gathers its own operands for the linked export setting.
                    process.SetParameterValue("RESOLVED_USER_QUERIES", new Dictionary<string, ILexem>());
                    EXPORT_DATA.CollectUserQueryOperands(process, out var operands1, x.ExportData);
                    // The table operands are added before the export-data operands. If a name
                    // occurs in both, the export-data operand is the one kept after deduplication.
                    operands.AddRange(uqoExportTables);
                    operands.AddRange(operands1);
                    break;
                // Adds the XML report's condition, file-name lexem and number group, each only
                // when non-empty.
                case REPORT_UNLOAD_XML x:
                    var xmlReport = x.XmlReport;
                    if (!xmlReport.XMLCondition.IsEmpty)
                        UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(xmlReport.XMLCondition.Value), operands);
                    if (!xmlReport.FileNameLexem.IsEmpty)
                        UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(xmlReport.FileNameLexem.Value), operands);
                    if (!xmlReport.NumberGroup.IsEmpty)
                        UserQueryOperand.CollectUserQueryOperands(LexemProcessor.ParseXml(xmlReport.NumberGroup.Value), operands);
                    break;
            }
            // Deduplicates by Name with the default case-sensitive string comparison. A later
            // operand overwrites an earlier one, so for [A from an item, B, A from the report],
            // the result holds B and the report's A.
            var distincted = new Dictionary<string, UserQueryOperand>();
            foreach (var op in operands)
                distincted[op.Name] = op;
            userQueryOperands = distincted.Values.ToList();
        }
    }
}
