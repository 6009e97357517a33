// Stand-in for the framework's menu command that opens an entity's list (RaldaVia.Client): it runs
// COMMAND_OPEN_LIST with the list's description, which the client's command handler shows.
using GEst.UI.Common;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public partial class OpenListCommand : RaldaVia.Commands.Command
    {
        public string Entity { get; private set; }

        /// <summary>The objects listed: those matching it (all when null).</summary>
        public GEst.Expression.ILexem Condition { get; set; }

        public OpenListCommand(string text, string entity)
        {
            Text = text;
            Entity = entity;
        }

        public override void Execute()
        {
            var descriptor = new FormDescriptor { ListTitle = Text, Condition = ListCondition() };
            ((INamedFormItem)descriptor).PlainListName = Entity;
            var process = new Process("COMMAND_OPEN_LIST");
            process.SetParameterValue("ListParams", descriptor);
            process.Run();
        }
    }
}
