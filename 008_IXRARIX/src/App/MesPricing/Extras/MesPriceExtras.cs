/*
 * Declares a service module that adds nothing to ServiceModuleBase.
 */
namespace App.MesPricing.Extras
{
	public class MesPriceExtras : ServiceModuleBase
	{
	}
}
