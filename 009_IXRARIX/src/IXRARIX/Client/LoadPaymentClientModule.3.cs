/*
 * Client-side handling for payment orders: it registers menu lists and toolbar buttons, declares
 * which processes it serves, and runs those processes locally in Prepare by showing file and
 * folder dialogs, starting import or payment processes and writing their output to disk.
 * InitializeModule must run first, because it sets ManualOrderAttachmentEnable, which
 * GetProcessKeys and DefineCommands both read to decide whether the order-to-account commands
 * exist. DefineCommands attaches commands to objects by process name, and Prepare's switch picks
 * the branch for that name. Every case Prepare handles sets SendOnServer to false. The last export
 * folder is kept in a static field shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Expression;
using GEst.UI.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;
using RaldaVia.Client;
using RaldaVia.Client.UI;
using Command = RaldaVia.Client.UI.Command;
using RaldaVia.Common;
using RaldaVia.SDProcessing;
using Path = System.IO.Path;

namespace IXRARIX.Client
{
	internal partial class LoadPaymentClientModule : ClientModuleBase, IContextCommandProvider
	{
		// The module's processes (the toolbar's feature keys too) and the context of the existing-payment picker;
		// no copy declares them, so they stand under their own names.
		const string LoadPayOrderBUH = "LoadPayOrderBUH";
		const string LoadFomsPaymentTFOMS = "LoadFomsPaymentTFOMS";
		const string UnloadPayOrderBUH = "UnloadPayOrderBUH";
		const string ConvertToFomsPayment = "ConvertToFomsPayment";
		const string LoadPaymentTreasury = "LoadPaymentTreasury";
		const string UnloadPaymentPackFile = "UnloadPaymentPackFile";
		const string UnLoadFomsPayment = "UnLoadFomsPayment";
		const string UnLoadSchetsFomsPayment = "UnLoadSchetsFomsPayment";
		const string SetSchetToOrder = "SetSchetToOrder";
		const string ClearSchetFromOrder = "ClearSchetFromOrder";
		const string SelectExistingPayments = "SelectExistingPayments";

		/// <summary>
		/// Set in InitializeModule when the features table holds any non-null value under this key.
		/// It gates the bookkeeping list, the SetSchetToOrder and ClearSchetFromOrder process keys,
		/// and their commands.
		/// </summary>
		bool ManualOrderAttachmentEnable;

		/// <summary>
		/// Static, so every instance shares it for the life of the process. It stays null until the
		/// first confirmed UnloadPaymentPackFile folder choice and is never written to
		/// configuration.
		/// </summary>
		static string lastUnloadPaymentPackFilePath;

		/// <summary>
		/// Reports whether the module registered under the key "IES" / "ContractClientModule" is
		/// loaded, as answered by ClientModulesProcessor.
		/// </summary>
		public static bool IsLoaded {
			get { return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "ContractClientModule")); }
		}

		/// <summary>
		/// Builds the menu lists and toolbar buttons from the features table. A feature counts as
		/// on when its key maps to a non-null value, whatever that value is.
		/// </summary>
		public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
		{
			ManualOrderAttachmentEnable = features["ManualOrderAttachmentEnable"] != null;

			var paymentCommands = commands.AddCommand("Счета-реестры/Межтерриториальные счета/Платежные поручения");
			// Incoming and outgoing lists read the same relation and differ only in this filter:
			// the PaymentIs choice 0 here, and 1 for the outgoing list below.
			var fpIs = new Criterion(new GEst.Expression.Path(FOMS_PAYMENT.sichPaymentIs), new ChoiceOperand(0, "IES.FOMS_PAYMENT", "PaymentIs"));
			var cmdIs = new CommandReestrOpenForm
			{
				DisplayName = "Платежные поручения входящие",
				RelationName = "IES.FOMS_PAYMENT",
				ApplyRequestTypeToReestrCollection = true,
				IconKey = "COLOR_TYPE",
				CollectionName = "Payment_IN",
				Filter = fpIs
			};
			paymentCommands.Add(Command.CreateOpenForm(cmdIs));

			var fpOut = new Criterion(new GEst.Expression.Path(FOMS_PAYMENT.sichPaymentIs), new ChoiceOperand(1, "IES.FOMS_PAYMENT", "PaymentIs"));
			var cmdOut = new CommandReestrOpenForm
			{
				DisplayName = "Платежные поручения исходящие",
				RelationName = "IES.FOMS_PAYMENT",
				ApplyRequestTypeToReestrCollection = true,
				IconKey = "COLOR_TYPE",
				CollectionName = "Payment_OUT",
				Filter = fpOut
			};
			paymentCommands.Add(Command.CreateOpenForm(cmdOut));

			// The bookkeeping list shows PAYMENT_ORDER without a filter and only appears while
			// manual attachment is enabled.
			if (ManualOrderAttachmentEnable)
			{
				var cmdLocal = new CommandReestrOpenForm
				{
					DisplayName = "Платежные поручения бухгалтерия",
					RelationName = "IES.PAYMENT_ORDER",
					ApplyRequestTypeToReestrCollection = true,
					IconKey = "COLOR_TYPE",
					CollectionName = "Payment_LOCAL",
				};
				paymentCommands.Add(Command.CreateOpenForm(cmdLocal));
			}
			// Each toolbar button is added only when the features table has an entry under its
			// process name. UnloadPayOrderBUH gets no button; it is reached through the object
			// command added in DefineCommands.
			var toolbar = commands.AddCommand("ТулбарДляОператоров");
			if (features[LoadPaymentTreasury] != null)
			{
				toolbar.AddCommand(Command.CreateProcess("Загрузка платёжек казначейства", LoadPaymentTreasury), "IES.Client", "IES.Client.Resources.document_revert.ico", CommandDisplayMode.ImageAndText);
			}
			if (features[LoadPayOrderBUH] != null)
			{
				toolbar.AddCommand(Command.CreateProcess("Загрузка платежных поручений(рег.)", LoadPayOrderBUH), "IES.Client", "IES.Client.Resources.document_revert.ico", CommandDisplayMode.ImageAndText);
			}
			if (features[LoadFomsPaymentTFOMS] != null)
			{
				toolbar.AddCommand(Command.CreateProcess("Загрузка сведений об оплате(фед.)", LoadFomsPaymentTFOMS), "IES.Client", "IES.Client.Resources.download.ico", CommandDisplayMode.ImageAndText);
			}
			if (features[ConvertToFomsPayment] != null)
			{
				toolbar.AddCommand(Command.CreateProcess("Создать Федеральные платежные поручения", ConvertToFomsPayment), "IES.Client", "IES.Client.Resources.download.ico", CommandDisplayMode.ImageAndText);
			}
			if (features[UnloadPaymentPackFile] != null)
			{
				toolbar.AddCommand(Command.CreateProcess("Выгрузка платёжных поручений(рег.)", UnloadPaymentPackFile), "IES.Client", "IES.Client.Resources.download.ico", CommandDisplayMode.ImageAndText);
			}
		}

		/// <summary>
		/// Extends the base list with the processes Prepare handles. Toolbar processes carry a null
		/// relation, and object commands carry the relation they act on. The two attachment keys
		/// depend on the same flag DefineCommands checks, so those commands and their processes
		/// appear together.
		/// </summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			var contexts = base.GetProcessKeys();
			contexts.Add(new ProcessKey(LoadPayOrderBUH, null));
			contexts.Add(new ProcessKey(LoadFomsPaymentTFOMS, null));
			contexts.Add(new ProcessKey(UnloadPayOrderBUH, null));
			contexts.Add(new ProcessKey(ConvertToFomsPayment, null));
			contexts.Add(new ProcessKey(LoadPaymentTreasury, null));
			contexts.Add(new ProcessKey(UnloadPaymentPackFile, null));
			contexts.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PAYMENT_DATA"));
			contexts.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FOMS_PAYMENT"));
			contexts.Add(new ProcessKey(UnLoadFomsPayment, "IES.FOMS_PAYMENT"));
			contexts.Add(new ProcessKey(UnLoadSchetsFomsPayment, "IES.MTR_SCHET"));
			if (ManualOrderAttachmentEnable)
			{
				contexts.Add(new ProcessKey(SetSchetToOrder, "IES.PAYMENT_ORDER"));
				contexts.Add(new ProcessKey(ClearSchetFromOrder, "IES.PAYMENT_ORDER"));
			}
			return contexts;
		}


		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			// Dispatches on the process name. A name with no matching case falls through without
			// touching SendOnServer.
			switch (process.Name)
			{
				// Opens the module's own form for FOMS_PAYMENT and PAYMENT_DATA objects. For any
				// other object, or a non-BaseObject, no child process is added.
				case "COMMAND_OPEN_FORM":
				{
					BaseObject entity = null;
					IForm form = null;
					if (process.Object is BaseObject)
					{
						entity = (BaseObject)process.Object;
						switch (entity.DataName)
						{
							case "IES.FOMS_PAYMENT":
								form = new PaymentFomsForm();
								break;
							case "IES.PAYMENT_DATA":
								form = new PaymentDataForm();
								break;
						}
					}
					if (form != null)
					{
						form.Data = entity;
						process.Add(new Process("COMMAND_OPEN_FORM", form));
					}

					process.SendOnServer = false;
					break;
				}
				// The imported pack is loaded with import record 10. The user then assigns
				// accounts to its orders in a modal list, and the whole pack is deleted if any
				// order is still left without an account.
				case LoadPayOrderBUH:
				{
					var od = new OpenFileDialog { Multiselect = true, Filter = @"Все файлы (*.*)|*.*|ZIP-OMS файл (*.zip;*.oms)|*.zip;*.oms|XML файл (*.xml)|*.xml" };
					if (od.ShowDialog() == DialogResult.OK)
					{
						var packet = File.ReadAllBytes(od.FileName);
						// An empty file skips the import, and the branch ends with nothing
						// written.
						if (packet.Length > 0)
						{
							var tree = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
							tree.LoadFrom.Value = 0;
							tree.LoadType.Value = 0;
							tree.ImportRecord = Utils.GetImportRecord(10);
							tree.LoadFile(packet, false);
							tree.Filename.Value = Path.GetFileName(od.FileName);
							// The import reads the settings placed on tree just above, so those
							// assignments must come before Run.
							var result = ImportDataProcess.Run(tree, null);
							// This path is taken only when the import returns both a list of
							// objects in Tag and a PAYMENT_ORDER_PACK_FILE in obj. Any other
							// result goes on to the file-saving step.
							if (result.Tag != null && result.obj != null)
							{
								var pack = result.obj as PAYMENT_ORDER_PACK_FILE;
								if (pack != null)
								{
									var objects = ((IEnumerable<BaseObject>)result.Tag).ToList();
									// The array's element type comes from the first object's
									// primary key, and every key is placed in it. The In criterion
									// therefore matches exactly the imported orders.
									var t = Array.CreateInstance(objects[0].PrimaryKey.GetType(), objects.Count);
									for (int i = 0; i < t.Length; i++)
									{
										t.SetValue(objects[i].PrimaryKey, i);
									}

									// Shows only the imported orders that still have no account,
									// so the modal list is the place where the user assigns them.
									var ef = new Criteria();
									ef.Add(new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.siaPaymentOrderID), new ConstOperand(t), CriterionOperator.In));
									ef.Add(new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.sipSchet), new ConstOperand(null)));
									var cmdWithoutSchet = new GEst.Common.UI.StandardListFormParameters
									{
										Entity = "IES.PAYMENT_ORDER",
										Condition = ef,
										Title = "PaymentOrderWithoutSchet"
									};
									GEst.Processes.UI.OpenListProcess.OpenListModal(cmdWithoutSchet);
									// The check runs after the modal list closes, and it covers
									// the whole pack rather than only the orders that were shown.
									// For example, if one order of five still has a null Schet,
									// Count is 1 and the pack is deleted.
									var query = new Query("IES.PAYMENT_ORDER");
									var ef2 = new Criteria();
									ef2.Add(new Criterion(PAYMENT_ORDER.sipPaymentOrderPackFile, new ConstOperand(pack)));
									ef2.Add(new Criterion(PAYMENT_ORDER.sipSchet, new ConstOperand(null)));
									query.Condition = ef2;
									if (query.Run().Count > 0)
									{
										MessageBox.Show(@"Остались платёжные поручения, у которых не проставлен счёт, весь пакет будет удален!");
										pack.Delete();
									}
									process.SendOnServer = false;
									// This break leaves the switch, so the file-saving step below
									// is skipped for a pack import.
									break;
								}
							}
							// Files the import returns are written under their dictionary keys as
							// names, as code-page 1251 text. They go to a folder the user picks,
							// which starts at the source file's folder; cancelling that dialog
							// writes nothing.
							if (result.Files.Count > 0)
							{
								var folderDialog = new FolderBrowserDialog();
								folderDialog.ShowNewFolderButton = true;
								folderDialog.SelectedPath = Path.GetDirectoryName(od.FileName);
								if (folderDialog.ShowDialog() == DialogResult.OK)
								{
									var path = folderDialog.SelectedPath;
									foreach (var s in result.Files.Keys)
									{
										File.WriteAllText(Path.Combine(path, s), (string)result.Files[s].File, System.Text.Encoding.GetEncoding(1251));
									}
								}
							}
						}
					}
					process.SendOnServer = false;
					break;
				}
				case LoadFomsPaymentTFOMS:
				{
					var od = new OpenFileDialog { Multiselect = false, Filter = @"Файл со сведениями об оплате (PL*.oms)|*.oms" };
					if (od.ShowDialog() == DialogResult.OK)
					{
						var packet = File.ReadAllBytes(od.FileName);
						if (packet.Length > 0)
						{
							var tree = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
							tree.LoadFrom.Value = 0;
							tree.LoadType.Value = 0;
							tree.ImportRecord = Utils.GetImportRecord(19); // Загрузка входящих сведений об оплате ФОМС
							tree.LoadFile(packet, false);
							tree.Filename.Value = Path.GetFileName(od.FileName);
							var result = ImportDataProcess.Run(tree, null);
							// Only files are handled here; unlike the pack branch, no objects from
							// the import are examined.
							if (result != null && result.Files.Count > 0)
							{
								var folderDialog = new FolderBrowserDialog();
								folderDialog.ShowNewFolderButton = true;
								folderDialog.SelectedPath = Path.GetDirectoryName(od.FileName);
								if (folderDialog.ShowDialog() == DialogResult.OK)
								{
									var path = folderDialog.SelectedPath;
									foreach (var s in result.Files.Keys)
									{
										File.WriteAllText(Path.Combine(path, s), (string)result.Files[s].File, System.Text.Encoding.GetEncoding(1251));
									}
								}
							}
						}
					}
					process.SendOnServer = false;
					break;
				}
				case UnloadPayOrderBUH:
				{
					// An empty path stops the export. The returned count is discarded in this
					// branch.
					var pathorders = Utils.GetPathParamFromProcess(process, "UnloadPayOrderBUHPath", out _);
					if (pathorders != string.Empty)
					{
						// The process result is keyed by the command itself for the file bytes and
						// by "ParamName" for the file name. The file is written under that name in
						// the chosen folder and replaces any file already there.
						var cm = PaymentProcesses.CreateUnloadPayOrderBUH((MTR_SCHET)process.Object);
						var result = cm.Run();
						var st = (byte[])result[cm];
						var param = (string)result["ParamName"];
						File.WriteAllBytes(Path.Combine(pathorders, param), st);
					}
					process.SendOnServer = false;
					break;
				}
				case UnLoadFomsPayment:
				{
					// The confirmation depends on count from the path helper. With count 1, count2
					// becomes 0 and the "saved 1" message appears. With count 0, count2 becomes -1
					// and the single-order message appears. Any other count shows no message for
					// this call.
					var fomsPath = Utils.GetPathParamFromProcess(process, "UnLoadFomsPaymentPath", out var count);
					var count2 = count;
					if (fomsPath != string.Empty)
					{
						count2--;
						var cm = PaymentProcesses.CreateUnloadFomsPayment((FOMS_PAYMENT)process.Object);
						var result = cm.Run();
						// A null payload means the payment has no nested accounts. The branch
						// returns straight away after setting SendOnServer, so no file is written.
						if (result[cm] == null)
						{
							MessageBox.Show(@"Платёжка не содержит вложенных счетов");
							process.SendOnServer = false;
							return;
						}
						var st2 = (byte[])result[cm];
						var param2 = (string)result["ParamName"];
						File.WriteAllBytes(Path.Combine(fomsPath, param2), st2);
						if (count2 == 0)
						{
							MessageBox.Show($@"Успешно сохранено {count} федеральных платёжных поручений!",
								@"Сохранение фед. платёжек");
						}

						if (count2 == -1)
						{
							MessageBox.Show(@"Федеральное платёжное поручение успешно сохранено!", @"Сохранение фед. платёжек");
						}
					}
					process.SendOnServer = false;
					break;
				}
				// Selects orders dated from "Дата с" up to "Дата по" that are not yet linked to a
				// federal payment. The Or group lets an empty "Дата по" leave the range open at
				// the end.
				case ConvertToFomsPayment:
				{
					var ef = new Criteria();
					ef.Add(new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.siaOrderDate), new UserQueryOperand(DataType.DateTime, @"Дата с"), CriterionOperator.GreaterEqual));
					var ef2 = new Criteria(ConditionType.Or);
					ef2.Add(new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.siaOrderDate), new UserQueryOperand(DataType.DateTime, @"Дата по"), CriterionOperator.LessEqual));
					ef2.Add(new Criterion(new UserQueryOperand(DataType.DateTime, @"Дата по"), new ConstOperand(null)));
					ef.Add(ef2);
					ef.Add(new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.sipFomsPayment), new ConstOperand(null)));
					var query = new Query("IES.PAYMENT_ORDER");
					var parameters = new List<UserQueryOperand>();
					// The prompts are gathered from the whole criteria tree and resolved together.
					// A null result stops the branch before any query runs.
					UserQueryOperand.CollectUserQueryOperands(ef, parameters);
					var values = UserQueryOperand.ResolveUserQueryOperands(parameters);

					if (values != null)
					{
						// Resolved values must be put back into ef before it becomes the query
						// condition; otherwise the criteria still hold unresolved operands.
						UserQueryOperand.ImportResolvedUserQueries(ef, values);
						query.Condition = ef;
						var orders = query.Run();
						if (orders.Count > 0)
						{
							var cm = PaymentProcesses.CreateConvertToFomsPayment(orders);
							// The converting process reports its result under the command key, and
							// that value is shown as the number of payments created.
							var count = cm.Run()[cm].ToString();
							MessageBox.Show($@"Создано {count} Федеральных платёжных поручений");
						}
					}
					process.SendOnServer = false;
					break;
				}
				// Finds the payment orders that reference the given account. With one match that
				// order is used directly; with several the user picks one. Its federal payment
				// file is then written to the chosen folder.
				case UnLoadSchetsFomsPayment:
				{
					var pathSchet = Utils.GetPathParamFromProcess(process, "UnLoadSchetsFomsPaymentPath", out _);
					if (pathSchet != string.Empty)
					{
						var schet = (MTR_SCHET)process.Object;
						var qr = new Query("IES.PAYMENT_ORDER");
						qr.Condition = new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.sipSchet), new ConstOperand(schet));
						var result = qr.Run();
						if (result.Count > 0)
						{
							PAYMENT_ORDER order = null;
							if (result.Count > 1)
							{
								// The picker uses the same criterion as the query, so the user
								// chooses among exactly the orders found. If the user picks
								// nothing, order stays null and nothing is written.
								var uiq = new SelectListByCriteriaCommand
								{
									Type = "IES.PAYMENT_ORDER",
									Criteria = new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.sipSchet), new ConstOperand(schet))
								};
								var mbent = uiq.ExecuteSingle();
								if (mbent != null)
								{
									order = (PAYMENT_ORDER)mbent;
								}
							}
							else
							{
								order = (PAYMENT_ORDER)result[0];
							}
							if (order != null)
							{
								var cm = PaymentProcesses.CreateUnloadSchetsFomsPayment(order);
								var result2 = cm.Run();
								var st = (byte[])result2[cm];
								var param = (string)result2["ParamName"];
								File.WriteAllBytes(Path.Combine(pathSchet, param), st);
							}
						}
						else
						{
							MessageBox.Show(@"Счёт не содержит федеральных платёжный поручений", @"Сохранение фед. платёжек");
						}

					}
					process.SendOnServer = false;
					break;
				}
				// Lets the user pick an account, with ShowOnFoundOne set, and links it to the
				// order in memory. The Schet field is flagged as modified, but nothing is saved
				// here. If the user picks nothing, the order is left unchanged.
				case SetSchetToOrder:
				{
					process.SendOnServer = false;
					var parameters = new SelectListByCriteriaCommand { Type = "IES.MTR_SCHET", ShowOnFoundOne = true };
					var session = parameters.ExecuteSingle();
					if (session != null)
					{
						var po = (PAYMENT_ORDER)process.Object;
						po.Schet = (MTR_SCHET)session;
						po.Fields[PAYMENT_ORDER.pSchet].IsModified = true;
					}
					break;
				}
				// Clears the account link in memory and flags the field as modified, with no
				// prompt; saving is left to the caller.
				case ClearSchetFromOrder:
				{
					process.SendOnServer = false;
					var po = (PAYMENT_ORDER)process.Object;
					po.Schet = null;
					po.Fields[PAYMENT_ORDER.pSchet].IsModified = true;
					break;
				}
				// Same flow as the federal payment load, using import record 27 and an .xls file.
				case LoadPaymentTreasury:
				{
					var od = new OpenFileDialog { Multiselect = false, Filter = @"Файл со сведениями об оплате (*.xls)|*.xls" };
					if (od.ShowDialog() == DialogResult.OK)
					{
						var packet = File.ReadAllBytes(od.FileName);
						if (packet.Length > 0)
						{
							var tree = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
							tree.LoadFrom.Value = 0;
							tree.LoadType.Value = 0;
							tree.ImportRecord = Utils.GetImportRecord(27);
							tree.LoadFile(packet, false);
							tree.Filename.Value = Path.GetFileName(od.FileName);
							var result = ImportDataProcess.Run(tree, null);
							if (result != null && result.Files.Count > 0)
							{
								var folderDialog = new FolderBrowserDialog();
								folderDialog.ShowNewFolderButton = true;
								folderDialog.SelectedPath = Path.GetDirectoryName(od.FileName);
								if (folderDialog.ShowDialog() == DialogResult.OK)
								{
									var path = folderDialog.SelectedPath;
									foreach (var s in result.Files.Keys)
									{
										File.WriteAllText(Path.Combine(path, s), (string)result.Files[s].File, System.Text.Encoding.GetEncoding(1251));
									}
								}
							}
						}
					}
					process.SendOnServer = false;
					break;
				}
				// Exports payment pack files for orders matched by the prompted filters into a
				// folder the user picks, then reports how many files were written.
				case UnloadPaymentPackFile:
				{
					var folderDialog = new FolderBrowserDialog();
					// The folder from the last export is offered as the starting folder. It is
					// kept below, but only in memory for this process; AppSettings gives the first.
					var selectedPath = lastUnloadPaymentPackFilePath ?? ConfigurationManager.AppSettings?["UnloadPaymentPackFilePath"];
					// The start folder is applied only when it is non-empty, so an empty
					// AppSettings value leaves the dialog's default in place.
					if (selectedPath != null && !string.IsNullOrEmpty(selectedPath))
					{
						folderDialog.SelectedPath = selectedPath;
					}

					if (folderDialog.ShowDialog() == DialogResult.OK)
					{
						// The folder is remembered as soon as the dialog is confirmed. It is kept
						// even if the filter prompts that follow are cancelled.
						lastUnloadPaymentPackFilePath = folderDialog.SelectedPath;
						// Each filter group below is ANDed into this set. Inside a group, the
						// field test is ORed with tests that the prompted value is empty or null,
						// so a blank answer turns that filter off.
						var expFilterOrders = new Criteria();

						var efNumber = new Criteria(ConditionType.Or);
						efNumber.Add(new Criterion(new GEst.Expression.Path(new ILexem[] { PAYMENT_ORDER.sipSchet, SCHET.siaNSCHET }), new UserQueryOperand(DataType.String, @"Номер счета")));
						efNumber.Add(new Criterion(new UserQueryOperand(DataType.String, @"Номер счета"), new ConstOperand("")));
						efNumber.Add(new Criterion(new UserQueryOperand(DataType.Boolean, @"Номер счета"), new ConstOperand(null)));
						expFilterOrders.Add(efNumber);

						var efOkato = new Criteria(ConditionType.Or);
						efOkato.Add(new Criterion(new GEst.Expression.Path(new ILexem[] { PAYMENT_ORDER.sipSchet, new StepAs("IES.MTR_SCHET"), MTR_SCHET.siaC_OKATO1 }), new UserQueryOperand(DataType.String, @"ОКАТО территории")));
						efOkato.Add(new Criterion(new UserQueryOperand(DataType.String, @"ОКАТО территории"), new ConstOperand("")));
						efOkato.Add(new Criterion(new UserQueryOperand(DataType.Boolean, @"ОКАТО территории"), new ConstOperand(null)));
						expFilterOrders.Add(efOkato);

						// The two date bounds are separate Or groups, so either end of the range
						// can be left blank for an open interval.
						var efSchetDate = new Criteria();
						var efSchetDateFrom = new Criteria(ConditionType.Or);
						efSchetDateFrom.Add(new Criterion(new GEst.Expression.Path(new ILexem[] { PAYMENT_ORDER.sipSchet, SCHET.siaDSCHET }), new UserQueryOperand(DataType.DateTime, @"Дата выставления с"), CriterionOperator.GreaterEqual));
						efSchetDateFrom.Add(new Criterion(new UserQueryOperand(DataType.Boolean, @"Дата выставления с"), new ConstOperand(null)));
						efSchetDate.Add(efSchetDateFrom);
						var efSchetDateTo = new Criteria(ConditionType.Or);
						efSchetDateTo.Add(new Criterion(new GEst.Expression.Path(new ILexem[] { PAYMENT_ORDER.sipSchet, SCHET.siaDSCHET }), new UserQueryOperand(DataType.DateTime, @"Дата выставления по"), CriterionOperator.LessEqual));
						efSchetDateTo.Add(new Criterion(new UserQueryOperand(DataType.Boolean, @"Дата выставления по"), new ConstOperand(null)));
						efSchetDate.Add(efSchetDateTo);
						expFilterOrders.Add(efSchetDate);

						var efStatementNumber = new Criteria(ConditionType.Or);
						efStatementNumber.Add(new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.siaNumberTreasure), new UserQueryOperand(DataType.String, @"Номер выписки")));
						efStatementNumber.Add(new Criterion(new UserQueryOperand(DataType.String, @"Номер выписки"), new ConstOperand("")));
						efStatementNumber.Add(new Criterion(new UserQueryOperand(DataType.Boolean, @"Номер выписки"), new ConstOperand(null)));
						expFilterOrders.Add(efStatementNumber);

						var efStatementDate = new Criteria();
						var efStatementDateFrom = new Criteria(ConditionType.Or);
						efStatementDateFrom.Add(new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.siaTreasureDate), new UserQueryOperand(DataType.DateTime, @"Дата выписки с"), CriterionOperator.GreaterEqual));
						efStatementDateFrom.Add(new Criterion(new UserQueryOperand(DataType.DateTime, @"Дата выписки с"), new ConstOperand(null)));
						efStatementDate.Add(efStatementDateFrom);
						var efStatementDateTo = new Criteria(ConditionType.Or);
						efStatementDateTo.Add(new Criterion(new GEst.Expression.Path(PAYMENT_ORDER.siaTreasureDate), new UserQueryOperand(DataType.DateTime, @"Дата выписки по"), CriterionOperator.LessEqual));
						efStatementDateTo.Add(new Criterion(new UserQueryOperand(DataType.DateTime, @"Дата выписки по"), new ConstOperand(null)));
						efStatementDate.Add(efStatementDateTo);
						expFilterOrders.Add(efStatementDate);

						var efFileName = new Criteria(ConditionType.Or);
						// The file name is matched with LIKE against the name of the pack file the
						// order came from.
						efFileName.Add(new Criterion(new GEst.Expression.Path(new ILexem[] { PAYMENT_ORDER.sipPaymentOrderPackFile, RaldaVia.Entities.FILE.siaName }), new UserQueryOperand(DataType.String, @"Имя файла"), CriterionOperator.LIKE));
						efFileName.Add(new Criterion(new UserQueryOperand(DataType.String, @"Имя файла"), new ConstOperand("")));
						efFileName.Add(new Criterion(new UserQueryOperand(DataType.Boolean, @"Имя файла"), new ConstOperand(null)));
						expFilterOrders.Add(efFileName);

						var query = new Query("IES.PAYMENT_ORDER");
						// These return attributes load the incoming and outgoing TFOMS codes of
						// the order's account and the PaymentIs value of its federal payment. They
						// come back with the orders that are passed to CreateUnloadPaymentPack.
						query.ReturnAttributes = new PathsCollection();
						query.ReturnAttributes.Add(new GEst.Expression.Path(new ILexem[] { PAYMENT_ORDER.sipSchet, new StepAs("IES.MTR_SCHET"), MTR_SCHET.sipTFOMS_IN, F001_TFOMS.siaTF_KOD }));
						query.ReturnAttributes.Add(new GEst.Expression.Path(new ILexem[] { PAYMENT_ORDER.sipSchet, new StepAs("IES.MTR_SCHET"), MTR_SCHET.sipTFOMS_OUT, F001_TFOMS.siaTF_KOD }));
						query.ReturnAttributes.Add(new GEst.Expression.Path(new ILexem[] { PAYMENT_ORDER.sipFomsPayment, FOMS_PAYMENT.sichPaymentIs }));
						var parameters = new List<UserQueryOperand>();
						UserQueryOperand.CollectUserQueryOperands(expFilterOrders, parameters);
						var values = UserQueryOperand.ResolveUserQueryOperands(parameters);
						if (values != null)
						{
							UserQueryOperand.ImportResolvedUserQueries(expFilterOrders, values);
							query.Condition = expFilterOrders;
							var orders = query.Run();
							if (orders.Count > 0)
							{
								var cm = PaymentProcesses.CreateUnloadPaymentPack(orders);
								var pro = cm.Run();
								int i = 0;
								// The process returns a file name to content map under the command
								// key. Each entry is written into the chosen folder and replaces
								// any existing file of that name, and i counts the files written
								// for the message.
								foreach (var pair in (Dictionary<string, byte[]>)pro[cm])
								{
									File.WriteAllBytes(Path.Combine(folderDialog.SelectedPath, pair.Key), pair.Value);
									i++;
								}

								MessageBox.Show($@"Выгружено {i} платёжных поручений");
							}
						}
					}
					process.SendOnServer = false;
					break;
				}
			}
		}

		/// <summary>
		/// Adds per-object commands whose process names match the cases in Prepare. What is offered
		/// depends on the object's type, the context string, and, for payment orders, the
		/// attachment flag and request type.
		/// </summary>
		public void DefineCommands(CommandCollection collection, BaseObject child, string context, GEst.CommandsRequestType requestType)
		{
			// Invoice-in and correction accounts get the bookkeeping export, but only in the
			// "operator" context.
			if (child is MTR_SCHET_IN || child is MTR_SCHET_CORRECT)
			{
				if (context == "operator")
				{
					collection.AddToAll(ProcessCommand.CreateForObject("Выгрузить платежное поручение для бухгалтерии", UnloadPayOrderBUH), null, null);
				}
			}

			if (child is MTR_SCHET && context == "operator")
			{
				collection.AddToAll(ProcessCommand.CreateForObject("Выгрузить Федеральное платёжное поручение", UnLoadSchetsFomsPayment), null, null);
			}
			// Federal payments get their export command in every context.
			if (child is FOMS_PAYMENT)
			{
				collection.AddToAll(ProcessCommand.CreateForObject("Выгрузить платёжное поручение", UnLoadFomsPayment), null, null);
			}
			var po = child as PAYMENT_ORDER;
			if (po != null)
			{
				// In the existing-payment picker context, the create and open-form commands are
				// removed, so the list can only be used to choose.
				if (context != null && context.Equals(SelectExistingPayments))
				{
					collection.RemoveByName(BaseObject.NewObjectCommandName);
					collection.RemoveByName(BaseObject.OpenFormCommandName);
				}

				if (ManualOrderAttachmentEnable)
				{
					// When all commands are requested, both attachment commands are added whatever
					// the order's state, and the method returns.
					if (requestType == GEst.CommandsRequestType.All)
					{
						collection.AddToAll(ProcessCommand.CreateForObject("Указать счет", SetSchetToOrder), null, null);
						collection.AddToAll(ProcessCommand.CreateForObject("Удалить ссылку на счет", ClearSchetFromOrder), null, null);
						return;
					}
					// Otherwise an order without a primary key gets neither command. A saved order
					// gets "Указать счет" when it has no account and "Удалить ссылку на счет" when
					// it has one.
					if (po.PrimaryKey != null)
					{
						if (po.Schet == null)
						{
							collection.AddToAll(ProcessCommand.CreateForObject("Указать счет", SetSchetToOrder), null, null);
							return;
						}
						collection.AddToAll(ProcessCommand.CreateForObject("Удалить ссылку на счет", ClearSchetFromOrder), null, null);
					}
				}

			}

		}
	}
}
