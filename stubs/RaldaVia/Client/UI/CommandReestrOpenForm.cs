// Stand-in for the framework's register-form command (RaldaVia.Client.UI.CommandReestrOpenForm): the list
// of an entity under a title, opened as the client's COMMAND_OPEN_LIST (a filter that is a condition picks the objects listed).
using GEst.UI.Common;
using RaldaVia.Common;

namespace RaldaVia.Client.UI
{
    public partial class CommandReestrOpenForm
    {
        public string DisplayName { get; set; }

        public string RelationName { get; set; }

        public string CollectionName { get; set; }

        public bool ApplyRequestTypeToReestrCollection { get; set; }

        public string IconKey { get; set; }

        public object Filter { get; set; }

        public void Execute()
        {
            var descriptor = new FormDescriptor { ListTitle = DisplayName };
            ((INamedFormItem)descriptor).PlainListName = RelationName;
            var process = new Process("COMMAND_OPEN_LIST");
            process.SetParameterValue("ListParams", descriptor);
            descriptor.Condition = Filter as GEst.Expression.ICondition;
            process.Run();
        }
    }
}
