// Stand-in for the framework's GEst.Common.Starter and SchemaStarter: the start-up of one side
// (client or server); each package's SchemaStarter registers its entity types by name.
using System;
using GEst.Description;

namespace GEst.Common
{
	public partial class Starter
	{
		public Starter() : this(false) { }

		public Starter(bool isServerSide)
		{
			IsServerSide = isServerSide;
			CurrentStarter = this;
		}

		public static Starter CurrentStarter { get; set; }

		public bool IsServerSide { get; protected set; }

		/// <summary>Registers the class whose objects are made for the entity name.</summary>
		public void RegisterObjectType(string entity, Type type)
		{
			ObjectDescriptionHelper.CurrentSet.RegisterObjectType(entity, type);
		}
	}

	/// <summary>Start-up of one package (schema): BeforeStart registers its types, Start its components.</summary>
	public abstract partial class SchemaStarter
	{
		protected Starter starter;

		protected SchemaStarter(Starter starter)
		{
			this.starter = starter;
		}

		public abstract string Name { get; }

		public virtual void BeforeStart() { }

		public virtual void Start() { }
	}
}
