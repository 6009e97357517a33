/*
 * Sets or clears the SMO error code and fine sum on a list of medical request items or subitems,
 * and queues a save for each item it changes. Prepare reads the chosen SMO_ERRORS, the
 * IsDeleteErrors flag and optional strafe infos. When the fine comes from a script, it reloads the
 * items first. For each item it then writes the error's code and the sum from CalculateFineSum, or
 * clears both. CalculateFineSum picks how to get the sum from the error's StrafeType.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.ViewModels;
using IXRARIX.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
	class SetSmoErrorProcessHandler: BaseHandler
	{
		public static RaldaVia.Common.ComponentKey Key = new RaldaVia.Common.ComponentKey("IES", "SetSmoErrorProcessHandler");

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> processKeys = base.GetProcessKeys();
			processKeys.Add(new ProcessKey("SetSmoErrorProcess", null));
			return processKeys;
		}

		public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			if (process.Object is List<BaseObject> baseObjects && baseObjects.Count > 0)
			{
				SMO_ERRORS smoErrors = process.GetParameterValue("SmoError") as SMO_ERRORS;
				// If IsDeleteErrors is missing, this unboxing throws.
				bool deleteErrors = (bool)process.GetParameterValue("IsDeleteErrors");

				var strafeInfos = process.GetParameterValue("StrafeInfos") as StrafeInfoList?;

				// A script fine reads the attributes named by the compiled condition, so the
				// objects are reloaded in one query with those attributes plus the two fields
				// written below. The reloaded list, rooted at the first object's entity, replaces
				// the given one.
				if (smoErrors?.StrafeType.Value == StrafeType.СкриптСумма)
				{
					BaseObject masterBaseObject = baseObjects.First();

					var pathsCollection = new PathsCollection();
					Utilities.CollectRequiredAttributes(smoErrors.CompiledCondition, pathsCollection);
					pathsCollection.Add(MEDICAL_REQUEST_ITEM.siaSmoStrafOsn);
					pathsCollection.Add(MEDICAL_REQUEST_ITEM.siaSMOFineSum);

					baseObjects = Utils.BuildCollectRequestItemsQuery(
						masterBaseObject.Description,
						baseObjects.Select(item => item.PrimaryKey).OfType<Guid>().ToArray(),
						pathsCollection.ToPathsList()).Run().ToList();
				}

				decimal? fineSum = null;
				foreach (BaseObject baseObject in baseObjects)
				{
					// A subitem is resolved to its parent request item, so several subitems of one
					// item update and save that item once each.
					MEDICAL_REQUEST_ITEM medicalRequestItem = (baseObject as MEDICAL_REQUEST_SUBITEM)?.MedicalRequestItem ?? baseObject as MEDICAL_REQUEST_ITEM;
					
					// With an error chosen, an item is written only if it has no error code yet or
					// IsDeleteErrors is set, which then means overwrite. With no error chosen,
					// IsDeleteErrors clears code and sum; otherwise the item is skipped and gets
					// no save.
					if (smoErrors != null && (medicalRequestItem.SmoStrafOsn.IsNull || deleteErrors))
					{
						fineSum = CalculateFineSum(medicalRequestItem, smoErrors, strafeInfos);

						medicalRequestItem.SmoStrafOsn.Value = smoErrors.Code.Value;
						if (fineSum.HasValue)
							medicalRequestItem.SMOFineSum.Value = fineSum.Value;
						else
							medicalRequestItem.SMOFineSum.IsNull = true;

						process.Add(GEst.Processes.SaveProcess.Create(medicalRequestItem));
					}
					else
					{
						if (deleteErrors)
						{
							medicalRequestItem.SMOFineSum.IsNull = true;
							medicalRequestItem.SmoStrafOsn.IsNull = true;
							process.Add(GEst.Processes.SaveProcess.Create(medicalRequestItem));
						}
					}
				}
			}
			base.Prepare(process, processOutput);
		}

		/// <summary>
		/// Any StrafeType not listed returns null, and the caller then clears SMOFineSum.
		/// </summary>
		private static decimal? CalculateFineSum(MEDICAL_REQUEST_ITEM mri, SMO_ERRORS se, StrafeInfoList? strafeInfos = null)
		{
			decimal? fineSum = null;
			switch (se.StrafeType.Value)
			{
				case StrafeType.ТочнаяСумма:
					fineSum = se.StrafeValue.Value;
					break;
				case StrafeType.Процент:
				case StrafeType.ПроцентПерезакрытия:
				case StrafeType.МногократноПерезакрытие:
					// The first strafe info, in list order, whose DateBegin is not after the
					// case's DATE_Z_2 supplies the base fine; with no such entry or no list, the
					// sum stays null.
					var fine = strafeInfos?.FirstOrDefault(si => si.DateBegin <= mri.SchetSluchAccomplished.DATE_Z_2.Value);
					if (fine != null && strafeInfos?.Any(si => si.DateBegin <= mri.SchetSluchAccomplished.DATE_Z_2.Value) == true)
						fineSum = ExpertiseHelper.CalcSmoFineSum(se.StrafeType.Value, se.StrafeValue.Value, fine.Value.Fine);
					break;
				case StrafeType.СкриптСумма:
					var value = se.CompiledCondition.Evaluate(mri, null);
					if (value is IObjectField objectField)
						value = objectField.Value;

					// A script result is unwrapped from IObjectField, and a boxed int becomes a
					// decimal; any other type except decimal or null fails the cast.
					if (value is int)
						fineSum = (int)value;
					else
						fineSum = (decimal?)value;
					break;
			}

			return fineSum;
		}
	}
}
