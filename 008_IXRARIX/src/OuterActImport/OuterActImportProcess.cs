/*
 * Imports an outer act XML for an MTR_SCHET_OUT bill, and holds helpers that unpack archives, pick
 * XML entries, check load permissions by bitmask and map load modes to entity names.
 * ImportOuterAct reads the XML from the act file when none is given, then refuses or schedules
 * replacement of an act already on the bill. It then runs sp_DropOuterAct (when replacing) and the
 * caller-named load procedure on one connection and transaction. Procedure errors are returned as
 * a dictionary in place of the act. On success the bill is recalculated through
 * sp_SchetWithOuterActRecalc, and a local flag makes the finally block run DropIsLoadingflag when
 * the method leaves before the explicit run.
 */
using System.Linq;

namespace OuterActImport
{
	internal partial class OuterActImportProcess : ProcessCore.ProcessHandlerBase
	{
		public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetProcessList()
		{
			return new System.Collections.Generic.List<ProcessModel.ProcessDescriptor>(){
			new ProcessModel.ProcessDescriptor("ImportDataProcess", (string)null),
			new ProcessModel.ProcessDescriptor("ImportActProcessPart2", "IES.OUTER_ACT_FILE") };
		}

		/// <summary>
		/// Runs once per type: stores the handler key for IES/ImportDataProcessHandler and the
		/// axe.lcq result for the RabbitMessageContentLogEnable key, which is passed with a caption
		/// and "0".
		/// </summary>
		static OuterActImportProcess()
		{
			d7b0c82c9fcd4ac393ee370cb140b1b8 = new __n941caabadd16db0ddcda5f70.HandlerKey("IES", "ImportDataProcessHandler");
			f5b730b83f9c45b5a3c19d3fac23fa26 = Services2.axe.lcq("RabbitMessageContentLogEnable", "Логирование контента rabbit:bill", "0");
		}

		public OuterActImportProcess()
		{
			fpz = new d1ebeffd01a84598932d9d4bc20690c5.__n6afafd086c05edd796be5585<string>();
		}

