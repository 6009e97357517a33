// Stand-in for the framework's entity RaldaVia.FILE, attributes the IES files (013) set: where the file's
// content is kept (SaveFileLocation, Folder) and when it was made.
using GEst.Common.Fields;
using GEst.Expression;

namespace RaldaVia.Entities
{
	/// <summary>Where a file's content is kept.</summary>
	public enum SaveFileLocationTypeEnum
	{
		Database = 0,
		Directory = 1
	}

	public partial class FILE
	{
		public const string chSaveFileLocation = "SaveFileLocation";
		public static readonly StepString sichSaveFileLocation = new StepString(chSaveFileLocation);
		public ChoiceField SaveFileLocation { get { return (ChoiceField)Fields[chSaveFileLocation]; } }
		public const string aFolder = "Folder";
		public static readonly StepString siaFolder = new StepString(aFolder);
		public StringField Folder { get { return (StringField)Fields[aFolder]; } }
		public const string aCreateDateTime = "CreateDateTime";
		public static readonly StepString siaCreateDateTime = new StepString(aCreateDateTime);
		public DateTimeField CreateDateTime { get { return (DateTimeField)Fields[aCreateDateTime]; } }
	}
}
