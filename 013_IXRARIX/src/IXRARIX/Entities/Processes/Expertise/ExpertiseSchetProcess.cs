using RaldaVia.Common;

namespace IXRARIX.Entities.Processes.Expertise
{
	/// <summary>
	/// Медико-экономический контроль счёта на сервере (процесс ExpertiseSchet на IES.SCHET).
	/// </summary>
	public static class ExpertiseSchetProcess
	{
		public const string Name = "ExpertiseSchet";

		public static ProcessOutput Run(SCHET schet)
		{
			return new Process(Name, schet).Run();
		}
	}

	/// <summary>
	/// Биты COMPANY_SETTINGS.DoExpertise: виды счетов, которые проходят контроль сразу после загрузки
	/// (те же биты, что у DeleteSchet).
	/// </summary>
	public enum SchetExpertiseOpt
	{
		Oms = 2,
		OutLpu = 4,
		InputMo = 8,
		Temp = 16,
	}
}
