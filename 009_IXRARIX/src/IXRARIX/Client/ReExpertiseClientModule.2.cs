using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;

using GEst.Client.ClientModules;
using RaldaVia.Entities;
using RaldaVia.Client;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;

namespace IXRARIX.Client
{
    partial class ReExpertiseClientModule: RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {

        public new static bool IsLoaded
        {
            get { return RaldaVia.Client.ClientModuleBase.IsLoaded(typeof(ReExpertiseClientModule)); }
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            var toolBar = commands.Collection("ТулбарДляОператоров");
            var menuWork = commands.Collection("Модуль реэкспертизы/Сервис/Загрузка");
            // currSMO is dereferenced through ToT() here before the null test further down, so
            // that later test never sees a null that got this far.
            var currSMO = ((CurrentVCPrincipal<string>)
                ApplicationShell.User).GetAttribute<RaldaVia.Entities.CheckedCurrentUserSMO>(0);

            string smoType = string.Empty;
            // TypeSMO 1 gets the insurer label plus the bank-load menu item and the optional
            // results import button. TypeSMO 0 gets the fund label. Any other value leaves smoType
            // empty, so captions read "от " with nothing after.
            if (currSMO.ToT().TypeSMO.Equals(1))
            {
                smoType = "СМО";
                if (features["loadReExpertise"] != null)
                {
                    toolBar.AddFirst(new Command("Импортировать результаты реэкспертизы", "loadReExpertise"), "IES.Client", "IES.Client.Resources.document_revert.ico", ControlButtonStyle.ImageAndText);
                }
                menuWork.Add(new Command("Загрузить сведения об исполнении по банку", "ManualLoadBank"));
            }

            else if (currSMO.ToT().TypeSMO.Equals(0))
                smoType = "ТФОМС";

            var selmenu = commands.Collection("Модуль реэкспертизы/Сервис/Выбрать для реэкспертизы");
            selmenu.Add(new Command("Создать отбор по элементам акта экспертизы", "SmoActSelectionProcess"));
            selmenu.Add(new Command("Создать отбор по законченным случаям", "SchetSluchAccSelectionProcess"));
            selmenu.Add(new Command("Создать отбор по сведениям о случае", "SchetSluchSelectionProcess"));

            // Feature presence only sets a flag here. GetContextMenu reads it later to decide
            // whether Delete stays on act menus.
            if (features["CanDeleteSmoAct"] != null)
            {
                canDeleteSmoAct = true;
            }
            if (features["ManualLoadSmoAct"] != null)
            {
                toolBar.AddFirst(new Command(string.Format("Загрузить акт экспертизы от {0}", smoType), "ManualLoadSmoAct"), "IES.Client", "IES.Client.Resources.document_revert.ico", ControlButtonStyle.ImageAndText);
            }
            // The menu entry for loading an act is added for every user. Only the toolbar button
            // above depends on the ManualLoadSmoAct feature.
            menuWork.Add(new Command(string.Format("Загрузить акт экспертизы от {0}", smoType), "ManualLoadSmoAct"));
            // Registers the tree-link placement under the same "Acts from ..." caption that is
            // used for the collection below. Both are built from smoType, so they must stay
            // formatted alike.
            GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement(
                string.Format("Акты от {0}", smoType), "SetTreeLinks", string.Empty));
            var menuOpenSmoAct = commands.Collection(string.Format("Акты от {0}", smoType));
            var linkToItemCommand = new LinkToTreeCommandDefinition();
            linkToItemCommand.Caption = "Акты экспертизы";
            linkToItemCommand.AutomaticallyCollapseNode = true;
            // Picks the act node type for the "Acts" tree link. The main-fund variant is used only
            // when the user has a non-empty owner code and IsMainTF() holds; otherwise, including
            // when currSMO is null, the plain act node is linked.
            if (currSMO != null && !currSMO.ToT().TF_OKATO_OWNER.IsNullOrEmpty() && currSMO.ToT().IsMainTF())
            {
                linkToItemCommand.NodeTypeToTag = "IES.MAIN_SMO_ACT";
                linkToItemCommand.ConnectedPropertyOrClassName = "IES.MAIN_SMO_ACT";
            }
            else
            {
                linkToItemCommand.NodeTypeToTag = "IES.SMO_ACT";
                linkToItemCommand.ConnectedPropertyOrClassName = "IES.SMO_ACT";
            }
            menuOpenSmoAct.Add(RaldaVia.Client.Commands.TreeLinkCommands.SetupTreeLinkCommand(new Command(RaldaVia.Client.Commands.TreeLinkCommands.Name, linkToItemCommand)));
            linkToItemCommand = new LinkToTreeCommandDefinition();
            linkToItemCommand.Caption = "Файлы актов";
            linkToItemCommand.NodeTypeToTag = "IES.SMO_EXPERTISE_ACT";
            linkToItemCommand.ConnectedPropertyOrClassName = "IES.SMO_EXPERTISE_ACT";
            linkToItemCommand.AutomaticallyCollapseNode = true;
            menuOpenSmoAct.Add(RaldaVia.Client.Commands.TreeLinkCommands.SetupTreeLinkCommand(new Command(RaldaVia.Client.Commands.TreeLinkCommands.Name, linkToItemCommand)));
        }