		/// <summary>
		/// Returns the OUTER_ACT on success, or the errors dictionary when the load procedure
		/// reports any, so callers must check the runtime type. A non-null progress gets 45, 55,
		/// 90, 92 (distribution branch only) and 100. Every exception is rethrown as a new
		/// Exception with message "Ошибка =&gt; " and the original as InnerException.
		/// </summary>
		private object ImportOuterAct(IXRARIX.Entities.OUTER_ACT_FILE actFile, IXRARIX.Entities.MTR_SCHET_OUT schet,
			string xml, string procedureName, IXRARIX.Entities.PROCESS_IMPORT_OBJECT importObject, System.Action<int, string> progress)
		{
			// Starts true so that a failure while reading settings skips the finally cleanup. It
			// becomes false once settings are read, and true again right after the explicit
			// DropIsLoadingflag run.
			bool
				loadingFlagDropped = true;
			try
			{
				if (progress != null)
				{
					progress(45, "Подготовка загрузки...");
				}
				// Only the first entry of the company settings map is used; it drives both the
				// existing-act decision and the later distribution step.
				IXRARIX.Entities.COMPANY_SETTINGS
					settings = ((SettingsRuntime.SettingsMap<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder)
						.fe48f5bdc5904194831b9e0dfe893711()[0];
				loadingFlagDropped = false;
				// A caller-supplied xml skips this: the act file's content is fetched as bytes and
				// turned into text by cps, with this instance passed along.
				if (xml == null)
				{
					Services2.DateFormatter.iuw(Services2.ant.b291177c956c4c5192cc2ae5c2f923f4(actFile));
					byte[]
						content =
						(byte[])Services2.alx.jkn(
							Services2.alw.jkl(actFile));
					xml =
						Services2.cps.df9fc46829444c579396b29a3457a50a(this, content);
				}
				Services2.amj.jlo(
					Services2.bal.lnz(schet), IXRARIX.Entities.SCHET.silOuterAct);
				Services2.aht.isg(Services2.bal.lnz(schet), new GEst.Expression.Path(new ExpressionCore.PathSegment[]{
					IXRARIX.Entities.SCHET.silOuterAct,
					IXRARIX.Entities.OUTER_ACT.siaIsCreatedCorrect}));
				Services2.ProcessStateUpdater.ldz(schet);
				bool
					dropPreviousAct = false;
				// With an act already on the bill there are three outcomes. If mos yields a value
				// that passes kpz, the method throws the "bill in work" error. If the
				// ResponseFileNameProvider value from settings passes kpz, the old act is marked
				// for dropping. Otherwise it throws, asking for manual deletion.
				if (Services2.bjv.moq(schet) != null)
				{
					if (!Services2.NullCheck.itq(Services2.bjw.mos(Services2.bjv.moq(schet)))
						&& Services2.FileExistenceChecker.kpz(Services2.bjw.mos(Services2.bjv.moq(schet))))
					{
						throw new System.Exception("На предыдущий акт для этого счета создан счет в работе, удаление старого акта невозможно");
					}
					if (Services2.FileExistenceChecker.kpz(Services2.ResponseFileNameProvider.fb55099ab2d647639843d5515bf5e998(settings)))
					{
						dropPreviousAct = true;
					}
					else
					{
						throw new System.Exception("Уже существует акт для этого счета, если необходимо его перезагрузить то удалите старый акт вручную");
					}
				}
				if (progress != null)
				{
					progress(55, "Загрузка файла в базу данных...");
				}
				// The act entity is obtained and handed to ResponseCommitter.iqi before the
				// transaction opens; its id becomes ActID for the load procedure.
				IXRARIX.Entities.OUTER_ACT
					outerAct =
				(IXRARIX.Entities.OUTER_ACT)Services2.EntityLoader.lpc(
				Services2.ang.jow(actFile), "IES.OUTER_ACT", true);
				Services2.ResponseCommitter.iqi(outerAct);
				System.DateTime
					loadDate =
				Services2.Clock.hmc();
				System.Collections.Generic.Dictionary<string, string>
					errors =
					new System.Collections.Generic.Dictionary<string, string>();
				using (System.Data.IDbConnection connection =
				Services2.bhq.mjv(
				Services2.bho.mjr()))
				{
				Services2.bhr.c12f6d84cd1748d7aecd681fbe1255f7(connection);
					using (System.Data.IDbTransaction transaction =
				Services2.cbb.oan(connection))
					{
						// The old act is dropped on the same connection and transaction as the new
						// load, so both are bound to one transaction. OuterActID is the id of the
						// act currently on the bill.
						if (dropPreviousAct)
						{
							System.Collections.Generic.Dictionary<string, object>
								dropParameters =
									new System.Collections.Generic.Dictionary<string, object>();
							dropParameters.Add("OuterActID",
							Services2.akj.jfz(Services2.bjv.moq(schet)));
						Services2.cnb.php(connection, transaction, "sp_DropOuterAct", dropParameters);
						}
						System.Collections.Generic.Dictionary<string, object>
							loadParameters =
								new System.Collections.Generic.Dictionary<string, object>();
						loadParameters.Add("ActID",
						Services2.akj.jfz(outerAct));
						loadParameters.Add("SchetID",
						Services2.akj.jfz(schet));
						loadParameters.Add("xml", xml);
						loadParameters.Add("LoadDate", loadDate);
						// Users is DBNull when either bav.lpi() or the bax value is null;
						// otherwise it carries the id of bav.lpi().
						loadParameters.Add("Users",
						Services2.bav.lpi() == null ||
						Services2.bax.a128ac7c242140109ca3aefe3d5a4f6a() == null
								? (object)System.DBNull.Value
								: Services2.akj.jfz(Services2.bav.lpi()));
					// Besides the connection, transaction and parameters, the caller-named
					// procedure receives the errors dictionary to fill, the act file's formatted
					// date, its lrk value, the fixed "2.1", the import object and the progress
					// callback.
					Services2.cnm.pil(connection, transaction, procedureName,
					false, loadParameters, errors,
					Services2.DateFormatter.iuw(Services2.ant.b291177c956c4c5192cc2ae5c2f923f4(actFile)),
					Services2.bbs.lrk(actFile),
					"2.1",
					importObject, progress);
						// Returning here skips cbg.oaw on the transaction and every later step;
						// the finally block still runs DropIsLoadingflag because the flag is
						// false.
						if (errors.Count > 0)
						{
							return errors;
						}
					Services2.cbg.oaw(transaction);
					}
				}
				// Reached only when the procedure reported no errors. outerAct is passed to
				// cpt.pnj together with a result wrapper around the bill, then to cpu.pnl with
				// actFile, and actFile is handed to ResponseCommitter.iqg.
				Services2.cpt.pnj(outerAct,
					ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<IXRARIX.Entities.MTR_SCHET_OUT>(schet,
						(d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6)null));
				Services2.cpu.pnl(actFile, outerAct);
				Services2.ResponseCommitter.iqg(actFile);
				if (progress != null)
				{
					progress(90, "Пересчет сумм счета...");
				}
				// The recalculation goes out as a stored-procedure command carrying SchetID; after
				// it, DropIsLoadingflag runs and the flag is set.
				System.Collections.Hashtable
					recalcParameters = new System.Collections.Hashtable();
				Services2.HashtableAdder.ltf(recalcParameters, "SchetID",
				Services2.akj.jfz(schet));
				Services2.ProcessRunner.jqp(Services2.StoredProcCommandBuilder.lth("sp_SchetWithOuterActRecalc", recalcParameters));
				Services2.ProcessRunner.jqp(new RaldaVia.Common.Process("DropIsLoadingflag"));
				loadingFlagDropped = true;
				// Distribution runs only when ResponseFileNameProvider.llh(settings) fails
				// NullCheck.itq and passes FileExistenceChecker.kpz; otherwise progress jumps from
				// 90 to 100.
				if (!Services2.NullCheck.itq(Services2.ResponseFileNameProvider.llh(settings))
					&& Services2.FileExistenceChecker.kpz(Services2.ResponseFileNameProvider.llh(settings)))
				{
					if (progress != null)
					{
						progress(92, "Рассылка полученной информации по МО");
					}
					Services2.cpv.pnn(schet);
				}
				if (progress != null)
				{
					progress(100, "Готово...");
				}
				return outerAct;
			}
			catch (System.Exception exception)
			{
				throw new System.Exception("Ошибка => ", exception);
			}
			finally
			{
				// Covers every exit after settings were read that did not reach the explicit run,
				// including the errors return. If the explicit run itself throws, the flag is
				// still false and the run is repeated here.
				if (!loadingFlagDropped)
					Services2.ProcessRunner.jqp(new RaldaVia.Common.Process("DropIsLoadingflag"));
			}
		}

		/// <summary>
		/// cnt.piz unpacks the archive into a name-to-content dictionary, and a null result throws.
		/// The first entry accepted by HasXmlExtension is loaded into the document. If there are
		/// entries but none matches, First() throws InvalidOperationException. With no entries at
		/// all, the empty document is still converted and returned.
		/// </summary>
		private string ExtractXml(byte[] archive)
		{
			System.Collections.Generic.Dictionary<string, string>
				files =
			Services2.cnt.piz(archive);
			if (files == null)
			{
				throw new System.Exception("Не удается распаковать файл!");
			}
			System.Xml.XmlDocument
				document = new System.Xml.XmlDocument();
			if (files.Count() > 0)
			{
				// The filter delegate is created once from the shared fqd instance and cached in
				// FileFilters.fqf.
				Services2.bwk.fe46602ee77a4549aae084328601582b(document,
					files.Where(OuterActImportProcess.FileFilters.fqf ?? (OuterActImportProcess.FileFilters.fqf =
						new System.Func<System.Collections.Generic.KeyValuePair<string, string>, bool>(
							OuterActImportProcess.FileFilters.fqd.HasXmlExtension))).First().Value);
			}
			return
			Services2.bwq.nqu(
			Services2.coa.pjp(document));
		}

		/// <summary>
		/// Each file becomes a File-type SingleResult under its name; null or empty input leaves
		/// the result as it was.
		/// </summary>
		private IXRARIX.Entities.QueueResult AddFilesToResult(IXRARIX.Entities.QueueResult
			result, System.Collections.Generic.Dictionary<string, string> files)
		{
			if (files != null && files.Count > 0)
			{
				foreach (string name in files.Keys)
				{
					result.Files.Add(name, new IXRARIX.Entities.SingleResult(files[name],
						IXRARIX.Entities.SingleResult.SRType.File));
				}
			}
			return result;
		}

		/// <summary>
		/// Four entity names, matched through xd.hlt, each need one bit in the
		/// ListeningTypeSelector.nlg(settings) integer: OMS_SCHET 2, MTR_SCHET_LPU 4, MTR_SCHET_IN
		/// 8, TEMP_SCHET 16. Other names return true. Example: 6 allows OMS_SCHET (6 &amp; 2 = 2)
		/// and MTR_SCHET_LPU (6 &amp; 4 = 4) but rejects MTR_SCHET_IN (6 &amp; 8 = 0).
		/// </summary>
		private bool CanLoadSchetType(IXRARIX.Entities.COMPANY_SETTINGS
			settings, string entityName)
		{
			if (Services2.xd.hlt(entityName, "IES.OMS_SCHET") &&
				(Services2.IntConverter.jcw(Services2.ListeningTypeSelector.nlg(settings)) & 2) != 2)
			{
				return false;
			}
			if (Services2.xd.hlt(entityName, "IES.MTR_SCHET_LPU") &&
				(Services2.IntConverter.jcw(Services2.ListeningTypeSelector.nlg(settings)) & 4) != 4)
			{
				return false;
			}
			if (Services2.xd.hlt(entityName, "IES.MTR_SCHET_IN") &&
				(Services2.IntConverter.jcw(Services2.ListeningTypeSelector.nlg(settings)) & 8) != 8)
			{
				return false;
			}
			if (Services2.xd.hlt(entityName, "IES.TEMP_SCHET") &&
				(Services2.IntConverter.jcw(Services2.ListeningTypeSelector.nlg(settings)) & 16) != 16)
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// Maps a load mode to an entity name and builds ENTITIES for it through cpw, bbd and cpx,
		/// passing options along. Modes 17, 21, 22, 24 and 100 return null; 13 and 20 both give
		/// IES.POLICY_PACK. Mode 32 and any value not listed throw InvalidEnumArgumentException.
		/// Example: 5 yields IES.OUTER_ACT_FILE.
		/// </summary>
		public RaldaVia.Entities.ENTITIES CreateEntitiesForLoadMode(int
			loadMode,
			d7f51c9387b44e70925612c8d24d12eb.__n097e2a45db8d09c8bdde6fb6 options = null)
		{
			string
				entityName;
			switch (loadMode)
			{
				case 0:
					entityName = "IES.OMS_SCHET";
					break;
				case 1:
					entityName = "IES.TEMP_SCHET";
					break;
				case 2:
					entityName = "IES.MTR_SCHET_LPU";
					break;
				case 3:
					entityName = "IES.MTR_SCHET_IN";
					break;
				case 4:
					entityName = "IES.SMO_EXPERTISE_ACT_FILE";
					break;
				case 5:
					entityName = "IES.OUTER_ACT_FILE";
					break;
				case 6:
					entityName = "IES.RF_SCHET_FILE";
					break;
				case 7:
					entityName = "IES.INSURED_RIGTH_PROTECT_FILE";
					break;
				case 8:
					entityName = "IES.ATTACHMENT_INFO";
					break;
				case 9:
					entityName = "IES.MESSAGE_PACK_UPRMES_FILE";
					break;
				case 10:
					entityName = "IES.PAYMENT_ORDER_PACK_FILE";
					break;
				case 11:
					entityName = "IES.VMP_DIRECT_LIST_FILE";
					break;
				case 12:
					entityName = "IES.SMO_EXPERTISE_BANK_FILE";
					break;
				case 13:
					entityName = "IES.POLICY_PACK";
					break;
				case 14:
					entityName = "IES.DISP_DIRECT_FILE";
					break;
				case 15:
					entityName = "IES.DN_LIST_FILE";
					break;
				case 16:
					entityName = "IES.ROD_FILE";
					break;
				case 17:
					entityName = null;
					break;
				case 18:
					entityName = "IES.NSI_UPDATE";
					break;
				case 19:
					entityName = "IES.PAYMENT_FILE";
					break;
				case 20:
					entityName = "IES.POLICY_PACK";
					break;
				case 21:
					entityName = null;
					break;
				case 22:
					entityName = null;
					break;
				case 23:
					entityName = "IES.ATTACHMENT_INFO_FILE";
					break;
				case 24:
					entityName = null;
					break;
				case 25:
					entityName = "IES.MTR_SCHET_PROTOCOL";
					break;
				case 26:
					entityName = "IES.VIOLATION_FROM_ISZL";
					break;
				case 27:
					entityName = "IES.PAYMENT_TREASURE_FILE";
					break;
				case 28:
					entityName = "IES.DISP_SCHET";
					break;
				case 29:
					entityName = "IES.FMO_SCHET";
					break;
				case 30:
					entityName = "IES.COVID_SCHET";
					break;
				case 31:
					entityName = "IES.MTR_SCHET_OUT";
					break;
				case 33:
					entityName = "IES.MTR_SCHET_ZAP_ERROR";
					break;
				case 34:
					entityName = "IES.EXPERT_REQUEST";
					break;
				case 100:
					entityName = null;
					break;
				case 101:
					entityName = "IES.SIGNED_ACT_FILE";
					break;
				default:
					throw new System.ComponentModel.InvalidEnumArgumentException("loadMode", loadMode,
						Services2.TypeHandleResolver.hov(typeof(IXRARIX.Entities.PROCESS_IMPORT_OBJECT._LoadMode).TypeHandle));
			}
			if (entityName != null)
			{
				return
				Services2.cpx.d77ab3cb351447a6b709e521dae12c2b(
				Services2.bbd.lpw(
				Services2.cpw.pnp(entityName)), options);
			}
			return null;
		}


		[System.Serializable]
		private sealed partial class FileFilters
		{
			static FileFilters()
			{
				fqd = new OuterActImportProcess.FileFilters();
			}

			public FileFilters()
			{
			}

			/// <summary>
			/// False for null; otherwise the value's hfp text is checked by aje against the title
			/// of the section on payments in the currency of the Russian Federation.
			/// </summary>
			internal bool IsRublePaymentSection(object value)
			{
				return value != null &&
					Services2.aje.c41f827d8bf0449d9841aaab5af53d28(Services2.ExceptionFormatter.hfp(value),
					"2.4. Выплаты в валюте Российской Федерации");
			}

			/// <summary>
			/// The entry key, the file name inside the archive, passes through ye.hqi and
			/// FilePathHelper and is then checked by xd.hlt against uppercase ".XML".
			/// </summary>
			internal bool HasXmlExtension(System.Collections.Generic.KeyValuePair<string, string>
				entry)
			{
				return
					Services2.xd.hlt(
						Services2.FilePathHelper.ef9157e5d2154881ac127106374528be(
						Services2.ye.hqi(entry.Key)),
						".XML");
			}
		}

		private sealed partial class RowProcessor
		{
			public RowProcessor()
			{
			}

			/// <summary>
			/// Reads column 0 once when bie's check on the reader holds. A value for which xb.hle
			/// is false, agi gives 36 and bwi.npk fills requestId leads to the IES.MEDICAL_REQUEST
			/// with that id being fetched and passed with b92e… to cpy.pns, and fqh is set. Any
			/// other such value is parsed as XML, rewritten through a writer using the acx.ieq
			/// settings, and the text is stored in fqi. The method always returns Continue.
			/// </summary>
			internal cfe5eeaae0674d86a1827aab9c6314fb.b25ac3aebacb4067a86edf29d10e01e1.ReaderResult
				ProcessRow(
				RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput
				output, System.Data.IDataReader
				reader)
			{
				string
					value;
				System.Guid
					requestId =
					default;
				if (
				Services2.bie.fd3e082e59e847aea980d87e83e48f75(reader))
				{
					value =
				Services2.bic.mkr(reader, 0) as string;
					if (!
				Services2.xb.hle(value))
					{
						if (
						Services2.agi.ebfd87ceb9504039bbc30b34fc16994b(value) == 36 &&
						Services2.bwi.npk(value, ref requestId))
						{
						Services2.cpy.pns(
							b92e992e11d7428d86950f10009d97bd,
							(IXRARIX.Entities.MEDICAL_REQUEST)
							Services2.anj.jpc(
							Services2.ang.jow(
								b92e992e11d7428d86950f10009d97bd),
								"IES.MEDICAL_REQUEST", requestId));
						fqh = true;
						}
						else
						{
							System.Xml.XmlDocument
								document =
									new System.Xml.XmlDocument();
						Services2.bwk.nps(document, value);
							System.Text.StringBuilder builder = new System.Text.StringBuilder();
							System.Text.StringBuilder target = builder;
							System.Xml.XmlWriterSettings
								settings = new System.Xml.XmlWriterSettings();
						Services2.acx.ieq(settings, true);
							using (System.Xml.XmlWriter writer =
						Services2.bif.mkx(target, settings))
						{
						Services2.big.mkz(document, writer);
							}
							fqi =
						Services2.ExceptionFormatter.hfp(builder);
						}
					}
				}
				return cfe5eeaae0674d86a1827aab9c6314fb.b25ac3aebacb4067a86edf29d10e01e1.ReaderResult.Continue;
			}
		}
	}
}
