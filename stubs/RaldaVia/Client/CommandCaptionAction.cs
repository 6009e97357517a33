// Stand-in for the framework's menu actions (RaldaVia.Client.CommandCaptionAction, CommandSecurity): a list
// description made a menu entry that opens the list (COMMAND_OPEN_LIST with its caption, entity, context and
// condition); the user rights applied to an entry (no rights service here: the entry as it is).
using GEst.UI.Common;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public static partial class CommandCaptionAction
    {
        public static RaldaVia.Commands.Command RegisterCapacity(MetaPreviewCapacity capacity)
        {
            return new CapacityCommand(capacity);
        }

        sealed class CapacityCommand : RaldaVia.Commands.Command
        {
            readonly MetaPreviewCapacity capacity;

            public CapacityCommand(MetaPreviewCapacity capacity)
            {
                this.capacity = capacity;
                Text = capacity.EntityName;
            }

            public override void Execute()
            {
                var descriptor = new FormDescriptor { ListTitle = capacity.EntityName, Condition = capacity.Condition };
                ((INamedFormItem)descriptor).PlainListName = capacity.ForSelect;
                var process = new Process("COMMAND_OPEN_LIST");
                process.SetParameterValue("ListParams", descriptor);
                process.SetParameterValue("Context", capacity.DefaultContext);
                process.Run();
            }
        }
    }

    public static partial class CommandSecurity
    {
        public static RaldaVia.Commands.Command Apply(RaldaVia.Commands.Command command)
        {
            return command;
        }
    }
}
