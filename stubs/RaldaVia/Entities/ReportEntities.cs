// Stand-ins for the framework's report entities (RaldaVia.Entities: simple, XML and generator reports, data
// exports, extra UI commands, report menu items, and their parts and roles) that the IES report unloads (013)
// point at or derive from. The report engine is not rebuilt: these keep their fields like any entity.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class BaseReport : RaldaViaDataObject
	{
		public const string ObjectDescription = "Базовый отчет";
		public const string _Entity = "RaldaVia.BASE_REPORT";

		public BaseReport() : base(_Entity) { }
		protected BaseReport(string DataName) : base(DataName) { }
		protected BaseReport(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected BaseReport(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new BaseReport(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new BaseReport(DataName); }

		public const string cAccess = "Access";
		public static readonly StepString sicAccess = new StepString(cAccess);
		public ChildList Access { get { return (ChildList)Fields[cAccess]; } }
	}

	[Serializable]
	public partial class Report : BaseReport
	{
		public const string ObjectDescription = "Отчет";
		public const string _Entity = "RaldaVia.REPORT";

		public Report() : base(_Entity) { }
		protected Report(string DataName) : base(DataName) { }
		protected Report(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected Report(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new Report(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new Report(DataName); }

		public const string pEntityID = "EntityID";
		public static readonly StepString sipEntityID = new StepString(pEntityID);
		public ENTITIES EntityID { get { return (ENTITIES)Fields[pEntityID].Value; } set { Fields[pEntityID].Value = value; } }

		public const string cFileGroups = "FileGroups";
		public static readonly StepString sicFileGroups = new StepString(cFileGroups);
		public ChildList FileGroups { get { return (ChildList)Fields[cFileGroups]; } }

		public const string aFilterValue = "FilterValue";
		public static readonly StepString siaFilterValue = new StepString(aFilterValue);
		public StringField FilterValue { get { return (StringField)Fields[aFilterValue]; } }
	}

	[Serializable]
	public partial class ReportFileGroup : RaldaViaDataObject
	{
		public const string ObjectDescription = "Группа файлов отчета";
		public const string _Entity = "RaldaVia.REPORT_FILE_GROUP";

		public ReportFileGroup() : base(_Entity) { }
		protected ReportFileGroup(string DataName) : base(DataName) { }
		protected ReportFileGroup(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ReportFileGroup(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ReportFileGroup(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ReportFileGroup(DataName); }

		public const string pReport = "Report";
		public static readonly StepString sipReport = new StepString(pReport);
		public Report Report { get { return (Report)Fields[pReport].Value; } set { Fields[pReport].Value = value; } }

		public const string cFiles = "Files";
		public static readonly StepString sicFiles = new StepString(cFiles);
		public ChildList Files { get { return (ChildList)Fields[cFiles]; } }
	}

	[Serializable]
	public partial class ReportFile : RaldaViaDataObject
	{
		public const string ObjectDescription = "Файл отчета";
		public const string _Entity = "RaldaVia.REPORT_FILE";

		public ReportFile() : base(_Entity) { }
		protected ReportFile(string DataName) : base(DataName) { }
		protected ReportFile(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ReportFile(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ReportFile(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ReportFile(DataName); }

		public const string pReportFileGroup = "ReportFileGroup";
		public static readonly StepString sipReportFileGroup = new StepString(pReportFileGroup);
		public ReportFileGroup ReportFileGroup { get { return (ReportFileGroup)Fields[pReportFileGroup].Value; } set { Fields[pReportFileGroup].Value = value; } }

		public const string cParameters = "Parameters";
		public static readonly StepString sicParameters = new StepString(cParameters);
		public ChildList Parameters { get { return (ChildList)Fields[cParameters]; } }
	}

	[Serializable]
	public partial class ReportRole : RaldaViaDataObject
	{
		public const string ObjectDescription = "Доступ к отчету";
		public const string _Entity = "RaldaVia.REPORT_ROLE";

		public ReportRole() : base(_Entity) { }
		protected ReportRole(string DataName) : base(DataName) { }
		protected ReportRole(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ReportRole(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ReportRole(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ReportRole(DataName); }

		public const string pBaseReport = "BaseReport";
		public static readonly StepString sipBaseReport = new StepString(pBaseReport);
		public BaseReport BaseReport { get { return (BaseReport)Fields[pBaseReport].Value; } set { Fields[pBaseReport].Value = value; } }

		public const string pRoleID = "RoleID";
		public static readonly StepString sipRoleID = new StepString(pRoleID);
		public ParentField RoleID { get { return (ParentField)Fields[pRoleID]; } }
	}

	[Serializable]
	public partial class XML_REPORT : RaldaViaDataObject
	{
		public const string ObjectDescription = "XML-отчет";
		public const string _Entity = "RaldaVia.XML_REPORT";

		public XML_REPORT() : base(_Entity) { }
		protected XML_REPORT(string DataName) : base(DataName) { }
		protected XML_REPORT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected XML_REPORT(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new XML_REPORT(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new XML_REPORT(DataName); }

		public const string aXMLCondition = "XMLCondition";
		public static readonly StepString siaXMLCondition = new StepString(aXMLCondition);
		public StringField XMLCondition { get { return (StringField)Fields[aXMLCondition]; } }

		public const string aFileNameLexem = "FileNameLexem";
		public static readonly StepString siaFileNameLexem = new StepString(aFileNameLexem);
		public StringField FileNameLexem { get { return (StringField)Fields[aFileNameLexem]; } }

		public const string aNumberGroup = "NumberGroup";
		public static readonly StepString siaNumberGroup = new StepString(aNumberGroup);
		public StringField NumberGroup { get { return (StringField)Fields[aNumberGroup]; } }

		public const string aIsOpen = "IsOpen";
		public static readonly StepString siaIsOpen = new StepString(aIsOpen);
		public BoolField IsOpen { get { return (BoolField)Fields[aIsOpen]; } }

		public const string cXmlReportRoles = "XmlReportRoles";
		public static readonly StepString sicXmlReportRoles = new StepString(cXmlReportRoles);
		public ChildList XmlReportRoles { get { return (ChildList)Fields[cXmlReportRoles]; } }

		public const string cXmlReportTemplates = "XmlReportTemplates";
		public static readonly StepString sicXmlReportTemplates = new StepString(cXmlReportTemplates);
		public ChildList XmlReportTemplates { get { return (ChildList)Fields[cXmlReportTemplates]; } }

		public const string cXmlReportResults = "XmlReportResults";
		public static readonly StepString sicXmlReportResults = new StepString(cXmlReportResults);
		public ChildList XmlReportResults { get { return (ChildList)Fields[cXmlReportResults]; } }
	}

	[Serializable]
	public partial class XML_REPORT_ROLE : RaldaViaDataObject
	{
		public const string ObjectDescription = "Роль XML-отчета";
		public const string _Entity = "RaldaVia.XML_REPORT_ROLE";

		public XML_REPORT_ROLE() : base(_Entity) { }
		protected XML_REPORT_ROLE(string DataName) : base(DataName) { }
		protected XML_REPORT_ROLE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected XML_REPORT_ROLE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new XML_REPORT_ROLE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new XML_REPORT_ROLE(DataName); }

		public const string pXmlReport = "XmlReport";
		public static readonly StepString sipXmlReport = new StepString(pXmlReport);
		public XML_REPORT XmlReport { get { return (XML_REPORT)Fields[pXmlReport].Value; } set { Fields[pXmlReport].Value = value; } }

		public const string pRoles = "Roles";
		public static readonly StepString sipRoles = new StepString(pRoles);
		public ParentField Roles { get { return (ParentField)Fields[pRoles]; } }
	}

	[Serializable]
	public partial class GENERIC_REPORT_MAIN : RaldaViaDataObject
	{
		public const string ObjectDescription = "Отчет генератора отчетов";
		public const string _Entity = "RaldaVia.GENERIC_REPORT_MAIN";

		public GENERIC_REPORT_MAIN() : base(_Entity) { }
		protected GENERIC_REPORT_MAIN(string DataName) : base(DataName) { }
		protected GENERIC_REPORT_MAIN(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERIC_REPORT_MAIN(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GENERIC_REPORT_MAIN(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GENERIC_REPORT_MAIN(DataName); }

		public const string chName = "Name";
		public static readonly StepString sichName = new StepString(chName);
		public ChoiceField Name { get { return (ChoiceField)Fields[chName]; } }

		public const string cGenericReportMainItems = "GenericReportMainItems";
		public static readonly StepString sicGenericReportMainItems = new StepString(cGenericReportMainItems);
		public ChildList GenericReportMainItems { get { return (ChildList)Fields[cGenericReportMainItems]; } }

		public const string cGenericReportTemplates = "GenericReportTemplates";
		public static readonly StepString sicGenericReportTemplates = new StepString(cGenericReportTemplates);
		public ChildList GenericReportTemplates { get { return (ChildList)Fields[cGenericReportTemplates]; } }

		public const string cGenericReportRights = "GenericReportRights";
		public static readonly StepString sicGenericReportRights = new StepString(cGenericReportRights);
		public ChildList GenericReportRights { get { return (ChildList)Fields[cGenericReportRights]; } }
	}

	[Serializable]
	public partial class GENERIC_REPORT_MAIN_ITEM : RaldaViaDataObject
	{
		public const string ObjectDescription = "Элемент отчета генератора отчетов";
		public const string _Entity = "RaldaVia.GENERIC_REPORT_MAIN_ITEM";

		public GENERIC_REPORT_MAIN_ITEM() : base(_Entity) { }
		protected GENERIC_REPORT_MAIN_ITEM(string DataName) : base(DataName) { }
		protected GENERIC_REPORT_MAIN_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERIC_REPORT_MAIN_ITEM(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GENERIC_REPORT_MAIN_ITEM(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GENERIC_REPORT_MAIN_ITEM(DataName); }

		public const string pGenericReportMain = "GenericReportMain";
		public static readonly StepString sipGenericReportMain = new StepString(pGenericReportMain);
		public GENERIC_REPORT_MAIN GenericReportMain { get { return (GENERIC_REPORT_MAIN)Fields[pGenericReportMain].Value; } set { Fields[pGenericReportMain].Value = value; } }

		public const string aCondition = "Condition";
		public static readonly StepString siaCondition = new StepString(aCondition);
		public StringField Condition { get { return (StringField)Fields[aCondition]; } }

		public const string aSorting = "Sorting";
		public static readonly StepString siaSorting = new StepString(aSorting);
		public StringField Sorting { get { return (StringField)Fields[aSorting]; } }

		public const string aIsEnabled = "IsEnabled";
		public static readonly StepString siaIsEnabled = new StepString(aIsEnabled);
		public BoolField IsEnabled { get { return (BoolField)Fields[aIsEnabled]; } }

		public const string aLinkName = "LinkName";
		public static readonly StepString siaLinkName = new StepString(aLinkName);
		public StringField LinkName { get { return (StringField)Fields[aLinkName]; } }

		public const string pGenericReport = "GenericReport";
		public static readonly StepString sipGenericReport = new StepString(pGenericReport);
		public GENERIC_REPORT GenericReport { get { return (GENERIC_REPORT)Fields[pGenericReport].Value; } set { Fields[pGenericReport].Value = value; } }
	}

	[Serializable]
	public partial class GENERIC_REPORT_RIGHTS : RaldaViaDataObject
	{
		public const string ObjectDescription = "Права на отчет генератора отчетов";
		public const string _Entity = "RaldaVia.GENERIC_REPORT_RIGHTS";

		public GENERIC_REPORT_RIGHTS() : base(_Entity) { }
		protected GENERIC_REPORT_RIGHTS(string DataName) : base(DataName) { }
		protected GENERIC_REPORT_RIGHTS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERIC_REPORT_RIGHTS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GENERIC_REPORT_RIGHTS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GENERIC_REPORT_RIGHTS(DataName); }

		public const string pGenericReportMain = "GenericReportMain";
		public static readonly StepString sipGenericReportMain = new StepString(pGenericReportMain);
		public GENERIC_REPORT_MAIN GenericReportMain { get { return (GENERIC_REPORT_MAIN)Fields[pGenericReportMain].Value; } set { Fields[pGenericReportMain].Value = value; } }

		public const string pRoles = "Roles";
		public static readonly StepString sipRoles = new StepString(pRoles);
		public ParentField Roles { get { return (ParentField)Fields[pRoles]; } }
	}

	[Serializable]
	public partial class GENERIC_REPORT_TEMPLATE : FILE
	{
		public const string ObjectDescription = "Шаблон отчета генератора отчетов";
		public const string _Entity = "RaldaVia.GENERIC_REPORT_TEMPLATE";

		public GENERIC_REPORT_TEMPLATE() : base(_Entity) { }
		protected GENERIC_REPORT_TEMPLATE(string DataName) : base(DataName) { }
		protected GENERIC_REPORT_TEMPLATE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERIC_REPORT_TEMPLATE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GENERIC_REPORT_TEMPLATE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GENERIC_REPORT_TEMPLATE(DataName); }

		public const string pGenericReportMain = "GenericReportMain";
		public static readonly StepString sipGenericReportMain = new StepString(pGenericReportMain);
		public GENERIC_REPORT_MAIN GenericReportMain { get { return (GENERIC_REPORT_MAIN)Fields[pGenericReportMain].Value; } set { Fields[pGenericReportMain].Value = value; } }

		public const string cGenericTemplateParameters = "GenericTemplateParameters";
		public static readonly StepString sicGenericTemplateParameters = new StepString(cGenericTemplateParameters);
		public ChildList GenericTemplateParameters { get { return (ChildList)Fields[cGenericTemplateParameters]; } }
	}

	[Serializable]
	public partial class GENERIC_REPORT : RaldaViaDataObject
	{
		public const string ObjectDescription = "Генератор отчета";
		public const string _Entity = "RaldaVia.GENERIC_REPORT";

		public GENERIC_REPORT() : base(_Entity) { }
		protected GENERIC_REPORT(string DataName) : base(DataName) { }
		protected GENERIC_REPORT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERIC_REPORT(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GENERIC_REPORT(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GENERIC_REPORT(DataName); }

		public const string cGeneratorLinks = "GeneratorLinks";
		public static readonly StepString sicGeneratorLinks = new StepString(cGeneratorLinks);
		public ChildList GeneratorLinks { get { return (ChildList)Fields[cGeneratorLinks]; } }

		public const string cGeneratorParams = "GeneratorParams";
		public static readonly StepString sicGeneratorParams = new StepString(cGeneratorParams);
		public ChildList GeneratorParams { get { return (ChildList)Fields[cGeneratorParams]; } }
	}

	[Serializable]
	public partial class GENERATOR_LINK : RaldaViaDataObject
	{
		public const string ObjectDescription = "Связь генератора";
		public const string _Entity = "RaldaVia.GENERATOR_LINK";

		public GENERATOR_LINK() : base(_Entity) { }
		protected GENERATOR_LINK(string DataName) : base(DataName) { }
		protected GENERATOR_LINK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERATOR_LINK(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GENERATOR_LINK(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GENERATOR_LINK(DataName); }

		public const string pGenericReport = "GenericReport";
		public static readonly StepString sipGenericReport = new StepString(pGenericReport);
		public GENERIC_REPORT GenericReport { get { return (GENERIC_REPORT)Fields[pGenericReport].Value; } set { Fields[pGenericReport].Value = value; } }

		public const string pGrCommonGenerator = "GrCommonGenerator";
		public static readonly StepString sipGrCommonGenerator = new StepString(pGrCommonGenerator);
		public GR_COMMON_GENERATOR GrCommonGenerator { get { return (GR_COMMON_GENERATOR)Fields[pGrCommonGenerator].Value; } set { Fields[pGrCommonGenerator].Value = value; } }
	}

	[Serializable]
	public partial class GR_COMMON_GENERATOR : RaldaViaDataObject
	{
		public const string ObjectDescription = "Общий генератор";
		public const string _Entity = "RaldaVia.GR_COMMON_GENERATOR";

		public GR_COMMON_GENERATOR() : base(_Entity) { }
		protected GR_COMMON_GENERATOR(string DataName) : base(DataName) { }
		protected GR_COMMON_GENERATOR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GR_COMMON_GENERATOR(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GR_COMMON_GENERATOR(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GR_COMMON_GENERATOR(DataName); }

		public const string cGenericReportGroups = "GenericReportGroups";
		public static readonly StepString sicGenericReportGroups = new StepString(cGenericReportGroups);
		public ChildList GenericReportGroups { get { return (ChildList)Fields[cGenericReportGroups]; } }
	}

	[Serializable]
	public partial class GENERIC_REPORT_GROUPBY : GENERIC_REPORT_GROUP
	{
		public const string ObjectDescription = "Группировка генератора";
		public const string _Entity = "RaldaVia.GENERIC_REPORT_GROUPBY";

		public GENERIC_REPORT_GROUPBY() : base(_Entity) { }
		protected GENERIC_REPORT_GROUPBY(string DataName) : base(DataName) { }
		protected GENERIC_REPORT_GROUPBY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERIC_REPORT_GROUPBY(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GENERIC_REPORT_GROUPBY(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GENERIC_REPORT_GROUPBY(DataName); }

		public const string pGrCommonGenerator = "GrCommonGenerator";
		public static readonly StepString sipGrCommonGenerator = new StepString(pGrCommonGenerator);
		public GR_COMMON_GENERATOR GrCommonGenerator { get { return (GR_COMMON_GENERATOR)Fields[pGrCommonGenerator].Value; } set { Fields[pGrCommonGenerator].Value = value; } }

		public const string aGroupByPaths = "GroupByPaths";
		public static readonly StepString siaGroupByPaths = new StepString(aGroupByPaths);
		public StringField GroupByPaths { get { return (StringField)Fields[aGroupByPaths]; } }
	}

	[Serializable]
	public partial class STATIC_GROUPS : GENERIC_REPORT_GROUP
	{
		public const string ObjectDescription = "Статическая группа генератора";
		public const string _Entity = "RaldaVia.STATIC_GROUPS";

		public STATIC_GROUPS() : base(_Entity) { }
		protected STATIC_GROUPS(string DataName) : base(DataName) { }
		protected STATIC_GROUPS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected STATIC_GROUPS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new STATIC_GROUPS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new STATIC_GROUPS(DataName); }

		public const string pGrCommonGenerator = "GrCommonGenerator";
		public static readonly StepString sipGrCommonGenerator = new StepString(pGrCommonGenerator);
		public GR_COMMON_GENERATOR GrCommonGenerator { get { return (GR_COMMON_GENERATOR)Fields[pGrCommonGenerator].Value; } set { Fields[pGrCommonGenerator].Value = value; } }

		public const string aCondition = "Condition";
		public static readonly StepString siaCondition = new StepString(aCondition);
		public StringField Condition { get { return (StringField)Fields[aCondition]; } }
	}

	[Serializable]
	public partial class GENERATOR_PARAMS : RaldaViaDataObject
	{
		public const string ObjectDescription = "Параметр генератора";
		public const string _Entity = "RaldaVia.GENERATOR_PARAMS";

		public GENERATOR_PARAMS() : base(_Entity) { }
		protected GENERATOR_PARAMS(string DataName) : base(DataName) { }
		protected GENERATOR_PARAMS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERATOR_PARAMS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GENERATOR_PARAMS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GENERATOR_PARAMS(DataName); }

		public const string pGenericReport = "GenericReport";
		public static readonly StepString sipGenericReport = new StepString(pGenericReport);
		public GENERIC_REPORT GenericReport { get { return (GENERIC_REPORT)Fields[pGenericReport].Value; } set { Fields[pGenericReport].Value = value; } }

		public const string aValue = "Value";
		public static readonly StepString siaValue = new StepString(aValue);
		public StringField Value { get { return (StringField)Fields[aValue]; } }

		public const string aMakeUser = "MakeUser";
		public static readonly StepString siaMakeUser = new StepString(aMakeUser);
		public BoolField MakeUser { get { return (BoolField)Fields[aMakeUser]; } }
	}

	[Serializable]
	public partial class GENERIC_REPORT_FILE : FILE
	{
		public const string ObjectDescription = "Файл отчета генератора отчетов";
		public const string _Entity = "RaldaVia.GENERIC_REPORT_FILE";

		public GENERIC_REPORT_FILE() : base(_Entity) { }
		protected GENERIC_REPORT_FILE(string DataName) : base(DataName) { }
		protected GENERIC_REPORT_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERIC_REPORT_FILE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new GENERIC_REPORT_FILE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new GENERIC_REPORT_FILE(DataName); }
	}

	[Serializable]
	public partial class EXPORT_DATA : RaldaViaDataObject
	{
		public const string ObjectDescription = "Выгрузка данных";
		public const string _Entity = "RaldaVia.EXPORT_DATA";

		public EXPORT_DATA() : base(_Entity) { }
		protected EXPORT_DATA(string DataName) : base(DataName) { }
		protected EXPORT_DATA(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected EXPORT_DATA(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new EXPORT_DATA(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new EXPORT_DATA(DataName); }

		public const string cExportTables = "ExportTables";
		public static readonly StepString sicExportTables = new StepString(cExportTables);
		public ChildList ExportTables { get { return (ChildList)Fields[cExportTables]; } }

		public const string cExportDataRoles = "ExportDataRoles";
		public static readonly StepString sicExportDataRoles = new StepString(cExportDataRoles);
		public ChildList ExportDataRoles { get { return (ChildList)Fields[cExportDataRoles]; } }

		public const string aParameters = "Parameters";
		public static readonly StepString siaParameters = new StepString(aParameters);
		public StringField Parameters { get { return (StringField)Fields[aParameters]; } }

		public const string aIsOpen = "IsOpen";
		public static readonly StepString siaIsOpen = new StepString(aIsOpen);
		public BoolField IsOpen { get { return (BoolField)Fields[aIsOpen]; } }
	}

	[Serializable]
	public partial class EXPORT_DATA_ROLE : RaldaViaDataObject
	{
		public const string ObjectDescription = "Роль выгрузки данных";
		public const string _Entity = "RaldaVia.EXPORT_DATA_ROLE";

		public EXPORT_DATA_ROLE() : base(_Entity) { }
		protected EXPORT_DATA_ROLE(string DataName) : base(DataName) { }
		protected EXPORT_DATA_ROLE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected EXPORT_DATA_ROLE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new EXPORT_DATA_ROLE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new EXPORT_DATA_ROLE(DataName); }

		public const string pExportData = "ExportData";
		public static readonly StepString sipExportData = new StepString(pExportData);
		public EXPORT_DATA ExportData { get { return (EXPORT_DATA)Fields[pExportData].Value; } set { Fields[pExportData].Value = value; } }

		public const string pRoles = "Roles";
		public static readonly StepString sipRoles = new StepString(pRoles);
		public ParentField Roles { get { return (ParentField)Fields[pRoles]; } }
	}

	[Serializable]
	public partial class EXPORT_TABLE : RaldaViaDataObject
	{
		public const string ObjectDescription = "Таблица выгрузки данных";
		public const string _Entity = "RaldaVia.EXPORT_TABLE";

		public EXPORT_TABLE() : base(_Entity) { }
		protected EXPORT_TABLE(string DataName) : base(DataName) { }
		protected EXPORT_TABLE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected EXPORT_TABLE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new EXPORT_TABLE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new EXPORT_TABLE(DataName); }

		public const string pExportData = "ExportData";
		public static readonly StepString sipExportData = new StepString(pExportData);
		public EXPORT_DATA ExportData { get { return (EXPORT_DATA)Fields[pExportData].Value; } set { Fields[pExportData].Value = value; } }

		public const string pExportTable = "ExportTable";
		public static readonly StepString sipExportTable = new StepString(pExportTable);
		public EXPORT_TABLE ExportTable { get { return (EXPORT_TABLE)Fields[pExportTable].Value; } set { Fields[pExportTable].Value = value; } }

		public const string cExportColumns = "ExportColumns";
		public static readonly StepString sicExportColumns = new StepString(cExportColumns);
		public ChildList ExportColumns { get { return (ChildList)Fields[cExportColumns]; } }

		public const string aCondition = "Condition";
		public static readonly StepString siaCondition = new StepString(aCondition);
		public StringField Condition { get { return (StringField)Fields[aCondition]; } }

		public const string aSortAttributes = "SortAttributes";
		public static readonly StepString siaSortAttributes = new StepString(aSortAttributes);
		public StringField SortAttributes { get { return (StringField)Fields[aSortAttributes]; } }

		public const string aGroupByPaths = "GroupByPaths";
		public static readonly StepString siaGroupByPaths = new StepString(aGroupByPaths);
		public StringField GroupByPaths { get { return (StringField)Fields[aGroupByPaths]; } }

		public const string aFileNameAttrs = "FileNameAttrs";
		public static readonly StepString siaFileNameAttrs = new StepString(aFileNameAttrs);
		public StringField FileNameAttrs { get { return (StringField)Fields[aFileNameAttrs]; } }
	}

	[Serializable]
	public partial class EXTRA_UI_COMMAND : RaldaViaDataObject
	{
		public const string ObjectDescription = "Дополнительная команда интерфейса";
		public const string _Entity = "RaldaVia.EXTRA_UI_COMMAND";

		public EXTRA_UI_COMMAND() : base(_Entity) { }
		protected EXTRA_UI_COMMAND(string DataName) : base(DataName) { }
		protected EXTRA_UI_COMMAND(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected EXTRA_UI_COMMAND(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new EXTRA_UI_COMMAND(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new EXTRA_UI_COMMAND(DataName); }
	}

	[Serializable]
	public partial class REPORT_MENU_ITEM : RaldaViaDataObject
	{
		public const string ObjectDescription = "Пункт меню отчетов";
		public const string _Entity = "RaldaVia.REPORT_MENU_ITEM";

		public REPORT_MENU_ITEM() : base(_Entity) { }
		protected REPORT_MENU_ITEM(string DataName) : base(DataName) { }
		protected REPORT_MENU_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected REPORT_MENU_ITEM(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new REPORT_MENU_ITEM(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new REPORT_MENU_ITEM(DataName); }
	}
}
