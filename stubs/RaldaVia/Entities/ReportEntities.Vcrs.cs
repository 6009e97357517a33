// Stand-in for the framework's generic-report entities' members the central-server report run (IES VCRS module)
// names: the report's file format and processing way, groups' common base GENERIC_REPORT_GROUP, generator
// parameters' names, a report main's id, its paths loaded together and its save.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	public partial class GENERIC_REPORT_MAIN
	{
		public const string aGenericReportMainID = "GenericReportMainID";
		public static readonly StepString siaGenericReportMainID = new StepString(aGenericReportMainID);
		public GuidField GenericReportMainID { get { return (GuidField)Fields[aGenericReportMainID]; } }

		/// <summary>The report main's id.</summary>
		public object ObjectID { get { return PrimaryKey; } }

		/// <summary>Loads the paths into the report main at once.</summary>
		public void EnsurePathsLoaded(PathsCollection paths)
		{
			BeginEdit(paths);
			if (!IsNew)
				UpdateView();
		}

		public void SaveGenericReportMain(bool validate, bool refresh)
		{
			SaveView(validate, refresh);
		}
	}

	public partial class GENERIC_REPORT_TEMPLATE
	{
		public static readonly StepString sipReportFileFormat = new StepString("ReportFileFormat");
		public static readonly StepString sichProcessingWay = new StepString("ProcessingWay");
	}

	public static partial class ReportFileFormat
	{
		public static readonly StepString siaHandlerName = new StepString("HandlerName");
	}

	public partial class GENERIC_REPORT
	{
		public static readonly StepString sipEntities = new StepString("Entities");
	}

	public static partial class GENERIC_REPORT_GENERATOR
	{
		public static readonly StepString sipEntities = new StepString("Entities");
	}

	[Serializable]
	public abstract partial class GENERIC_REPORT_GROUP : RaldaViaDataObject
	{
		protected GENERIC_REPORT_GROUP(string DataName) : base(DataName) { }
		protected GENERIC_REPORT_GROUP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GENERIC_REPORT_GROUP(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public static readonly StepString siaOrderNum = new StepString("OrderNum");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaLink = new StepString("Link");
	}

	public partial class GENERIC_REPORT_GROUPBY
	{
		public static readonly StepString siaDisplayFormat = new StepString("DisplayFormat");
		public static readonly StepString sichOrderBy = new StepString("OrderBy");
	}

	public partial class STATIC_GROUPS
	{
		public static readonly StepString sichMathType = new StepString("MathType");
		public static readonly StepString siaValueCondition = new StepString("ValueCondition");
	}

	public partial class GENERATOR_PARAMS
	{
		public const string aName = "Name";
		public static readonly StepString siaName = new StepString(aName);
		public StringField Name { get { return (StringField)Fields[aName]; } }
	}
}

namespace GEst.Expression
{
	public partial class PathsCollection
	{
		public void Expand(Path path)
		{
			Add(path);
		}
	}

	/// <summary>All attributes of the object reached (Step.All).</summary>
	public static partial class AllAttributesLexem
	{
		public static Step Instance { get { return Step.All; } }
	}

	/// <summary>A step narrowing a collection to objects of one class.</summary>
	[Serializable]
	public partial class ClassLexem : StepAs
	{
		public ClassLexem(string entity) : base(entity) { }
	}
}
