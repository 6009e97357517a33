// Stand-in for the framework's journal menu entry (RaldaVia.Client.EntityCommand): an entity's list under a name,
// opened in a context, its objects those satisfying ExpressionSource (and JoinSource, the access condition).
using GEst.Expression;
using GEst.UI.Common;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public partial class EntityCommand : RaldaVia.Commands.Command
    {
        public string Name { get { return Text; } set { Text = value; } }

        public string TableName { get; set; }

        /// <summary>The context the list's objects are opened and offered commands in.</summary>
        public string Features { get; set; }

        public bool ShowFilterToolStrip { get; set; }

        public string CoverColumn { get; set; }

        public ILexem ExpressionSource { get; set; }

        public ILexem JoinSource { get; set; }

        public override void Execute()
        {
            ILexem condition = ExpressionSource;
            if (JoinSource != null)
            {
                var both = new Criteria();
                both.Add(ExpressionSource);
                both.Add(JoinSource);
                condition = both;
            }
            var descriptor = new FormDescriptor { ListTitle = Name, Condition = condition };
            ((INamedFormItem)descriptor).PlainListName = TableName;
            var process = new Process("COMMAND_OPEN_LIST");
            process.SetParameterValue("ListParams", descriptor);
            process.SetParameterValue("Context", Features);
            process.Run();
        }
    }
}
