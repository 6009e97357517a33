// Stand-in for the framework's GEst.Common.BaseObject load hook: Load runs when an apartment makes an
// object that stands for a stored one (not a new one); SetField sets an attribute field's state flags.
using GEst.Description;

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		/// <summary>Runs for an object made for a stored one, after its key is set.</summary>
		protected virtual void Load()
		{
		}

		internal void RunLoad()
		{
			Load();
		}

		/// <summary>Sets the state flags of the attribute's field.</summary>
		protected void SetField(IAttributeDescription ad, short flags)
		{
			Fields[ad.Name].Flags = flags;
		}
	}
}

namespace GEst.Common.Fields
{
	public abstract partial class ObjectField
	{
		/// <summary>State flags of the field (see BaseObject.SetField).</summary>
		public short Flags { get; set; }
	}
}
