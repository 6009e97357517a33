using GEst;

namespace IXRARIX.Entities.RequiredAttributeContexts
{
	/// <summary>
	/// Атрибуты истории загрузки и очереди, через которую она пришла.
	/// </summary>
	public class LoadHistoryContext : RequiredAttributeContext
	{
	}

	/// <summary>
	/// Атрибуты застрахованного, которые передаются вместе с ним.
	/// </summary>
	public class ProvideInsuredContext : RequiredAttributeContext
	{
	}

	/// <summary>
	/// Атрибуты записей счёта, нужные при распределении счетов.
	/// </summary>
	public class SchetDistributionContext : RequiredAttributeContext
	{
	}

	/// <summary>
	/// Атрибуты настройки обновления справочника, нужные при его загрузке.
	/// </summary>
	public class ImportAttributesContext : RequiredAttributeContext
	{
	}
}
