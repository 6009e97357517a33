/*
 * Empty ValidationContext subtype that CreateMetadata overrides test for before registering their
 * extra field roles.
 */
using Validation;

namespace Metadata
{
	public class FullMetadata : ValidationContext
	{
	}
}
