using System;

namespace IXRARIX.SmevData
{
	/// <summary>
	/// Обратная связь СМЕВ3 по обращениям застрахованного (процесс NameFeedback).
	/// </summary>
	[Serializable]
	public class InputDataFeedback
	{
		public string orderId { get; set; }
		public string ApplicationID { get; set; }
		public InsuredAppeal[] InsuredAppealList { get; set; }
	}

	/// <summary>
	/// Обращение застрахованного об оказанной медицинской помощи.
	/// </summary>
	[Serializable]
	public class InsuredAppeal
	{
		public string AppealNumber { get; set; }
		public string AppealTopic { get; set; }
		public string AppealDetail { get; set; }
		public DateTime DateRenderingFrom { get; set; }
		public DateTime DateRenderingTo { get; set; }
		public string CareRegimen { get; set; }
		public string Name { get; set; }
		public string ClinicName { get; set; }
		public string RegionName { get; set; }
		public string RegionCode { get; set; }
		public string CareType { get; set; }
		public string MedServicesSum { get; set; }
		public string MedServicesID { get; set; }
		public string AppealTopicCode { get; set; }
	}
}
