/*
 * Adds two import entries to the command menu, links command names to entity types, and runs those
 * commands on the client. When an import entry opens a new pack, the user picks files and their
 * contents go to ImportOuterInfoProcess; an existing ZAGS pack opens ZagsPackForm instead. PFR
 * pack commands generate a message XML and save it to disk, load an answer file, or start
 * asynchronous processing. ZAGS pack and dead-info commands set a Status value and save with Edit.
 * The DefineCommands overload decides which of these commands to offer from the request type and
 * the current Status values, and each handled command sets SendOnServer to false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.Windows.Forms;

using System.Xml;
using System.Text;
using System.IO;
using System.Security;

using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.GlobalErrorProcessing;
using RaldaVia.Client.UserInterface;
using RaldaVia.Expressions;
using GEst.UI.Common;

namespace IXRARIX.Client
{
	internal partial class ImportClientModule : ClientModuleBase, IBusinessObjectCommandsProvider
	{
		/// <summary>
		/// Sets the static isLoaded flag read by IsLoaded, then builds each item, turns it into a
		/// command with CreateCommand, passes that to Make and adds the result to the group
		/// returned by MakeGroup.
		/// </summary>
		public override void DefineCommands(LanguageCommand.Collection commands, Hashtable features)
		{
			isLoaded = true;

			LanguageCommandGroup group = commands.MakeGroup("Импорт");

			LanguageCommandItem item = new LanguageCommandItem()
			{
				Text = "Данные от ПФР",
				DataType = "IXRARIX.PFR_PACK",
				DataContext = Context,
				PrimaryContextName = "COLOR_TYPE",
				DefaultFavorite = false,
				IsEnabledPropertyName = null,
			};
			group.Add(item.Make(CreateCommand(item)));

			item = new LanguageCommandItem()
			{
				Text = "Данные от ЗАГС",
				DataType = "IXRARIX.ZAGS_PACK",
				DataContext = Context,
				PrimaryContextName = "COLOR_TYPE",
				DefaultFavorite = false,
				IsEnabledPropertyName = null,
			};
			group.Add(item.Make(CreateCommand(item)));
		}

		#region - Conformity info -

		/// <summary>
		/// Reports whether DefineCommands has run at least once. The flag is static, so all
		/// instances share it, and nothing here resets it.
		/// </summary>
		public static bool IsLoaded()
		{
			return isLoaded;
		}

		/// <summary>
		/// Extends the base list with pairs that link command names to entity type names.
		/// RunCommand switches on the same names, so a name added here without a matching case
		/// there does nothing in RunCommand.
		/// </summary>
		public override List<NameCommandConformityType> DefineNameCommandConformity()
		{
			List<NameCommandConformityType> result =  base.DefineNameCommandConformity();

			result.Add(new NameCommandConformityType("COMMAND_OPEN_FORM", "IXRARIX.PFR_PACK"));
			result.Add(new NameCommandConformityType("COMMAND_OPEN_FORM", "IXRARIX.ZAGS_PACK"));

			result.Add(new NameCommandConformityType(SendMessage, "IXRARIX.PFR_PACK"));
			result.Add(new NameCommandConformityType(LoadMessageAnswer, "IXRARIX.PFR_PACK"));
			result.Add(new NameCommandConformityType(ProcessAndSend, "IXRARIX.PFR_PACK"));

			result.Add(new NameCommandConformityType(SetInner, "IXRARIX.ZAGS_DEAD_INFO"));
			result.Add(new NameCommandConformityType(SetOuter, "IXRARIX.ZAGS_DEAD_INFO"));
			result.Add(new NameCommandConformityType(SetMB, "IXRARIX.ZAGS_DEAD_INFO"));

			result.Add(new NameCommandConformityType(PackClose, "IXRARIX.ZAGS_PACK"));
			result.Add(new NameCommandConformityType(PackOpen, "IXRARIX.ZAGS_PACK"));
			result.Add(new NameCommandConformityType(PackProcessing, "IXRARIX.ZAGS_PACK"));

			return result;
		}
		#endregion - Conformity info -

		#region - Run command functions -
		/// <summary>
		/// businessObject is set only when process.Object is an IXRARIX BusinessObject. The PFR
		/// branches re-cast with "as", so they do nothing for any other object.
		/// </summary>
		public override void RunCommand(Process process, ProcessOutput processOutput)
		{
			var context = process.GetParameter("Context");

			IXRARIX.Entities.BusinessObject businessObject = null;
			IXRARIX.Entities.PFR_PACK pfrPack = null;

			if (process.Object is IXRARIX.Entities.BusinessObject) businessObject = (IXRARIX.Entities.BusinessObject)process.Object;

			switch (process.Name)
			{
				case "COMMAND_OPEN_FORM":
					IForm form = null;
					if (businessObject != null)
					{
						switch (businessObject.Description.Name)
						{
							case "IXRARIX.PFR_PACK":
								if (businessObject.IsNew)
								{
									// For a new PFR pack the user can select several XML files;
									// all of them are read as text and passed to LoadPFR in a
									// single call.
									OpenFileDialog ofd = new OpenFileDialog();
									ofd.Multiselect = true;
									ofd.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
									if (ofd.ShowDialog() == DialogResult.OK && ofd.FileNames.Length > 0)
									{
										string partFileName = Path.GetFileNameWithoutExtension(ofd.FileNames[0]);
										// Drops the last character of the first file's name
										// without its extension, so "pack1.xml" gives "pack"; that
										// shortened name goes to LoadPFR.
										partFileName = partFileName.Remove(partFileName.Length - 1);
										List<string> xmlStringsList = new List<string>();
										foreach (string fileName in ofd.FileNames)
										{
											xmlStringsList.Add(File.ReadAllText(fileName));
										}
										IXRARIX.Processes.ImportOuterInfoProcess.LoadPFR(xmlStringsList.ToArray(), partFileName);
									}
								}
								break;
							case "IXRARIX.ZAGS_PACK":
								if (businessObject.IsNew)
								{
									OpenFileDialog ofd = new OpenFileDialog();
									ofd.Filter = "DBF файл (sz*.DBF)|*.DBF|Все файлы (*.*)|*.*";
									// Cancelling leaves only the inner switch, so form stays null
									// and nothing is opened.
									if (ofd.ShowDialog() != DialogResult.OK) break;
									// The DBF file is passed as raw bytes together with its file
									// name, extension included.
									IXRARIX.Processes.ImportOuterInfoProcess.LoadZAGS(File.ReadAllBytes(ofd.FileName), Path.GetFileName(ofd.FileName));
								}
								else form = new ZagsPackForm();
								break;
						}
					}

					// Only an existing ZAGS pack creates a form. The form is queued as a child
					// process that carries the object and this module as its schema component.
					if (form != null)
					{
						form.Data = businessObject;
						form.SchemaComponent = this;
						process.Add(new Process("COMMAND_OPEN_FORM", form));
					}
					process.SendOnServer = false;
					break;
				case SendMessage:
					pfrPack = process.Object as IXRARIX.Entities.PFR_PACK;

					if (pfrPack != null)
					{
						// GenMessages fills the message properties, and they are hidden before the
						// edit form is shown. The XML is read back through MessageXML.Calc once
						// EditShowForm returns.
						pfrPack.GenMessages();
						pfrPack.GetProperty(IXRARIX.Entities.PFR_PACK.siaMessageXML).Hide();
						pfrPack.GetProperty(IXRARIX.Entities.PFR_PACK.siaMessageName).Hide();


						pfrPack.EditShowForm();

						if (!string.IsNullOrEmpty(pfrPack.MessageXML.Calc()))
						{
							// Re-parses the XML and writes it indented, as UTF-8 without a
							// byte-order mark, into memory. Nothing reaches disk unless the user
							// confirms the save dialog, whose default name is MessageName plus
							// ".xml".
							XmlDocument doc = new XmlDocument();
							doc.LoadXml(pfrPack.MessageXML.Calc());
							MemoryStream messageStream = new MemoryStream();
							using (XmlWriter writer = XmlWriter.Create(messageStream, new XmlWriterSettings() { Indent = true, Encoding = new UTF8Encoding(false) }))
							{
								doc.WriteTo(writer);
							}
							SaveFileDialog sfd = new SaveFileDialog()
							{
								DefaultExt = ".xml",
								FileName = pfrPack.MessageName.Calc() + ".xml",
								Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*"
							};
							if (sfd.ShowDialog() == DialogResult.OK)
							{
								File.WriteAllBytes(sfd.FileName, messageStream.ToArray());
							}
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("Ошибка при формировании сообщения, ", "Ошибка");
						}
					}
					process.SendOnServer = false;
					break;
				case LoadMessageAnswer:
					pfrPack = process.Object as IXRARIX.Entities.PFR_PACK;
					if (pfrPack != null)
					{
						OpenFileDialog ofd = new OpenFileDialog();
						ofd.Multiselect = false;
						ofd.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
						if (ofd.ShowDialog() == DialogResult.OK)
						{
							string partFileName = Path.GetFileNameWithoutExtension(ofd.FileName);
							// The answer file is read with Encoding.Default, while the new-pack
							// import reads its files with ReadAllText and no explicit encoding.
							string xmlString = File.ReadAllText(ofd.FileName, Encoding.Default);
							IXRARIX.Processes.ImportOuterInfoProcess.LoadPFRAdditional(pfrPack, xmlString, partFileName);
						}
					}
					process.SendOnServer = false;
					break;
				case ProcessAndSend:
					pfrPack = process.Object as IXRARIX.Entities.PFR_PACK;
					if (pfrPack != null)
					{
						// Runs the processing asynchronously, passing MainForm.Form. resFunc is
						// the completion callback and Utils.excFunc is passed as the exception
						// handler.
						IXRARIX.Processes.ImportOuterInfoProcess.CreateProcessingPFR(pfrPack).RunAsync(MainForm.Form, resFunc, Utils.excFunc, null);
					}
					process.SendOnServer = false;
					break;
				// SetInner, SetOuter and SetMB write 1, 2 and 0 to the dead-info Status and save
				// with Edit. businessObject is cast directly, so these commands expect the
				// ZAGS_DEAD_INFO type they are mapped to.
				case SetInner:
					var idi = (IXRARIX.Entities.ZAGS_DEAD_INFO)businessObject;
					idi.Status.Value = 1;
					idi.Edit();
					process.SendOnServer = false;
					break;
				case SetOuter:
					var odi = (IXRARIX.Entities.ZAGS_DEAD_INFO)businessObject;
					odi.Status.Value = 2;
					odi.Edit();
					process.SendOnServer = false;
					break;
				case SetMB:
					var mdi = (IXRARIX.Entities.ZAGS_DEAD_INFO)businessObject;
					mdi.Status.Value = 0;
					mdi.Edit();
					process.SendOnServer = false;
					break;
				// PackOpen writes 0 and PackClose writes 1 to the pack Status. DefineCommands
				// offers Close only while the Status is 0.
				case PackOpen:
					var opk = (IXRARIX.Entities.ZAGS_PACK)businessObject;
					opk.Status.Value = 0;
					opk.Edit();
					process.SendOnServer = false;
					break;
				case PackClose:
					var cpk = (IXRARIX.Entities.ZAGS_PACK)businessObject;
					cpk.Status.Value = 1;
					cpk.Edit();
					process.SendOnServer = false;
					break;
				case PackProcessing:
					var opkr = (IXRARIX.Entities.ZAGS_PACK)businessObject;

					// Selects this pack's dead-info rows whose Status is still 0. If any exist,
					// ProcessingDeadInfoToERZ runs only after the user presses OK; for example,
					// with 3 such rows, Cancel means nothing is processed.
					Sampling sDI = new Sampling();
					sDI.Set("IXRARIX.ZAGS_DEAD_INFO");
					ExpressionList conditions = new ExpressionList();
					conditions.Add(new EqualExpression(IXRARIX.Entities.ZAGS_DEAD_INFO.sipZagsPack, new ConstantExpression(opkr.PrimaryKey)));
					conditions.Add(new EqualExpression(IXRARIX.Entities.ZAGS_DEAD_INFO.sichStatus, new ConstantExpression(0)));
					sDI.Filter = conditions;
					if (sDI.Samples.Count == 0 || MessageBox.Show("В пакете имеются нерассмотренные люди, они не будут отправлены в ЕРЗ", "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
					{
						IXRARIX.Processes.ImportOuterInfoProcess.ProcessingDeadInfoToERZ(opkr);
					}
					process.SendOnServer = false;
					break;
			}
		}

		/// <summary>
		/// Completion callback for ProcessAndSend; it ignores its arguments and only shows an
		/// information message.
		/// </summary>
		void resFunc(Process p, ProcessOutput po)
		{
			System.Windows.Forms.MessageBox.Show("Пакеты в ЦС успешно отправлены", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion - Run command functions -

		#region - Commands -
		/// <summary>
		/// For PlaversList requests, every command of the object's type is added whatever its
		/// state. For other requests, the commands depend on the object's current properties.
		/// </summary>
		public void DefineCommands(LanguageCommand.Collection collection, IXRARIX.Entities.BusinessObject bo, string context, RaldaVia.Client.LanguageCommand.RequestType requestType)
		{
			if (bo is IXRARIX.Entities.PFR_PACK && requestType == RaldaVia.Client.LanguageCommand.RequestType.PlaversList)
			{
				collection.Add(new RaldaVia.Client.LanguageCommand("Запросить ненайденных В ПФР", SendMessage).Make());
				collection.Add(new RaldaVia.Client.LanguageCommand("Загрузить дополнительный файл", LoadMessageAnswer).Make());
				collection.Add(new RaldaVia.Client.LanguageCommand("Обработать результаты сообщений", ProcessAndSend).Make());
			}
			else if (bo is IXRARIX.Entities.PFR_PACK && ((IXRARIX.Entities.PFR_PACK)bo).PfrAdditionalFile != null)
			{
				collection.Add(new RaldaVia.Client.LanguageCommand("Обработать результаты сообщений", ProcessAndSend).Make());
			}
			else if (bo is IXRARIX.Entities.PFR_PACK)
			{
				collection.Add(new RaldaVia.Client.LanguageCommand("Запросить ненайденных В ПФР", SendMessage).Make());
				collection.Add(new RaldaVia.Client.LanguageCommand("Загрузить дополнительный файл", LoadMessageAnswer).Make());
			}

			if (bo is IXRARIX.Entities.ZAGS_PACK && requestType == RaldaVia.Client.LanguageCommand.RequestType.PlaversList)
			{
				collection.Add(new RaldaVia.Client.LanguageCommand("Открыть", PackOpen).Make());
				collection.Add(new RaldaVia.Client.LanguageCommand("Закрыть", PackClose).Make());
				collection.Add(new RaldaVia.Client.LanguageCommand("Сформировать сообщения в ЕРЗ", PackProcessing).Make());
			}
			else if (bo is IXRARIX.Entities.ZAGS_PACK && ((IXRARIX.Entities.ZAGS_PACK)bo).Status.Value == 0)
			{
				collection.Add(new RaldaVia.Client.LanguageCommand("Закрыть", PackClose).Make());
			}
			else if (bo is IXRARIX.Entities.ZAGS_PACK)
			{
				collection.Add(new RaldaVia.Client.LanguageCommand("Открыть", PackOpen).Make());
				collection.Add(new RaldaVia.Client.LanguageCommand("Сформировать сообщения в ЕРЗ", PackProcessing).Make());
			}

			if (bo is IXRARIX.Entities.ZAGS_DEAD_INFO)
			{
				// These separators, keyed by ZAGS_PACK properties, are added to dead-info items
				// for every request type.
				collection.AddSeparator(IXRARIX.Entities.ZAGS_PACK.prOpenFile);
				collection.AddSeparator(IXRARIX.Entities.ZAGS_PACK.prXMLQuery);

				if (requestType == RaldaVia.Client.LanguageCommand.RequestType.PlaversList)
				{
					collection.Add(new RaldaVia.Client.LanguageCommand("Переместить в идентифицированные", SetInner).Make());
					collection.Add(new RaldaVia.Client.LanguageCommand("Переместить в неидентифицированные", SetOuter).Make());
					collection.Add(new RaldaVia.Client.LanguageCommand("Переместить в рассматриваемые", SetMB).Make());
				}
				else
				{
					// Moves are offered only while the owning pack's Status is 0, and only to the
					// two values the record does not already have; for example, Status 1 yields
					// SetOuter and SetMB. A Status outside 0 to 2 gets no move commands.
					var zdi = (IXRARIX.Entities.ZAGS_DEAD_INFO)bo;
					if (zdi.ZagsPack.Status.Value == 0)
					{
						if (zdi.Status.Value == 0)
						{
							collection.Add(new RaldaVia.Client.LanguageCommand("Переместить в идентифицированные", SetInner).Make());
							collection.Add(new RaldaVia.Client.LanguageCommand("Переместить в неидентифицированные", SetOuter).Make());
						}
						else if (zdi.Status.Value == 1)
						{
							collection.Add(new RaldaVia.Client.LanguageCommand("Переместить в неидентифицированные", SetOuter).Make());
							collection.Add(new RaldaVia.Client.LanguageCommand("Переместить в рассматриваемые", SetMB).Make());
						}
						else if (zdi.Status.Value == 2)
						{
							collection.Add(new RaldaVia.Client.LanguageCommand("Переместить в идентифицированные", SetInner).Make());
							collection.Add(new RaldaVia.Client.LanguageCommand("Переместить в рассматриваемые", SetMB).Make());
						}
					}
				}
			}
		}
		#endregion - Commands -
	}
}