        /// <summary>
        /// Declares every command key this module handles, together with the entity it applies to;
        /// a null entity means the command is not tied to one. A key handled elsewhere in the
        /// module but missing from this list may not be offered.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MAIN_SMO_ACT"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SMO_ACT"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SMO_EXPERTISE_ACT"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SMO_ACT_ITEM"));

            result.Add(new ProcessKey("DropReExpertise", "IES.MEDICAL_REQUEST"));
            result.Add(new ProcessKey("ManualLoadSmoAct", null));
            result.Add(new ProcessKey("ManualLoadBank", null));
            result.Add(new ProcessKey("loadReExpertise", null));
            result.Add(new ProcessKey("NewSelection", null));
            result.Add(new ProcessKey("NewSelectionMain", null));
            result.Add(new ProcessKey("NewSelectionFromSmoAct", null));
            result.Add(new ProcessKey("NewSelectionFromSchetSluch", null));
            result.Add(new ProcessKey("NewSelectionFromSchetSluchAccomplished", null));

            result.Add(new ProcessKey("DoOpen", "IES.SMO_EXPERTISE_ACT"));
            result.Add(new ProcessKey("DoClose", "IES.SMO_EXPERTISE_ACT"));
            result.Add(new ProcessKey("SmoActSelectionProcess", null));
            result.Add(new ProcessKey("SchetSluchAccSelectionProcess", null));
            result.Add(new ProcessKey("SchetSluchSelectionProcess", null));

            return result;
        }

        /// <summary>
        /// Adjusts a context menu built by the host. Removals run before additions, so the module's
        /// own commands are never stripped out.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo is IMedicalRequest || bo is ISchetSluchAccomplished)
            {
                collection.Remove(BusinessObject.EVENT_ADD);
                collection.Remove(BusinessObject.EVENT_DELETE);
                // Selection commands are offered only when the expertise module allows
                // re-expertise. Add and Delete are removed either way.
                if (MedicalExpertiseClientModule.CanReExpertise)
                {
                    if (bo is ISchetSluchAccomplished)
                    {
                        collection.Add(new Command("Создать отбор", "NewSelection"), null, null);
                    }
                    if (bo is IMedicalRequest)
                    {
                        collection.Add(new Command("Создать отбор", "NewSelectionMain"), null, null);
                    }
                }            
            }
            else if (bo is IMedicalExpertiseRequest)
            {
                // In aggregation mode the drop command is always offered. For a single request it
                // appears only once an expertise result exists.
                if (requestType == GEst.Entities.Base.RequestType.Aggregation)
                {
                    collection.Add(new Command("Удалить импортированную обработку", "DropReExpertise"), null, null);
                }
                else if (((IMedicalExpertiseRequest)bo).getExpertiseResult() != null)
                {
                    collection.Add(new Command("Удалить импортированную обработку", "DropReExpertise"), null, null);
                }
            }
            // Checked apart from the chain above, so an object that also matches one of the
            // earlier interfaces still gets the act adjustments.
            var smoAct = bo as IReExpertiseSmoAct;
            if (smoAct != null)
            {
                collection.Remove(BusinessObject.EVENT_ADD);
                if (!canDeleteSmoAct)
                {
                    collection.Remove(BusinessObject.EVENT_DELETE);
                }

                // In aggregation mode both Open and Close are shown, because the state is not
                // known for a group.
                if (requestType == GEst.Entities.Base.RequestType.Aggregation)
                {
                    collection.AddLast(new Command("Открыть", "DoOpen"), null, null);
                    collection.AddLast(new Command("Закрыть", "DoClose"), null, null);
                }
                else if (smoAct.getFileDTO() != null)
                {
                    // A file state equal to 1 offers Open. Any other value, including an empty
                    // state, offers Close. When the act has no file, neither command is shown.
                    if (!smoAct.getFileDTO().getState().IsNullOrEmpty()
                        && smoAct.getFileDTO().getState().ToT().Equals(1))
                    {
                        collection.AddLast(new Command("Открыть", "DoOpen"), null, null);
                    }
                    else
                    {
                        collection.AddLast(new Command("Закрыть", "DoClose"), null, null);
                    }
                }
            }
        }
    }
}
