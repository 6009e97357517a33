// Stand-in for the framework's list description (RaldaVia.Client.ListDescription, ListCommandFactory): an
// entity's list under a caption, its filter (Criteria) and the access filter (AccessCriteria) its objects must
// also satisfy; the factory makes the menu entry that opens it (CommandCaptionAction's list entry).
using GEst.Expression;
using GEst.UI.Common;

namespace RaldaVia.Client
{
	public partial class ListDescription
	{
		public string Caption { get; set; }

		/// <summary>The entity listed, e.g. "IES.DISP_DIRECT".</summary>
		public string ClassName { get; set; }

		public string Context { get; set; }

		/// <summary>Opens as a list (not as one object's form).</summary>
		public bool IsList { get; set; }

		public ICondition Criteria { get; set; }

		public ICondition AccessCriteria { get; set; }
	}

	public static partial class ListCommandFactory
	{
		/// <summary>The menu entry opening the list of the objects that satisfy both filters.</summary>
		public static RaldaVia.Commands.Command CreateCommand(ListDescription list)
		{
			ICondition condition = list.Criteria ?? list.AccessCriteria;
			if (list.Criteria != null && list.AccessCriteria != null)
			{
				var both = new Criteria(ConditionType.And);
				both.Add(list.Criteria);
				both.Add(list.AccessCriteria);
				condition = both;
			}
			return CommandCaptionAction.RegisterCapacity(new MetaPreviewCapacity { EntityName = list.Caption, ForSelect = list.ClassName, DefaultContext = list.Context, Condition = condition });
		}
	}
}
