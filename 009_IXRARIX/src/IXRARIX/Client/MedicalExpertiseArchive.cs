using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Client
{
	/// <summary>
	/// The medical expertise module's saves: an object moved to or from the archive, and a request item's
	/// expertise results recalculated from its main errors.
	/// </summary>
	internal static class Archive
	{
		public static Process GetSaveDataProcess(BaseObject data)
		{
			return new Process(BaseObject.SaveProcessName, data);
		}

		/// <summary>Each expertise type's withheld sum and fine of the item taken again from its main error of that type.</summary>
		public static void RecalcExpertise(MEDICAL_REQUEST_ITEM mri)
		{
			foreach (ExpertiseHelper.ExpertiseType type in new[] { ExpertiseHelper.ExpertiseType.MEK, ExpertiseHelper.ExpertiseType.MEE, ExpertiseHelper.ExpertiseType.EKMP })
			{
				MEDICAL_ERROR main = null;
				foreach (MEDICAL_ERROR error in mri.MedicalErrors)
					if (error.SanctionType.Value == (int)type && error.IsMainError.Value)
						main = error;
				if (main != null)
					ExpertiseHelper.SelectAsMain(mri, main, type);
			}
		}
	}

	internal static class MedicalExpertiseExtensions
	{
		/// <summary>An archived expertise is read only: it is shown, not worked on.</summary>
		public static bool IsReadOnlyExpertise(this MEDICAL_EXPERTISE expertise)
		{
			return !expertise.IsArchive.IsNull && expertise.IsArchive.Value;
		}
	}

	/// <summary>The save of an act whose exporting worker was set.</summary>
	internal static class UpdateWorker
	{
		public static Process GetDataProcess(BaseObject act)
		{
			return new Process(BaseObject.SaveProcessName, act);
		}
	}
}
