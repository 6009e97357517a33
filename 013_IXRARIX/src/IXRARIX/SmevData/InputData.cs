using System;

namespace IXRARIX.SmevData
{
	/// <summary>
	/// Запрос СМЕВ3 о стоимости оказанной застрахованному медицинской помощи (процесс NameBill).
	/// </summary>
	[Serializable]
	public class InputData
	{
		public InsuredRenderingListRequest InsuredRenderingListRequest { get; set; }
	}

	/// <summary>
	/// Застрахованный и период, за который запрошены оказанные ему услуги.
	/// </summary>
	[Serializable]
	public class InsuredRenderingListRequest
	{
		public string FamilyName { get; set; }
		public string FirstName { get; set; }
		public string Patronymic { get; set; }
		public DateTime BirthDate { get; set; }
		public string UnitedPolicyNumber { get; set; }
		public DateTime DateFrom { get; set; }
		public DateTime DateTo { get; set; }
	}
}
