// Stand-in for the framework's metadata (GEst.Description), the entity layer's half: an entity's
// registration index and the root of its inheritance chain.
namespace GEst.Description
{
	public partial interface IObjectDescription
	{
		/// <summary>Number of the entity type (its order of registration, from 1).</summary>
		int Index { get; }
		/// <summary>The first description of the inheritance chain (the entity itself when it has no base).</summary>
		IObjectDescription RootDescription { get; }
	}
}
