namespace IXRARIX.Entities.TFOMS
{
	/// <summary>
	/// Тип записи о прикреплении (ATTACHMENT_INFO._AttacmentType); Attach is 0, the default that
	/// CANCEL_ATTACHMENT_INFO sets too.
	/// </summary>
	public enum AttachType
	{
		Attach = ATTACHMENT_INFO._AttacmentType._0
	}

	/// <summary>
	/// Причина прикрепления (ATTACHMENT_INFO._Cause); Wish is 2, the default that
	/// CANCEL_ATTACHMENT_INFO sets too.
	/// </summary>
	public enum AttachCauseType
	{
		Wish = ATTACHMENT_INFO._Cause._2
	}

	/// <summary>
	/// Тип МО прикрепления (ATTACHMENT_INFO._MoType); Base is 0, the default that
	/// CANCEL_ATTACHMENT_INFO sets too.
	/// </summary>
	public enum MoTypeType
	{
		Base = ATTACHMENT_INFO._MoType._0
	}
}
