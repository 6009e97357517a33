/*
 * Provides the client side of payment-order handling: menu and toolbar entries, the command names
 * sent to the server, local handlers for those commands, and context-menu items for individual
 * objects. InitCommands reads the features table and sets ManualOrderAttachmentEnable.
 * ExportCommands and DefineCommands read that flag later, so InitCommands must run first for the
 * manual account-attachment commands to appear. ExecuteCommand switches on the process name. Each
 * handled case shows dialogs, builds query conditions, runs PaymentOrderXmlProcess or the import
 * process, reads or writes files, and sets SendOnServer to false so the work stays on the client.
 */
namespace IXRARIX.Client
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using GEst.Client.ClientModules;
	using GEst.Common;
	using GEst.Entities;
	using GEst.Expression;
	using GEst.Modeling.Naming;
	using GEst.UI.Common;
	using GEst.UI.MDIClient;

	using IXRARIX.Entities;
	using IXRARIX.Processes;

	using RaldaVia.Client;
	using RaldaVia.Common;
	using RaldaVia.Entities;

	internal partial class LoadPaymentClientModule : ClientModuleBase, ISchemaComponent
	{
		/// <summary>
		/// Признак того что модуль подключен
		/// </summary>
		public static bool IsLoaded => ClientModulesProcessor.IsModuleLoaded(new Name("IES", "ContractClientModule"));

		/// <summary>
		/// Builds the menu entries and toolbar buttons. A feature counts as enabled when the
		/// features table holds a non-null value under its key, whatever that value is.
		/// </summary>
		public override void InitCommands(CommandStripItemCollection commands, Hashtable features)
		{
			// The key is the property's own name. ExportCommands and DefineCommands read this
			// flag, so the flag's value depends on this method having run.
			ManualOrderAttachmentEnable = features[nameof(ManualOrderAttachmentEnable)] != null;

			var contextMenuAct = commands.GetMenu("Счета-реестры/Межтерриториальные счета/Платежные поручения");
			// The entry labelled incoming filters FOMS_PAYMENT children of PaymentIs with
			// configuration value 0. The outgoing entry below uses 1, and otherwise the two
			// entries are identical.
			var builder = new FieldExpression(new Path(IXRARIX.Entities.FOMS_PAYMENT.sichPaymentIs), new ChildObjectsConnectionConfig(0, "IES.FOMS_PAYMENT", nameof(IXRARIX.Entities.FOMS_PAYMENT.PaymentIs)));
			ContextArguments opCmd = new ContextArguments
			{
				Text = "Платежные поручения входящие",
				RequestType = "IES.FOMS_PAYMENT",
				HasContext = true,
				ImageKey = "COLOR_TYPE",
				Tag = "Payment_IN",
				Filter = builder
			};
			contextMenuAct.Add(ContextCommandSpecifier.Specify(ClientCommand.FromContext(opCmd)));

			builder = new FieldExpression(new Path(IXRARIX.Entities.FOMS_PAYMENT.sichPaymentIs), new ChildObjectsConnectionConfig(1, "IES.FOMS_PAYMENT", nameof(IXRARIX.Entities.FOMS_PAYMENT.PaymentIs)));
			opCmd = new ContextArguments
			{
				Text = "Платежные поручения исходящие",
				RequestType = "IES.FOMS_PAYMENT",
				HasContext = true,
				ImageKey = "COLOR_TYPE",
				Tag = "Payment_OUT",
				Filter = builder
			};
			contextMenuAct.Add(ContextCommandSpecifier.Specify(ClientCommand.FromContext(opCmd)));

			// The accounting entry lists PAYMENT_ORDER rather than FOMS_PAYMENT and has no Filter.
			// It exists only when manual attachment is enabled.
			if (ManualOrderAttachmentEnable)
			{
				opCmd = new ContextArguments
				{
					Text = "Платежные поручения бухгалтерия",
					RequestType = "IES.PAYMENT_ORDER",
					HasContext = true,
					ImageKey = "COLOR_TYPE",
					Tag = "Payment_LOCAL"
				};
				contextMenuAct.Add(ContextCommandSpecifier.Specify(ClientCommand.FromContext(opCmd)));
			}

			var toolBarContext = commands.GetMenu("ТулбарДляОператоров");
			// Each toolbar button uses its command name as the feature key, so a button appears
			// only when the table has a non-null value under that exact name.
			if (features[LoadPaymentTreasury] != null)
			{
				toolBarContext.AddCommand(new ClientCommand("Загрузка платёжек казначейства", LoadPaymentTreasury), "IES.Client", @"IES.Client.Resources.document_revert.ico", MenuCategory.ToolBar);
			}
			if (features[LoadPayOrderBUH] != null)
			{
				toolBarContext.AddCommand(new ClientCommand("Загрузка платежных поручений(рег.)", LoadPayOrderBUH), "IES.Client", @"IES.Client.Resources.document_revert.ico", MenuCategory.ToolBar);
			}
			if (features[LoadFomsPaymentTFOMS] != null)
			{
				toolBarContext.AddCommand(new ClientCommand("Загрузка сведений об оплате(фед.)", LoadFomsPaymentTFOMS), "IES.Client", @"IES.Client.Resources.download.ico", MenuCategory.ToolBar);
			}
			if (features[ConvertToFomsPayment] != null)
			{
				toolBarContext.AddCommand(new ClientCommand("Создать Федеральные платежные поручения", ConvertToFomsPayment), "IES.Client", @"IES.Client.Resources.download.ico", MenuCategory.ToolBar);
			}
			if (features[UnloadPaymentPackFile] != null)
			{
				toolBarContext.AddCommand(new ClientCommand("Выгрузка платёжных поручений(рег.)", UnloadPaymentPackFile), "IES.Client", @"IES.Client.Resources.download.ico", MenuCategory.ToolBar);
			}
		}

		/// <summary>
		/// Extends the base list with every command this module handles. Entries with a null second
		/// argument are general commands, while the others are bound to the named object type.
		/// </summary>
		public override List<ServerCommandRequest> ExportCommands()
		{
			var res = base.ExportCommands();
			res.Add(new ServerCommandRequest(LoadPayOrderBUH, null));
			res.Add(new ServerCommandRequest(LoadFomsPaymentTFOMS, null));
			res.Add(new ServerCommandRequest(UnloadPayOrderBUH, null));
			res.Add(new ServerCommandRequest(ConvertToFomsPayment, null));
			res.Add(new ServerCommandRequest(LoadPaymentTreasury, null));
			res.Add(new ServerCommandRequest(UnloadPaymentPackFile, null));
			// Both COMMAND_OPEN_FORM requests let ExecuteCommand supply its own forms for
			// PAYMENT_DATA and FOMS_PAYMENT objects.
			res.Add(new ServerCommandRequest("COMMAND_OPEN_FORM", "IES.PAYMENT_DATA"));
			res.Add(new ServerCommandRequest("COMMAND_OPEN_FORM", "IES.FOMS_PAYMENT"));
			res.Add(new ServerCommandRequest(UnLoadFomsPayment, "IES.FOMS_PAYMENT"));
			res.Add(new ServerCommandRequest(UnLoadSchetsFomsPayment, "IES.MTR_SCHET"));
			// The same flag gates the matching menu items in DefineCommands, so these two commands
			// are exported and offered together.
			if (ManualOrderAttachmentEnable)
			{
				res.Add(new ServerCommandRequest(SetSchetToOrder, "IES.PAYMENT_ORDER"));
				res.Add(new ServerCommandRequest(ClearSchetFromOrder, "IES.PAYMENT_ORDER"));
			}
			return res;
		}

		/// <summary>
		/// Dispatches on the process name. Every named case sets SendOnServer to false, so the
		/// server never runs these commands. Unknown names fall to default and leave the process
		/// untouched.
		/// </summary>
		public override void ExecuteCommand(Process process, ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case "COMMAND_OPEN_FORM":
					DbObject dbObject = null;
					IForm form = null;
					// If the object is not a DbObject or its type name matches neither case, form
					// stays null and no child process is added. SendOnServer is still cleared in
					// that case.
					if (process.Object is DbObject)
					{
						dbObject = (DbObject)process.Object;
						switch (dbObject.Description.Name)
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
						form.Data = dbObject;
						form.SchemaComponent = this;
						// The form travels in a nested process of the same name, with the opened
						// object as its Data and this module as its SchemaComponent.
						process.Add(new Process("COMMAND_OPEN_FORM", form));
					}
					process.SendOnServer = false;
					break;
				case LoadPayOrderBUH:
					OpenFileDialog fileDialog = new OpenFileDialog();
					fileDialog.Multiselect = true;
					fileDialog.Filter = "Все файлы (*.*)|*.*|ZIP-OMS файл (*.zip;*.oms)|*.zip;*.oms|XML файл (*.xml)|*.xml";
					if (fileDialog.ShowDialog() == DialogResult.OK)
					{
						// Only FileName is read. An empty file skips the whole import silently.
						var loadFile = System.IO.File.ReadAllBytes(fileDialog.FileName);
						if (loadFile.Length != 0)
						{
							var objectImport = (IXRARIX.Entities.PROCESS_IMPORT_OBJECT)DbObject.Create("IES.PROCESS_IMPORT_OBJECT", true);
							// LoadFrom, LoadType and LoadMode get fixed codes before the bytes are
							// attached and the file name is recorded. The import then runs with
							// those settings.
							objectImport.LoadFrom.Set(0);
							objectImport.LoadType.Set(0);
							objectImport.LoadMode.Set(10);
							objectImport.LoadFile(loadFile, false);
							objectImport.Filename.Set(System.IO.Path.GetFileName(fileDialog.FileName));
							var vres = IXRARIX.Processes.ImportDataProcess.Run(objectImport, null);
							PAYMENT_ORDER_PACK_FILE paymentOrderPackFile = null;
							// The pack-file branch needs both a Tag and an obj, and obj must be a
							// PAYMENT_ORDER_PACK_FILE. Otherwise paymentOrderPackFile stays null
							// and the fallback further down applies.
							if (vres.Tag != null && vres.obj != null)
							{
								paymentOrderPackFile = vres.obj as PAYMENT_ORDER_PACK_FILE;
								if (paymentOrderPackFile != null)
								{
									VCDataCollection vc = vres.Tag as VCDataCollection;
									// The key array takes its element type from the first record,
									// so the Tag collection must hold at least one record. For
									// example, three records with int keys give an int[3] filled
									// in order.
									var ids = Array.CreateInstance(vc[0].PrimaryKey.GetType(), vc.Count);
									for (int i = 0; i < ids.Length; i++)
									{
										ids.SetValue(vc[i].PrimaryKey, i);
									}
									var paymentCondition = new Condition();
									// Together these select the just-imported orders whose Schet
									// is still empty.
									paymentCondition.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.siaPaymentOrderID), new ValueExpression(ids), ValueOperator.In));
									paymentCondition.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipSchet), new ValueExpression(null)));

									var editDocContext = new ContextArguments
									{
										RequestType = "IES.PAYMENT_ORDER",
										Filter = paymentCondition,
										AllowEdit = false,
										Tag = "PaymentOrderWithoutSchet"
									};

									var proc = ContextFormManager.CreateProcess(editDocContext);
									// The check below is only meaningful after the user has closed
									// the editing form, hence ForceModal.
									proc.SetParameterValue("ForceModal", true);
									proc.Run();

									#region Проверка выбора счёта
									var orderQuery = new ObjectQuery("IES.PAYMENT_ORDER");

									var checkOrderCondition = new Condition();
									checkOrderCondition.AddExpression(new FieldExpression(IXRARIX.Entities.PAYMENT_ORDER.sipPaymentOrderPackFile, new ObjectArgument(paymentOrderPackFile, null)));
									checkOrderCondition.AddExpression(new FieldExpression(IXRARIX.Entities.PAYMENT_ORDER.sipSchet, new ValueExpression(null)));
									orderQuery.Condition = checkOrderCondition;

									// The rule is all-or-nothing. If any order in this pack still
									// has no Schet, the whole pack is deleted after a warning.
									if (orderQuery.GetList().Count > 0)
									{
										MessageBox.Show("Остались платёжные поручения, у которых не проставлен счёт, весь пакет будет удален!");
										paymentOrderPackFile.Delete();
									}
									#endregion
								}
							}
							// When the import produced no pack file but returned files, those
							// files are saved alongside the chosen input file.
							if (paymentOrderPackFile == null && vres.Files.Count > 0)
							{
								Utils.SaveFilesOnDisk(vres, fileDialog.FileName, null, null);
							}
						}
					}

					process.SendOnServer = false;

					break;
				case LoadFomsPaymentTFOMS:
					Utils.LoadSelectedFile("Файл со сведениями об оплате (PL*.oms)|*.oms", 0, 19, false, false, null, null);
					process.SendOnServer = false;
					break;
				case UnloadPayOrderBUH:
					{
						// An empty path skips the unload. The process output holds the file bytes
						// under procReq and the target file name under "ParamName".
						string path = Utils.GetPathParamFromProcess(process, "UnloadPayOrderBUHPath", out int dirPathIndex);
						if (path != string.Empty)
						{
							var procReq = PaymentOrderXmlProcess.Create((MTR_SCHET)process.Object);
							var procOut = procReq.Run();
							var file = (byte[])procOut[procReq];
							var paramName = (string)procOut["ParamName"];

							System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, paramName), file);
						}

						process.SendOnServer = false;
					}
					break;
				case UnLoadFomsPayment:
					{
						string path = Utils.GetPathParamFromProcess(process, "UnLoadFomsPaymentPath", out int dirPathIndex);
						// Traces of the counter: dirPathIndex 1 becomes 0 and shows the "saved 1"
						// message, while 0 becomes -1 and shows the single-file message. Any other
						// value, such as 3 becoming 2, shows nothing.
						int numFiles = dirPathIndex;
						if (path != string.Empty)
						{
							numFiles--;
							var procReq = PaymentOrderXmlProcess.Create((FOMS_PAYMENT)process.Object);
							var procOut = procReq.Run();
							// A null result means the payment has no attached accounts.
							// SendOnServer is cleared here because the break leaves the switch
							// before the common assignment below.
							if (procOut[procReq] == null)
							{
								MessageBox.Show("Платёжка не содержит вложенных счетов");
								process.SendOnServer = false;
								break;
							}
							var file = (byte[])procOut[procReq];
							var paramName = (string)procOut["ParamName"];
							System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, paramName), file);
							if (numFiles == 0)
							{
								MessageBox.Show($"Успешно сохранено {dirPathIndex} федеральных платёжных поручений!", "Сохранение фед. платёжек");
							}
							else if (numFiles == -1)
							{
								MessageBox.Show("Федеральное платёжное поручение успешно сохранено!", "Сохранение фед. платёжек");

							}
						}

						process.SendOnServer = false;
					}
					break;
				case ConvertToFomsPayment:
					{
						var vcmCondition = new Condition();
						// The lower date bound is a plain And term. The upper bound sits in an Or
						// group with a second parameter of the same caption, so either term can
						// satisfy it.
						vcmCondition.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.siaOrderDate), new RangeExpression(DataType.Date, "Дата с", false, null), ValueOperator.Bigger));
						var dateToCondition = new Condition(LogicalOperator.Or);
						dateToCondition.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.siaOrderDate), new RangeExpression(DataType.Date, "Дата по", false, null), ValueOperator.Less));
						dateToCondition.AddExpression(new RangeExpression(DataType.Date, "Дата по", true, null));
						vcmCondition.AddExpression(dateToCondition);

						vcmCondition.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipFomsPayment), new ObjectArgument("IES.FOMS_PAYMENT", null, null)));

						var args = new ObjectQuery("IES.PAYMENT_ORDER");
						var parameters = new List<RangeExpression>();
						RangeExpression.CollectParameters(vcmCondition, parameters);
						// The user is asked for every collected parameter. A null answer means
						// nothing is queried and nothing is created.
						var values = RangeExpression.RequestValues(parameters);
						if (values != null)
						{
							RangeExpression.ApplyValues(vcmCondition, values);
							args.Condition = vcmCondition;
							var orders = args.GetList();
							if (orders.Count > 0)
							{
								var repr = PaymentOrderXmlProcess.Create(orders);
								// The process result under repr is shown as the number of created
								// federal payment orders.
								string payIDs = repr.Run()[repr].ToString();
								MessageBox.Show($"Создано {payIDs} Федеральных платёжных поручений");
							}
						}

						process.SendOnServer = false;
					}
					break;
				case UnLoadSchetsFomsPayment:
					{
						string path = Utils.GetPathParamFromProcess(process, "UnLoadSchetsFomsPaymentPath", out int dirPathIndex);
						if (path != string.Empty)
						{
							var schet = (IXRARIX.Entities.MTR_SCHET)process.Object;
							var args = new ObjectQuery("IES.PAYMENT_ORDER");
							// Finds the orders linked to this account. Zero orders shows a
							// message, one is used directly, and several open a selection form.
							args.Condition = new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipSchet), new ObjectArgument(schet, null));
							var payments = args.GetList();

							if (payments.Count > 0)
							{
								PAYMENT_ORDER payment = null;
								if (payments.Count > 1)
								{
									//Открываем что-нибудь чтобы выбрать
									var repArgums = new ContextArguments
									{
										RequestType = "IES.PAYMENT_ORDER",
										Filter = new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipSchet), new ObjectArgument(schet, null))
									};
									var selectPayForm = ContextFormManager.SelectObject(repArgums);
									// Cancelling the selection leaves payment null, so no file is
									// written.
									if (selectPayForm != null)
									{
										payment = (PAYMENT_ORDER)selectPayForm;
									}
								}
								else
								{
									payment = (PAYMENT_ORDER)payments[0];
								}
								if (payment != null)
								{
									var procReq = PaymentOrderXmlProcess.CreateUnloadSchetPayment(payment);
									var procOut = procReq.Run();
									var file = (byte[])procOut[procReq];

									var paramName = (string)procOut["ParamName"];

									System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, paramName), file);
								}
							}
							else
							{
								MessageBox.Show("Счёт не содержит федеральных платёжный поручений", "Сохранение фед. платёжек");
							}
						}

						process.SendOnServer = false;
					}
					break;
				case SetSchetToOrder:
					// Cleared before the selection dialog, so a cancelled selection still stays on
					// the client.
					process.SendOnServer = false;
					//Открываем счета чтобы выбрать
					var repArgs = new ContextArguments { RequestType = "IES.MTR_SCHET" };
					var selSchetForm = ContextFormManager.SelectObject(repArgs);
					if (selSchetForm != null)
					{
						var payOrder = (IXRARIX.Entities.PAYMENT_ORDER)process.Object;
						// The chosen object is cast to MTR_SCHET and then to SCHET before
						// assignment, and the order is saved at once.
						payOrder.Schet = (SCHET)(MTR_SCHET)selSchetForm;
						payOrder.Save();
					}
					break;
				case ClearSchetFromOrder:
					process.SendOnServer = false;
					// Clears the link and saves immediately, without any confirmation.
					var ccOrder = (IXRARIX.Entities.PAYMENT_ORDER)process.Object;
					ccOrder.Schet = null;
					ccOrder.Save();
					break;
				case LoadPaymentTreasury:
					Utils.LoadSelectedFile("Файл со сведениями об оплате (*.xls)|*.xls", 0, 27, false, false, null, null);
					process.SendOnServer = false;
					break;
				case UnloadPaymentPackFile:
					{
						FolderBrowserDialog dialog = new FolderBrowserDialog();
						// A folder remembered from a previous run is preselected in the dialog.
						var set = System.Configuration.ConfigurationManager.AppSettings?["UnloadPaymentPackFilePath"];
						if (set != null && !string.IsNullOrEmpty(set))
						{
							dialog.SelectedPath = set;
						}
						if (dialog.ShowDialog() == DialogResult.OK)
						{
							try
							{
								// The chosen folder is written back to the executable's
								// configuration. A ConfigurationErrorsException is swallowed, so
								// failing to remember the folder never stops the unload.
								var config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
								config.AppSettings.Settings.Remove("UnloadPaymentPackFilePath");
								config.AppSettings.Settings.Add("UnloadPaymentPackFilePath", dialog.SelectedPath);
								config.Save(System.Configuration.ConfigurationSaveMode.Modified);
								System.Configuration.ConfigurationManager.RefreshSection("appSettings");
							}
							catch (System.Configuration.ConfigurationErrorsException)
							{
							}

							// Each optional filter is an Or group joined into the And condition.
							// In each group, the field matches the parameter, or the parameter
							// equals "", or a same-caption parameter with its flag set satisfies
							// it. Any of these lets the user leave that filter blank.
							var paymentCondition = new Condition();
							var path = new Condition(LogicalOperator.Or);
							path.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipSchet, IXRARIX.Entities.SCHET.siaNSCHET), new RangeExpression(DataType.String, "Номер счета", false, null)));
							path.AddExpression(new FieldExpression(new RangeExpression(DataType.String, "Номер счета", false, null), new ValueExpression("")));
							path.AddExpression(new RangeExpression(DataType.Boolean, "Номер счета", true, null));
							paymentCondition.AddExpression(path);
							path = new Condition(LogicalOperator.Or);
							// The TypeExpression narrows Schet to MTR_SCHET so that its C_OKATO1
							// field can be reached.
							path.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipSchet, new TypeExpression("IES.MTR_SCHET"), IXRARIX.Entities.MTR_SCHET.siaC_OKATO1), new RangeExpression(DataType.String, "ОКАТО территории", false, null)));
							path.AddExpression(new FieldExpression(new RangeExpression(DataType.String, "ОКАТО территории", false, null), new ValueExpression("")));
							path.AddExpression(new RangeExpression(DataType.Boolean, "ОКАТО территории", true, null));
							paymentCondition.AddExpression(path);
							// Both account-date bounds are nested in their own And condition. Each
							// bound keeps its own Or alternative, so either end can be left open.
							var schetDateCondition = new Condition();
							path = new Condition(LogicalOperator.Or);
							path.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipSchet, IXRARIX.Entities.SCHET.siaDSCHET), new RangeExpression(DataType.Date, "Дата выставления с", false, null), ValueOperator.Bigger));
							path.AddExpression(new RangeExpression(DataType.Boolean, "Дата выставления с", true, null));
							schetDateCondition.AddExpression(path);
							path = new Condition(LogicalOperator.Or);
							path.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipSchet, IXRARIX.Entities.SCHET.siaDSCHET), new RangeExpression(DataType.Date, "Дата выставления по", false, null), ValueOperator.Less));
							path.AddExpression(new RangeExpression(DataType.Boolean, "Дата выставления по", true, null));
							schetDateCondition.AddExpression(path);
							paymentCondition.AddExpression(schetDateCondition);
							path = new Condition(LogicalOperator.Or);
							path.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.siaNumberTreasure), new RangeExpression(DataType.String, "Номер выписки", false, null)));
							path.AddExpression(new FieldExpression(new RangeExpression(DataType.String, "Номер выписки", false, null), new ValueExpression("")));
							path.AddExpression(new RangeExpression(DataType.Boolean, "Номер выписки", true, null));
							paymentCondition.AddExpression(path);
							var treasureDateCondition = new Condition();
							path = new Condition(LogicalOperator.Or);
							path.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.siaTreasureDate), new RangeExpression(DataType.Date, "Дата выписки с", false, null), ValueOperator.Bigger));
							path.AddExpression(new RangeExpression(DataType.Date, "Дата выписки с", true, null));
							treasureDateCondition.AddExpression(path);
							path = new Condition(LogicalOperator.Or);
							path.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.siaTreasureDate), new RangeExpression(DataType.Date, "Дата выписки по", false, null), ValueOperator.Less));
							path.AddExpression(new RangeExpression(DataType.Date, "Дата выписки по", true, null));
							treasureDateCondition.AddExpression(path);
							paymentCondition.AddExpression(treasureDateCondition);
							path = new Condition(LogicalOperator.Or);
							// The file name is compared with Like against the name of the order's
							// pack file, not with equality.
							path.AddExpression(new FieldExpression(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipPaymentOrderPackFile, RaldaVia.Entities.FILE.siaName), new RangeExpression(DataType.String, "Имя файла", false, null), ValueOperator.Like));
							path.AddExpression(new FieldExpression(new RangeExpression(DataType.String, "Имя файла", false, null), new ValueExpression("")));
							path.AddExpression(new RangeExpression(DataType.Boolean, "Имя файла", true, null));
							paymentCondition.AddExpression(path);
							var contextArgs = new ObjectQuery("IES.PAYMENT_ORDER");
							// An explicit field list loads the incoming and outgoing TF_KOD codes
							// through the MTR_SCHET account, plus the linked federal payment's
							// PaymentIs. These are loaded with the orders.
							contextArgs.SetFields(new FieldList());
							contextArgs.GetFields().AddPath(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipSchet, new TypeExpression("IES.MTR_SCHET"), IXRARIX.Entities.MTR_SCHET.sipTFOMS_IN, IXRARIX.Entities.F001_TFOMS.siaTF_KOD));
							contextArgs.GetFields().AddPath(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipSchet, new TypeExpression("IES.MTR_SCHET"), IXRARIX.Entities.MTR_SCHET.sipTFOMS_OUT, IXRARIX.Entities.F001_TFOMS.siaTF_KOD));
							contextArgs.GetFields().AddPath(new Path(IXRARIX.Entities.PAYMENT_ORDER.sipFomsPayment, IXRARIX.Entities.FOMS_PAYMENT.sichPaymentIs));

							var parameters = new List<RangeExpression>();
							RangeExpression.CollectParameters(paymentCondition, parameters);
							var values = RangeExpression.RequestValues(parameters);
							if (values != null)
							{
								RangeExpression.ApplyValues(paymentCondition, values);
								contextArgs.Condition = paymentCondition;
								var orders = contextArgs.GetList();
								if (orders.Count > 0)
								{
									var procReq = PaymentOrderXmlProcess.CreateUnloadPayment(orders);
									var procOut = procReq.Run();
									int count = 0;
									// The result maps file names to bytes. Each entry is written
									// into the chosen folder, where File.WriteAllBytes overwrites
									// any existing file. The count shown is the number of files
									// written.
									foreach (var file in (Dictionary<string, byte[]>)procOut[procReq])
									{
										System.IO.File.WriteAllBytes(System.IO.Path.Combine(dialog.SelectedPath, file.Key), file.Value);
										count++;
									}
									MessageBox.Show($"Выгружено {count} платёжных поручений");
								}
							}
						}
						process.SendOnServer = false;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Adds per-object context commands. The type tests are independent ifs, so an object that
		/// passes more than one test receives every matching item.
		/// </summary>
		public void DefineCommands(CommandStripItemCollection collection, DbObject obj, string context, RequestType requestType)
		{
			if (obj is MTR_SCHET_IN || obj is MTR_SCHET_CORRECT)
			{
				// Account unload commands are offered only in the "operator" context.
				if (context == "operator")
				{
					collection.AddItem(ClientCommand.Create("Выгрузить платежное поручение для бухгалтерии", UnloadPayOrderBUH), null, null);
				}
			}
			if (obj is MTR_SCHET)
			{
				if (context == "operator")
				{
					collection.AddItem(ClientCommand.Create("Выгрузить Федеральное платёжное поручение", UnLoadSchetsFomsPayment), null, null);
				}
			}
			if (obj is FOMS_PAYMENT)
			{
				collection.AddItem(ClientCommand.Create("Выгрузить платёжное поручение", UnLoadFomsPayment), null, null);
			}
			if (obj is IXRARIX.Entities.PAYMENT_ORDER vche)
			{
				// In the SelectExistingPayments context, the two actual-payment items are removed
				// from the collection.
				if (context != null && context.Equals(SelectExistingPayments))
				{
					collection.RemoveItemsOne(DbObject.RtkActualPayment);
					collection.RemoveItemsOne(DbObject.RtkActualPaymentTree);
				}
				if (ManualOrderAttachmentEnable)
				{
					// Simple requests always get both attach and clear. Other request types get
					// exactly one of them, and only for orders that have a pack file, depending on
					// whether Schet is already set.
					if (requestType == RequestType.Simple)
					{
						collection.AddItem(ClientCommand.Create("Указать счет", SetSchetToOrder), null, null);
						collection.AddItem(ClientCommand.Create("Удалить ссылку на счет", ClearSchetFromOrder), null, null);
					}
					else if (vche.PaymentOrderPackFile != null)
					{
						if (vche.Schet == null)
						{
							collection.AddItem(ClientCommand.Create("Указать счет", SetSchetToOrder), null, null);
						}
						else
						{
							collection.AddItem(ClientCommand.Create("Удалить ссылку на счет", ClearSchetFromOrder), null, null);
						}
					}
				}
			}
		}
	}
}
