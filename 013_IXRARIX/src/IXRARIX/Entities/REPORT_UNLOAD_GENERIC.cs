/*
 * Specializes the batch unload for the report generator, bound to IES.REPORT_UNLOAD_GENERIC. It
 * exposes the linked GENERIC_REPORT_MAIN and extends the required-attribute list with deep paths
 * through that main setting: its templates and their parameter values, its items' conditions and
 * enabled flags, and, for each generic report, the generator group definitions and generator
 * parameters. These fields are loaded before REPORT_UNLOAD.CollectUserQueryOperands builds the
 * generic operands from them. Like the export unload, it defines the standard command set.
 */
using GEst;
using GEst.Common;
using GEst.Expression;
using System.Runtime.Serialization;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Пакетная выгрузка из генератора отчетов
    /// </summary>
    [global::System.Serializable()]
    public class REPORT_UNLOAD_GENERIC : REPORT_UNLOAD
    {
        #region Собственные объекты
        /// <summary>
        /// Step template for the GenericReportMain link, which is the root of most paths added in
        /// GetRequiredAttributes.
        /// </summary>
        public static readonly StepString sipGenericReportMain = new StepString(pGenericReportMain);
        #endregion

        public const string pGenericReportMain = "GenericReportMain";
        /// <summary>
        /// Пакетная выгрузка из генератора отчетов
        /// </summary>
        public const string ObjectDescription = "Пакетная выгрузка из генератора отчетов";
        /// <summary>
        /// Hides the base entity name, so this class's constructors and factories resolve
        /// IES.REPORT_UNLOAD_GENERIC.
        /// </summary>
        public new const string _Entity = "IES.REPORT_UNLOAD_GENERIC";

        #region Конструкторы, методы создания экземпляра класса

        /// <summary>
        /// Goes through the base DataName constructor with this entity name.
        /// </summary>
        public REPORT_UNLOAD_GENERIC() : base(_Entity)
        {
        }

        protected REPORT_UNLOAD_GENERIC(string DataName) : base(DataName)
        {
        }

        protected REPORT_UNLOAD_GENERIC(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected REPORT_UNLOAD_GENERIC(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Returns this subclass so loaded objects match the generic case in
        /// REPORT_UNLOAD.CollectUserQueryOperands.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new REPORT_UNLOAD_GENERIC(od, apartment, pkValue);
        }

        /// <summary>
        /// Создает и возвращает экземпляр класса
        /// </summary>
        /// <returns></returns>
        protected override BaseObject KernelGetObject()
        {
            return new REPORT_UNLOAD_GENERIC(this.DataName);
        }

        #endregion

        #region методы доступа к атрибутам
        /// <summary>
        /// The getter casts the field's Value to GENERIC_REPORT_MAIN. CollectUserQueryOperands
        /// passes this object to GENERIC_REPORT_MAIN.CollectUCOValues.
        /// </summary>
        public GENERIC_REPORT_MAIN GenericReportMain
        {
            get { return (GENERIC_REPORT_MAIN)Fields[pGenericReportMain].Value; }
            set { Fields[pGenericReportMain].Value = value; }
        }
        #endregion

        /// <summary>
        /// Метод создания экземпляра класса "Пакетная выгрузка из генератора отчетов"
        /// </summary>
        public new static REPORT_UNLOAD_GENERIC GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // Same apartment-or-static factory choice as the base class, cast to this type.
            if (apartment is null)
                return (REPORT_UNLOAD_GENERIC)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            return (REPORT_UNLOAD_GENERIC)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Метод загрузки экземпляра класса "Пакетная выгрузка из генератора отчетов" по первичному ключу
        /// </summary>
        public new static REPORT_UNLOAD_GENERIC GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment is null)
                return (REPORT_UNLOAD_GENERIC)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (REPORT_UNLOAD_GENERIC)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Paths are appended only in the ReportUnloadRequiredAttributes context, after the base
        /// item paths.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            var result = base.GetRequiredAttributes(context);
            switch (context)
            {
                case ReportUnloadRequiredAttributes c:
                    // Loads the main item link on generic items only, which the StepAs selects.
                    // The later per-item condition fallback reads from it.
                    result.Add(new Path(sicReportUnloadItems, new StepAs(REPORT_UNLOAD_GR_ITEM._Entity), REPORT_UNLOAD_GR_ITEM.sipGenericReportMainItem));
                    // Step.All loads every attribute of each report template in the main setting.
                    result.Add(new Path(sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportTemplates, Step.All));
                    // Conditions and enabled flags of the main setting's items are loaded next.
                    result.Add(new Path(sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaCondition));
                    result.Add(new Path(sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaIsEnabled));
                    // Parameter values of each template's lexem parameters.
                    result.Add(new Path(sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportTemplates, GENERIC_REPORT_TEMPLATE.sicGenericTemplateParameters, LEXEM_PARAMETER.siaParamValue));
                    // Follows each item's generic report through its generator links to the common
                    // generator's groups. StepAs limits this path to group-by groups, and the next
                    // path to static groups, so each reads only the attribute its type has.
                    result.Add(new Path(sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new StepAs("RaldaVia.GENERIC_REPORT_GROUPBY"), GENERIC_REPORT_GROUPBY.siaGroupByPaths));
                    result.Add(new Path(sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new StepAs("RaldaVia.STATIC_GROUPS"), STATIC_GROUPS.siaCondition));
                    // Value and MakeUser of each generator parameter of the linked generic
                    // reports.
                    result.Add(new Path(sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaValue));
                    result.Add(new Path(sipGenericReportMain, GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaMakeUser));
                    break;
            }
            return result;
        }

        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // When no target object is passed, the standard commands are built for this unload
            // itself.
            RaldaViaDataObject.CreateStandardCommands(collection, bo ?? this, context, requestType);
        }
    }
}
