/*
 * Extends the client actions inherited from the module base with five more, each pairing an action
 * name with the entity string it applies to; callers get the base actions followed by these five.
 */
namespace  MedicalExpertise 
{
	using System.Windows;
	using System.Data.SqlClient;
	using System.Collections.Generic;
	using System.Windows.Controls;

	using RaldaVia.Client;
	using RaldaVia.Common;
	using RaldaVia.Common.Services;
	using RaldaVia.Entities;
	using IXRARIX.Entities;
	using RaldaVia.Expressions;

	using GEst.Client.ClientModules;
	using GEst.Client.ClientModules.Views;
	using GEst.Entities;
	using IXRARIX.Client.Views;


	/// <summary>
	/// Модуль: Повторная экспертиза
	/// </summary>
	internal class ReExpertiseClientModule : ClientModuleBase, ILoadableClientModule, IReExpertiseModule
	{
		public override List<ClientActionInfo> GetClientActions()
		{
			// Starting from the base list keeps the inherited actions first; the new ones are
			// appended after them.
			List<ClientActionInfo> vws = base.GetClientActions();
			// The add and drop actions share one entity string.
			vws.Add(new ClientActionInfo("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			vws.Add(new ClientActionInfo("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			// Each delete action names a different entity string.
			vws.Add(new ClientActionInfo("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
			vws.Add(new ClientActionInfo("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
			vws.Add(new ClientActionInfo("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
			return vws;
		}
	}
}
