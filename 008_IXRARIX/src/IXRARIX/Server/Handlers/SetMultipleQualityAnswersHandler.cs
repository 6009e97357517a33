/*
 * Copies answer results from a dictionary keyed by question text onto the quality-question answers
 * of selected medical request items, and queues a save for each answer it touches. Prepare loads
 * the items with their question group's questions and their existing answers in one query. For
 * each question whose text is a key, it reuses the answer linked to that question or adds a new
 * one. Base Prepare runs in every case.
 */
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXRARIX.Server.Handlers
{
	class SetMultipleQualityAnswersHandler : BaseHandler
	{
		public static RaldaVia.Common.ComponentKey Key = new RaldaVia.Common.ComponentKey("IES", "SetMultipleQualityAnswersHandler");

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> processKeys = base.GetProcessKeys();
			processKeys.Add(new ProcessKey("SetMultipleQualityQuestionAnswersProcess", null));
			return processKeys;
		}

		public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			// Nothing changes unless the object is that dictionary and RequestItemsParam holds at
			// least one KernelId.
			if(process.Object is Dictionary<string, QAULITY_QUESTION_ANSWER> qualityQuestionDescription && process.GetParameterValue("RequestItemsParam") is KernelId[] kernelIdsSelected && kernelIdsSelected.Length > 0)
			{
				PathsList paths = new PathsList();
				// The two paths fetch the question texts used for lookup and the questions linked
				// to existing answers, which the answer match below compares.
				paths.Add(new Path(
					new[] { 
						MEDICAL_REQUEST_ITEM.sipQualityQuestionGroup,
						QUALITY_QUESTION_GROUP.sicQualityQuestions,
						QUALITY_QUESTION.siaQuestionText
					}));
				paths.Add(new Path(
					new[] { 
						MEDICAL_REQUEST_ITEM.sicQaulityQuestionAnswers,
						QAULITY_QUESTION_ANSWER.sipQualityQuestion,
						QUALITY_QUESTION.siaQuestionText
					}));

				var firstkernelId = kernelIdsSelected.First();

				// The root entity comes from the first selection, and keys that are not Guid are
				// dropped.
				var medicalRequestItems = Utils.BuildCollectRequestItemsQuery(
					GEst.Common.BaseObject.GetObjectDescription(firstkernelId.Entity),
					kernelIdsSelected.Select(kernel => kernel.ObjectId).OfType<Guid>(),
					paths
					).Run().Select(bo => bo.GetRequestItem(false)).Where(mri => mri != null);

				foreach(var mri in medicalRequestItems)
				{
					var qualityQuestionGroup = mri.QualityQuestionGroup;

					if(qualityQuestionGroup != null)
					{
						foreach(var baseQuestion in qualityQuestionGroup.QualityQuestions)
						{
							QUALITY_QUESTION question = (QUALITY_QUESTION)baseQuestion;

							var questionText = question.QuestionText.Value;

							// Questions whose text is not a key are left untouched, and two
							// questions with the same text both take that key's result.
							if(qualityQuestionDescription.TryGetValue(questionText, out var currentItem))
							{
								QAULITY_QUESTION_ANSWER currentQuestionAnswer = mri.QaulityQuestionAnswers.OfType<QAULITY_QUESTION_ANSWER>().FirstOrDefault(qqa => GEst.Common.BaseObject.Equals(qqa.QualityQuestion, question));
								if(currentQuestionAnswer == null)
								{
									currentQuestionAnswer = (QAULITY_QUESTION_ANSWER)mri.QaulityQuestionAnswers.AddNewChild();
									currentQuestionAnswer.QualityQuestion = question;
								}

								// Only Result is copied from the dictionary entry; its other
								// fields are not read.
								currentQuestionAnswer.Result.Value = currentItem.Result.Value;

								process.Add(GEst.Processes.SaveProcess.Create(currentQuestionAnswer));
							}
						}
					}
				}
				
			}
			base.Prepare(process, processOutput);
		}
	}
}
