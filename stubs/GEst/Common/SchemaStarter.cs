// Stands in for the framework's schema starter (GEst.Common.SchemaStarter): a schema plug-in's entry,
// called by the starter in three rounds: BeforeStart (types), Start (components), AfterStart.
namespace GEst.Common
{
    public abstract partial class SchemaStarter
    {
        protected readonly Starter starter;

        protected SchemaStarter(Starter starter)
        {
            this.starter = starter;
        }

        public abstract string Name { get; }

        public virtual void BeforeStart() { }

        public virtual void Start() { }

        public virtual void AfterStart() { }
    }
}
