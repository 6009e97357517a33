/*
 * Builds the client's medical expertise menu and subscribes this module to its commands, all
 * within LoadMenu. The method first turns the features table into boolean properties. It then adds
 * the active lists (one item per expertise folder, requests, optional summary acts and medical
 * acts) and an Архив section that mirrors them with the archive flag required to be true. Each
 * item carries a CommandClientActions whose FetchShema and OpenShema are AND-ed condition lists,
 * scoped to the current branch's company or to the current worker or user unless
 * MainOfficeClientModule is loaded. Last, it registers this module through Binder.On for every
 * command and entity-type pair it serves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Entities;
using IXRARIX.Client.Collections;
using IXRARIX.Client.Views.MedicalAct;
using IXRARIX.Client.Views.Schet;
using IXRARIX.Client.Views.Schet.OMS;
using IXRARIX.Client.Views.Schet.OMSSchetSluch;
using IXRARIX.Entities;
using IES.Expressions.Entities;
using IES.ALRITO.Common;
using RaldaVia.Common;
using RaldaVia.Component;
using RaldaVia.Entities.ComponentModel;
using RaldaVia.Expressions.Entities;
using RaldaVia.Service;
using IES.Provider;
using RaldaVia.Component.Collections;
using IXRARIX.Client.Core;
using RaldaVia.Client;
using IXRARIX.Client.Menu;
using RaldaVia.WinForms.Collections;
using RaldaVia.WinForms.Presentation;
using RaldaVia.WinForms.Controls.BasicControls;
using RaldaVia.WinForms.Controls.GridView;
using GEst.Collections;
using GEst.Expression;
using RaldaVia.WinForms.Site.Collections;
using IXRARIX.Client.Collections.MedicalAct;
using RaldaVia.Client.MailProcessing;
using RaldaVia.Client.Settings;
using RaldaVia.Expressions.Functions;
using RaldaVia.SDProcessing;
using RaldaVia.SDProcessing.Client;
using RaldaVia.SDProcessing.Entities;
using RaldaVia.WinForms.Common;
using IXRARIX.Common.Entities.PERSISTENT_IF;
using IXRARIX.Client.Collections.MedicalExpertise;
using RaldaVia.Expressions;
using IXRARIX.Client.Views.Interaction;
using RaldaVia.WinForms.Controls;
using IXRARIX.Client.Forms;
using IXRARIX.Client.Models.Schet;
using IES.ALRITO.Common.Reestr;
using IES.Provider.Mongo;
using RaldaVia.WinForms_WPF.Presentation;
using RaldaVia.Common.ConfigurationManager;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule : ClientModuleBase, IMedicalRequest, IApplyPatches, IOmsmtrClientModule
    {
        /// <summary>
        /// Runs in three stages whose order matters: feature flags first, because later steps read
        /// them (CanReExpertise filters folders, DontShowMedicalActFolder can hide an item); then
        /// the menus; then the command registrations. Folders, company settings and the current
        /// branch, worker and user are all read during this one call.
        /// </summary>
        public override void LoadMenu(CommandMenuItem commands, Hashtable features)
        {
            // A flag is on whenever its key is present, whatever its value, because the Hashtable
            // indexer gives null only for a missing key. For example, features["AndMode"] = false
            // still sets AndModefeature to true.
            this.SetAllRadioButtonFeature = features["SetAllRadioButton"] != null;
            this.MultiEKMP = features["MultiEKMP"] != null;
            this.AndModefeature = features["AndMode"] != null;
            this.CanAddMEKfeature = features["CanAddMEK"] != null;
            // Neighbouring keys drop the property's suffix (AndMode gives AndModefeature,
            // CanAddMEK gives CanAddMEKfeature). This key already ends in "feature", so the
            // configuration entry must be named CanEditExpTypefeature.
            this.CanEditExpTypefeature = features["CanEditExpTypefeature"] != null;
            this.ShowPodvidfeature = features["ShowPodvid"] != null;
            this.DontShowMedicalActFolder = features["DontShowMedicalActFolder"] != null;
            this.GetSluchFromAccomplished = features["GetSluchFromAccomplished"] != null;
            this.LightCloseMedicalAct = features["LightCloseMedicalAct"] != null;
            this.LightOpenMedicalAct = features["LightOpenMedicalAct"] != null;
            this.CantEditRequestNumber = features["CantEditRequestNumber"] != null;
            this.WithoutSchetActItemFilter = features["WithoutSchetActItemFilter"] != null;
            this.FactOnSL = features["FactOnSL"] != null;
            this.CanAddMedicalErrorWithZeroSump = features["CanAddMedicalErrorWithZeroSump"] != null;
            this.CheckForLO = features["CheckForLO"] != null;
            this.CheckExpertDisable = features["CheckExpertDisable"] != null;
            this.CanReExpertise = features["CanReExpertise"] != null;
            this.OnlyOneFactCheck = features["OnlyOneFactCheck"] != null;
            this.IsManyMEE = features["IsManyMEE"] != null;
            this.ExpertizeWithoutCheck = features["ExpertizeWithoutCheck"] != null;
            // медицинская экспертиза

            CommandMenuItem xMedicalExpertise = commands.AddMenu("Медицинская экспертиза");
            // The folder items below go straight under the top-level menu; this alias names that
            // target.
            CommandMenuItem xMedicalExpertiseFolder = xMedicalExpertise;

            // Shared OpenShema condition list for every folder item. It gets a worker condition
            // only when a current worker exists; otherwise it stays empty.
            GEst.Collections.IList<GEst.Expression.Lexem> by_shema_worker = new GEst.Collections.List<GEst.Expression.Lexem>();

            if (LocalConfiguration.CurrentWorker != null)
            {
                by_shema_worker.Add(new Path(MEDICAL_EXPERTISE.sipWorker)
                         .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentWorker) { Tag = null })
                                      );
            }

            // Keeps active folders, and skips folders whose IsReexpertise is true unless the
            // CanReExpertise feature is on. A null IsReexpertise passes, because null != true.
            // Example: a folder with IsActive true and IsReexpertise true appears only when
            // features contains CanReExpertise. Each remaining folder becomes one submenu item.
            foreach (MEDICAL_EXPERTISE_FOLDER o in (new LinqMetaData()).MEDICAL_EXPERTISE_FOLDER.Where(LGC.Do(delegate (MEDICAL_EXPERTISE_FOLDER x) { return x.IsActive.Value; })).Where(LGC.Do(x => CanReExpertise || x.IsReexpertise != true)))
            {
                // A fresh actions object per folder, so each item keeps its own conditions.
                CommandClientActions commandClientActions2 = new CommandClientActions();

                // Rebuilt on every iteration so the folder condition added below does not pile up
                // across folders.
                GEst.Collections.IList<GEst.Expression.Lexem> by_shema_2 = new GEst.Collections.List<GEst.Expression.Lexem>();

                // Not archived means IsArchive is false or null. Rows with a null flag therefore
                // show only in the active lists, since the archive lists below test for true
                // alone.
                by_shema_2.Add(new Path(MEDICAL_EXPERTISE.siaIsArchive).EQ((GEst.Expression.Lexem)new Constant(false)).OR(new Path(MEDICAL_EXPERTISE.siaIsArchive).IsNull()));

                // Ownership scoping applies only when MainOfficeClientModule is not loaded. When
                // it is loaded, no ownership condition is added and only the archive and folder
                // conditions remain.
                if (!MainOfficeClientModule.IsLoaded())
                {
                    // Company scope comes first: it matches records whose user's branch belongs to
                    // the current branch's company. Without a branch or company, the code falls
                    // back to records whose worker is the current worker.
                    BRANCH xBranch = LocalConfiguration.CurrentBrunch;
                    if (xBranch != null && xBranch.Company != null)
                    {
                        by_shema_2.Add(new Path(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch, BRANCH.sipCompany)
                               .EQ(new PrimaryKeyVariable(xBranch.Company) { Tag = null })
                          );
                    }
                    else
                    {
                        by_shema_2.Add(new Path(MEDICAL_EXPERTISE.sipWorker)
                               .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentWorker) { Tag = null })
                          );
                    }
                }

                // Restricts this item's list to expertises filed under the current folder.
                by_shema_2.Add(new Path(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder)
                       .EQ(new PrimaryKeyVariable(o) { Tag = null })
                  );

                // Wraps the list in a single AND, so every entry must hold for a row to match, and
                // casts it to Deflate<Lexem> for assignment.
                commandClientActions2.FetchShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shema_2));
                // OpenShema uses the worker-only list built at the top, without company scoping.
                commandClientActions2.OpenShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shema_worker));

                // The folder's Context becomes the form Type. The archive loop appends "_archive"
                // to the same Context, which keeps its Type distinct from this one.
                xMedicalExpertiseFolder.AddSubmenu(o.Caption.ToStr(), new CommandFormType("IES.MEDICAL_EXPERTISE")
                {
                    Type = o.Context.ToStr(),
                    ClientActions = commandClientActions2
                });
            }

            CommandClientActions commandClientActions3 = new CommandClientActions();

            // Request conditions: by_shema_3 feeds FetchShema and by_shema_3_users feeds
            // OpenShema.
            GEst.Collections.IList<GEst.Expression.Lexem> by_shema_3 = new GEst.Collections.List<GEst.Expression.Lexem>();
            GEst.Collections.IList<GEst.Expression.Lexem> by_shema_3_users = new GEst.Collections.List<GEst.Expression.Lexem>();

            by_shema_3.Add(new Path(MEDICAL_REQUEST.siaIsArchive).EQ((GEst.Expression.Lexem)new Constant(false)).OR(new Path(MEDICAL_REQUEST.siaIsArchive).IsNull()));
            // Unlike the other conditions, this one compares the request's MedicalExpertise with a
            // PrimaryKeyVariable built only from the entity type name "IES.MEDICAL_EXPERTISE",
            // with no concrete object.
            by_shema_3.Add(new EQ(new Path(MEDICAL_REQUEST.sipMedicalExpertise), new PrimaryKeyVariable("IES.MEDICAL_EXPERTISE", null, null), true));

            // Same company-or-owner scoping as for folders, except that the fallback matches the
            // current user rather than the current worker.
            if (!MainOfficeClientModule.IsLoaded())
            {
                BRANCH xBranch = LocalConfiguration.CurrentBrunch;
                if (xBranch != null && xBranch.Company != null)
                {
                    by_shema_3.Add(new Path(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany)
                            .EQ(new PrimaryKeyVariable(xBranch.Company) { Tag = null })
                    );
                }
                else
                {
                    by_shema_3.Add(new Path(MEDICAL_REQUEST.sipUsers)
                           .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentUser) { Tag = null })
                      );
                }

            }

            // The request OpenShema always carries the current-user condition, whether or not
            // MainOfficeClientModule is loaded.
            by_shema_3_users.Add(new Path(MEDICAL_REQUEST.sipUsers)
                   .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentUser) { Tag = null })
              );

            commandClientActions3.FetchShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shema_3));
            commandClientActions3.OpenShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shema_3_users));

            // DefaultSortField and UsePrevForm are set the same way on every list item in this
            // method except the folder items.
            CommandMenuItem xRequest = xMedicalExpertise.AddSubmenu("Заявки", new CommandFormType("IES.MEDICAL_REQUEST")
            {
                Type = "IES.MEDICAL_REQUEST",
                DefaultSortField = "COLOR_TYPE",
                UsePrevForm = true,
                ClientActions = commandClientActions3
            });


            // Summary acts are switched on by the first entry returned by GetValues(), not by the
            // current branch's company. The archive section below looks settings up by that
            // company instead, so the two sections can disagree. Example: the first entry has
            // IsCreateMainMedicalActs true and the branch company's entry has false; the active
            // menu then gets summary acts while the archive shows plain medical acts.
            COMPANY_SETTINGS headerCompany = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            // Null and false both leave summary acts off; only an explicit true enters the block.
            if (headerCompany != null && (headerCompany.IsCreateMainMedicalActs).HasValue && headerCompany.IsCreateMainMedicalActs == true)
            //-----------------------МЕД АКТ-------------------------------------------------++++++++++++++++++
            {
                CommandClientActions commandClientActions4 = new CommandClientActions();

                // This item is created first and receives its actions afterwards. Those actions
                // hold only an archive condition, with no ownership scope and no OpenShema.
                CommandMenuItem xMainMedicalActs = xMedicalExpertise.AddSubmenu("Медицинские акты (сводные)", new CommandFormType("IES.MAIN_MEDICAL_ACT")
                {
                    Type = "IES.MAIN_MEDICAL_ACT",
                    DefaultSortField = "COLOR_TYPE",
                    UsePrevForm = true
                });

                GEst.Collections.IList<GEst.Expression.Lexem> by_shemamed_4 = new GEst.Collections.List<GEst.Expression.Lexem>();

                by_shemamed_4.Add(new Path(MAIN_MEDICAL_ACT.siaIsArchive).EQ((GEst.Expression.Lexem)new Constant(false)).OR(new Path(MAIN_MEDICAL_ACT.siaIsArchive).IsNull()));

                commandClientActions4.FetchShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemamed_4));
                xMainMedicalActs.ClientActions = commandClientActions4;

                // Read by the check that decides whether the plain medical acts item is shown.
                // This method only ever sets it to true, so this assignment must run before that
                // check.
                WorkWithMainMedicalAct = true;
            }
            //------------------------------END - Мед Акт------------

            CommandClientActions commandClientActions = new CommandClientActions();

            // Medical act conditions follow the request pattern: company scope or current user for
            // FetchShema, and current user for OpenShema.
            GEst.Collections.IList<GEst.Expression.Lexem> by_shemamed = new GEst.Collections.List<GEst.Expression.Lexem>();
            GEst.Collections.IList<GEst.Expression.Lexem> by_shemamed_users = new GEst.Collections.List<GEst.Expression.Lexem>();

            by_shemamed.Add(new Path(MEDICAL_ACT.siaIsArchive).EQ((GEst.Expression.Lexem)new Constant(false)).OR(new Path(MEDICAL_ACT.siaIsArchive).IsNull()));

            if (!MainOfficeClientModule.IsLoaded())
            {
                BRANCH xBranch = LocalConfiguration.CurrentBrunch;
                if (xBranch != null && xBranch.Company != null)
                {
                    by_shemamed.Add(new Path(MEDICAL_ACT.sipUsers, USERS.sipBranch, BRANCH.sipCompany)
                            .EQ(new PrimaryKeyVariable(xBranch.Company) { Tag = null })
                    );
                }
                else
                {
                    by_shemamed.Add(new Path(MEDICAL_ACT.sipUsers)
                           .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentUser) { Tag = null })
                      );
                }
            }

            by_shemamed_users.Add(new Path(MEDICAL_ACT.sipUsers)
                   .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentUser) { Tag = null })
              );

            commandClientActions.FetchShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemamed));
            commandClientActions.OpenShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemamed_users));

            // The plain item is hidden only when summary acts are enabled and
            // DontShowMedicalActFolder is on. Examples: summary acts on and feature absent, shown;
            // summary acts off and feature present, shown; both on, hidden. The actions above are
            // built in every case.
            if (!WorkWithMainMedicalAct || !DontShowMedicalActFolder)
            {

                CommandMenuItem xMedicalAct = xMedicalExpertise.AddSubmenu("Медицинские акты", new CommandFormType("IES.MEDICAL_ACT")
                {
                    Type = "IES.MEDICAL_ACT",
                    DefaultSortField = "COLOR_TYPE",
                    UsePrevForm = true,
                    ClientActions = commandClientActions
                });
            }
            //-------------------------АРХИВ-----------------------------+++++++++++++++++++++++------
            CommandMenuItem xArchive = xMedicalExpertise.AddMenu("Архив");

            // Archive counterparts of the folder lists: by_shemaArc keeps expertises whose
            // IsArchive is exactly true, and by_shemaArcWorker supplies the worker-only OpenShema.
            GEst.Collections.IList<GEst.Expression.Lexem> by_shemaArc = new GEst.Collections.List<GEst.Expression.Lexem>();
            GEst.Collections.IList<GEst.Expression.Lexem> by_shemaArcWorker = new GEst.Collections.List<GEst.Expression.Lexem>();

            by_shemaArc.Add(new Path(MEDICAL_EXPERTISE.siaIsArchive).EQ((GEst.Expression.Lexem)new Constant(true)));

            // Same company-or-worker scoping as the active folder items, applied only without
            // MainOfficeClientModule.
            if (!MainOfficeClientModule.IsLoaded())
            {
                BRANCH xBranch = LocalConfiguration.CurrentBrunch;
                if (xBranch != null && xBranch.Company != null)
                {
                    by_shemaArc.Add(new Path(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch, BRANCH.sipCompany)
                           .EQ(new PrimaryKeyVariable(xBranch.Company) { Tag = null })
                      );
                }
                else
                {
                    by_shemaArc.Add(new Path(MEDICAL_EXPERTISE.sipWorker)
                           .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentWorker) { Tag = null })
                      );
                }
            }

            if (LocalConfiguration.CurrentWorker != null)
            {
                by_shemaArcWorker.Add(new Path(MEDICAL_EXPERTISE.sipWorker)
                         .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentWorker) { Tag = null })
                                      );
            }

            // медицинская экспертиза

            CommandClientActions commandClientActionsArc2 = new CommandClientActions();

            // Archive items iterate active folders through Search and apply no IsReexpertise
            // filter. Reexpertise folders therefore get an archive item even when CanReExpertise
            // is off.
            foreach (var xo in IXRARIX.Entities.MEDICAL_EXPERTISE_FOLDER.Search(LGC.Do(delegate (MEDICAL_EXPERTISE_FOLDER x) { return x.IsActive.Value; })))
            {
                // Replaced on each iteration, so the instance created before the loop is never
                // attached to an item.
                commandClientActionsArc2 = new CommandClientActions();

                // The folder condition is passed next to the shared by_shemaArc list rather than
                // added to it, which lets one list serve all folders.
                commandClientActionsArc2.FetchShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemaArc, new Path(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder).EQ(
                             new PrimaryKeyVariable(xo) { Tag = null })));
                commandClientActionsArc2.OpenShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemaArcWorker));

                // Uses the same caption as the active item; the "_archive" suffix on Type tells
                // the two forms apart.
                xArchive.AddSubmenu(xo.Caption.ToStr(), new CommandFormType("IES.MEDICAL_EXPERTISE")
                {
                    Type = xo.Context.ToStr() + "_archive",
                    ClientActions = commandClientActionsArc2
                });
            }

            CommandClientActions commandClientActionsArcRequests = new CommandClientActions();

            GEst.Collections.IList<GEst.Expression.Lexem> by_shemaArc_3 = new GEst.Collections.List<GEst.Expression.Lexem>();
            GEst.Collections.IList<GEst.Expression.Lexem> by_shemaArc_3_users = new GEst.Collections.List<GEst.Expression.Lexem>();

            // Archived requests only: IsArchive must equal true, so rows with a null flag never
            // appear here.
            by_shemaArc_3.Add(new Path(MEDICAL_REQUEST.siaIsArchive).EQ((GEst.Expression.Lexem)new Constant(true)));
            by_shemaArc_3.Add(new EQ(new Path(MEDICAL_REQUEST.sipMedicalExpertise), new PrimaryKeyVariable("IES.MEDICAL_EXPERTISE", null, null), true));

            if (!MainOfficeClientModule.IsLoaded())
            {
                BRANCH xBranch = LocalConfiguration.CurrentBrunch;
                if (xBranch != null && xBranch.Company != null)
                {
                    by_shemaArc_3.Add(new Path(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany)
                            .EQ(new PrimaryKeyVariable(xBranch.Company) { Tag = null })
                        );
                }
                else
                {
                    // Without a branch company, archived requests fall back to the current user,
                    // as in the active request list.
                    by_shemaArc_3.Add(new Path(MEDICAL_REQUEST.sipUsers)
                           .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentUser) { Tag = null })
                      );
                }

            }

            // OpenShema for archived requests matches the current user only, with no company
            // scope.
            by_shemaArc_3_users.Add(new Path(MEDICAL_REQUEST.sipUsers)
                   .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentUser) { Tag = null })
              );

            commandClientActionsArcRequests.FetchShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemaArc_3));
            commandClientActionsArcRequests.OpenShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemaArc_3_users));

            // Type gets an "_archive" suffix while the form name stays IES.MEDICAL_REQUEST.
            CommandMenuItem xRequestArc = xArchive.AddSubmenu("Заявки", new CommandFormType("IES.MEDICAL_REQUEST")
            {
                Type = "IES.MEDICAL_REQUEST_archive",
                DefaultSortField = "COLOR_TYPE",
                UsePrevForm = true,
                ClientActions = commandClientActionsArcRequests
            });


            // Settings are looked up by the current branch's company key. With no branch or
            // company the result is null, and the plain medical acts archive is built instead.
            COMPANY_SETTINGS xCompanySettings2 = (LocalConfiguration.CurrentBrunch != null && LocalConfiguration.CurrentBrunch.Company != null)
                ? CompanySettingsHolder.CurrentHolder.GetValue(LocalConfiguration.CurrentBrunch.Company.GetKey())
                : null;

            if (xCompanySettings2 != null && (xCompanySettings2.IsCreateMainMedicalActs).HasValue && xCompanySettings2.IsCreateMainMedicalActs == true)
            {


                // Both branches label the item "Медицинские акты". This one opens summary acts
                // filtered by the archive flag alone, with no ownership scope or OpenShema.
                var xItemArchive = xArchive.AddSubmenu("Медицинские акты", new CommandFormType("IES.MAIN_MEDICAL_ACT")
                {
                    Type = "IES.MAIN_MEDICAL_ACT_archive",
                    DefaultSortField = "COLOR_TYPE",
                    UsePrevForm = true
                });
                var xcomAct = new CommandClientActions();
                GEst.Collections.IList<GEst.Expression.Lexem> by_shemaArcMedAct_2 = new GEst.Collections.List<GEst.Expression.Lexem>();

                by_shemaArcMedAct_2.Add(new Path(MAIN_MEDICAL_ACT.siaIsArchive).EQ((GEst.Expression.Lexem)new Constant(true)));

                xcomAct.FetchShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemaArcMedAct_2));
                xItemArchive.ClientActions = xcomAct;
            }
            else
            {

                // Archived plain medical acts, scoped the same way as the active medical act list.
                CommandClientActions commandClientActionsArc2_2 = new CommandClientActions();

                GEst.Collections.IList<GEst.Expression.Lexem> by_shemaArc_2 = new GEst.Collections.List<GEst.Expression.Lexem>();
                GEst.Collections.IList<GEst.Expression.Lexem> by_shemaArc_2_users = new GEst.Collections.List<GEst.Expression.Lexem>();

                by_shemaArc_2.Add(new Path(MEDICAL_ACT.siaIsArchive).EQ((GEst.Expression.Lexem)new Constant(true)));

                if (!MainOfficeClientModule.IsLoaded())
                {
                    BRANCH xBranch = LocalConfiguration.CurrentBrunch;
                    if (xBranch != null && xBranch.Company != null)
                    {
                        by_shemaArc_2.Add(new Path(MEDICAL_ACT.sipUsers, USERS.sipBranch, BRANCH.sipCompany)
                               .EQ(new PrimaryKeyVariable(xBranch.Company) { Tag = null })
                          );
                    }
                    else
                    {
                        by_shemaArc_2.Add(new Path(MEDICAL_ACT.sipUsers)
                               .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentUser) { Tag = null })
                          );
                    }
                }

                by_shemaArc_2_users.Add(new Path(MEDICAL_ACT.sipUsers)
                       .EQ(new PrimaryKeyVariable(LocalConfiguration.CurrentUser) { Tag = null })
                  );

                commandClientActionsArc2_2.FetchShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemaArc_2));
                commandClientActionsArc2_2.OpenShema = (Deflate<GEst.Expression.Lexem>)(new AND(by_shemaArc_2_users));

                xArchive.AddSubmenu("Медицинские акты", new CommandFormType("IES.MEDICAL_ACT")
                {
                    Type = "IES.MEDICAL_ACT_archive",
                    DefaultSortField = "COLOR_TYPE",
                    UsePrevForm = true,
                    ClientActions = commandClientActionsArc2_2
                });
            }

            // Each call subscribes this module for one command name on one entity type, so a new
            // command or type needs its own call. These registrations run regardless of feature
            // flags or company settings: summary act commands are registered even when no summary
            // act item was created.
            Binder.On("COMMAND_OPEN_FORM", "IES.OMS_SCHET_ZAP", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.OMS_SCHET_SLUCH", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ACCOMPLISHED", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.SCHET_USL", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MTR_SCHET_ZAP", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MTR_SCHET_SLUCH", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_EXPERTISE", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_EXPERTISE_SCHET", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_DESCRIPTION", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_ERROR", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.SCHET", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_ERROR_DESCRIPTION", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.EXPERTISE_TYPE_PODVID", (CommandHandle)this);
            Binder.On("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_ITEM_FACT", (CommandHandle)this);
            // Reestr selection and deselection commands on IES.SCHET.
            Binder.On("SelectReestrs", "IES.SCHET", (CommandHandle)this);
            Binder.On("UnselectReestrs", "IES.SCHET", (CommandHandle)this);
            Binder.On("unloadSchetAct", "IES.OMS_SCHET", (CommandHandle)this);
            // Archiving commands are registered for expertises, requests and both act types, the
            // entities whose lists appear under Архив.
            Binder.On("UndoArchive", "IES.MEDICAL_EXPERTISE", (CommandHandle)this);
            Binder.On("DoArchive", "IES.MEDICAL_EXPERTISE", (CommandHandle)this);
            Binder.On("UndoArchive", "IES.MEDICAL_REQUEST", (CommandHandle)this);
            Binder.On("DoArchive", "IES.MEDICAL_REQUEST", (CommandHandle)this);
            Binder.On("printRequest", "IES.MEDICAL_REQUEST", (CommandHandle)this);
            Binder.On("printRequestReestr", "IES.MEDICAL_REQUEST", (CommandHandle)this);
            Binder.On("printExpertReport", "IES.MEDICAL_REQUEST", (CommandHandle)this);
            Binder.On("printMedicalPersonReport", "IES.MEDICAL_REQUEST", (CommandHandle)this);
            // Medical acts and summary acts share most command names; printAct is registered for
            // medical acts and printMainAct for summary acts.
            Binder.On("openAct", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("closeAct", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("unloadAct", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("SetDateOfPay", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("printAct", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("UndoArchive", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("DoArchive", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("SetIsSended", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("UnSetIsSended", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("GoToRequest", "IES.MEDICAL_ACT", (CommandHandle)this);
            Binder.On("unloadAct", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("openAct", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("closeAct", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("SetDateOfPay", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("UndoArchive", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("DoArchive", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("printMainAct", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("SetIsSended", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("UnSetIsSended", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            Binder.On("GoToRequest", "IES.MAIN_MEDICAL_ACT", (CommandHandle)this);
            // Request subitems and items share most command names. Only subitems get
            // DeleteRequestItem, and only items get SetExpertСonclusion and the ReExp commands.
            Binder.On("SetIsProcessed", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("UnSetIsProcessed", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("WriteDescription", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("SelectSMOError", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("DeleteSMOError", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("COEF_DOC", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("COEF_EXPERT", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("SelectVidEKMP", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("SelectExpert", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("IS_EKMP", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("IS_MEE", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("IS_MEK", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("DeleteRequestItem", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("DeleteRequestItemAndMedicalExpertiseItem", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            // Registered through the MARKING_OFFENSE constant rather than a literal, so the
            // command name follows that constant.
            Binder.On(MARKING_OFFENSE, "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            // EKMP, MEE and MEK are command names separate from IS_EKMP, IS_MEE and IS_MEK above,
            // and each is subscribed on its own.
            Binder.On("EKMP", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("MEE", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("MEK", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("QualityAnswer", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("MDE_EKMP_FACT", "IES.MEDICAL_REQUEST_SUBITEM", (CommandHandle)this);
            Binder.On("SetIsProcessed", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("UnSetIsProcessed", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("WriteDescription", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("SelectSMOError", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("DeleteSMOError", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("COEF_DOC", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("COEF_EXPERT", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("SelectVidEKMP", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("SelectExpert", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            // The "С" in this name is a Cyrillic letter, so only a command spelled with that same
            // character matches.
            Binder.On("SetExpertСonclusion", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("IS_EKMP", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("IS_MEE", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("IS_MEK", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("DeleteRequestItemAndMedicalExpertiseItem", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On(MARKING_OFFENSE, "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("EKMP", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("MEE", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("MEK", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("QualityAnswer", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("MDE_EKMP_FACT", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            // The re-expertise commands are registered whether or not the CanReExpertise feature
            // is on.
            Binder.On("ReExpMatch", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("ReExpMismatch", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("ReExpMismatchWitoutErr", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
            Binder.On("ReExpMismatchAnotherErr", "IES.MEDICAL_REQUEST_ITEM", (CommandHandle)this);
        }

    }
}
