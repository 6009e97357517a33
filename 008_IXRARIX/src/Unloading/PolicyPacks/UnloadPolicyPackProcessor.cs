/*
 * Runs a background loop that unloads policy pack files to a directory. A start request creates
 * and starts a thread and stores it in a field, and a stop request aborts the thread stored in
 * that field. Each pass of the loop sets the lock flag and reads the unload path and the delay
 * from company settings. It then calls sp_CreateAllPolicyPacks for the current date, writes the
 * XML file of each unfinished pack to the path, saves the pack as finished, and sleeps for the
 * delay before starting again. The loop has no exit condition, so only aborting the thread ends
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using RaldaVia.Common;
using RaldaVia.DataAccess;
using WELTELIN.Server;

using IES.Business;
using IXRARIX.Entities;
using IES.Expressions;

namespace Unloading.PolicyPacks
{
    internal partial class UnloadPolicyPackProcess : ProcessHandlerBase
    {
        public override void Execute(RaldaVia.Common.Process a_oProcess, RaldaVia.Common.ProcessOutput a_oOutput)
        {
            if (
                StringUtil.EqualsEx(
                    RaldaVia.Common.ProcessUtils.GetName(a_oProcess)
                    , "UnloadPolicyPackStartProcess"
                )
            )
            {
                UnloadPolicyPackProcess v_oSelf = this;
                Thread v_oThread = new Thread(UnloadPolicyPackHolder);
                IXRARIX.Expressions.ThreadingUtil.FixateCurrentCultureToThread(v_oThread, true);
                v_oSelf.m_oUnloadPolicyPackHolderThread = v_oThread;
                m_oUnloadPolicyPackHolderThread.Start();
            }

            if (
                StringUtil.EqualsEx(
                    RaldaVia.Common.ProcessUtils.GetName(a_oProcess)
                    , "UnloadPolicyPackStopProcess"
                )
            )
            {
                // Abort raises a ThreadAbortException inside the loop, which is handled by the
                // catch block below.
                m_oUnloadPolicyPackHolderThread.Abort();
            }
        }

        private void UnloadPolicyPackHolder()
        {
            // The delay is in seconds, so 3600 is one hour. It is set here as well so that the
            // catch block has a value to use if the very first pass fails.
            int v_nDelayTimeInSeconds = 3600;
            while (true)
            {
                try
                {
                    SettingsAccessProcess.LocalSettingsAccess.WriteUnloadPolicyPackLock(true);

                    string v_sPath = "";
                    // Reset on each pass, so if the delay setting is removed the loop falls back
                    // to one hour instead of keeping the previous value.
                    v_nDelayTimeInSeconds = 3600;
                    string v_sUnloadPolicyPackHolder2UnloadPathParametr = "UnloadPolicyPackHolder2UnloadPathParametr";
                    string v_sUnloadPolicyPackHolder2UDelayTimeParametr = "UnloadPolicyPackHolder2UDelayTimeParametr";
                    

                    var v_oCompanySettingsParameterQueryData =
                        new iesBsn.entityQueryData("IES.COMPANY_SETTINGS_PARAMETER");
                    v_oCompanySettingsParameterQueryData.setLookupArguments(new LookupFactory.LookupArguments());
                    v_oCompanySettingsParameterQueryData.getFields().Add(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey);
                    v_oCompanySettingsParameterQueryData.getFields().Add(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamValue);
                    

                    // The Or group matches rows whose key equals either of the two setting names,
                    // so a single query fetches both settings.
                    var v_oFilter = new FilterGroup(FilterGroupOperator.Or);
                    v_oFilter.addCondition(
                        new FilterClause(
                            IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey,
                            new ConstantValue(v_sUnloadPolicyPackHolder2UnloadPathParametr)
                        )
                    );
                    v_oFilter.addCondition(
                        new FilterClause(
                            IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey,
                            new ConstantValue(v_sUnloadPolicyPackHolder2UDelayTimeParametr)
                        )
                    );
                    v_oCompanySettingsParameterQueryData.Filter = v_oFilter;


                    EntityCollection v_nCompanySettingsParameterList =
                        iesBsn.dataAccess.getLocal().executeQuery(v_oCompanySettingsParameterQueryData);
                    // Rows are matched by key. If the same key occurs more than once, the last row
                    // in the collection wins.
                    foreach (IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER v_oCompanySettingsParameter in v_nCompanySettingsParameterList)
                    {
                        if (StringUtil.EqualsEx(v_oCompanySettingsParameter.ParamKey.ToString()
                            , v_sUnloadPolicyPackHolder2UnloadPathParametr))
                        {
                            v_sPath = v_oCompanySettingsParameter.ParamValue.ToString();
                        }
                        if (StringUtil.EqualsEx(v_oCompanySettingsParameter.ParamKey.ToString()
                            , v_sUnloadPolicyPackHolder2UDelayTimeParametr))
                        {
                            // For example, a stored value of "600" makes the loop wait ten minutes
                            // between passes.
                            v_nDelayTimeInSeconds = WELTELIN.Server.TypeConversationUtil.ToInt(v_oCompanySettingsParameter.ParamValue.ToString());
                        }
                    }
                    // Without a path there is nowhere to write files. The lock is cleared before
                    // the sleep, the message is logged and the pass is retried after the delay,
                    // and the finally block clears the lock once more.
                    if (StringUtil.IsEmptyOrSpace(v_sPath))
                    {
                        SettingsAccessProcess.LocalSettingsAccess.WriteUnloadPolicyPackLock(false);
                        LogUtil.LogInfo("UnloadPolicyPackHolder: Требуется заполнить параметр UnloadPolicyPackHolder2UnloadPathParametr в COMPANY_SETTINGS_PARAMETER");
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(v_nDelayTimeInSeconds));
                        continue;
                    }

                    var v_oParams = new Dictionary<string, object>();
                    // The same current date is passed for all three procedure parameters.
                    DateTime v_oDateTime = DateUtil.CurrentDate();
                    v_oParams.Add("DateBegin", v_oDateTime);
                    v_oParams.Add("DateEnd", v_oDateTime);
                    v_oParams.Add("date", v_oDateTime);

                    // Packs are created before the query below, so packs created in this pass are
                    // written in the same pass.
                    iesBsn.dataAccess.getLocal().executeNonQuery("sp_CreateAllPolicyPacks", v_oParams);

                    // Only packs not yet finished are selected. Each is marked finished after its
                    // file is written, so a pack whose write failed is picked up by a later pass.
                    var v_oPolicyPackQueryFilter = new FilterClause(
                        new FieldSelectorFactory.FieldList(IXRARIX.Entities.POLICY_PACK.siaIsFinished)
                        , new ConstantValue(false)
                    );
                    var v_oPolicyPackQueryData =
                          new iesBsn.entityQueryData("IES.POLICY_PACK", v_oPolicyPackQueryFilter);


                    EntityCollection v_nPolicyPackList =
                        iesBsn.dataAccess.getLocal().executeQuery(v_oPolicyPackQueryData);
                    if (v_nPolicyPackList.Count != 0)
                    {
                        foreach (IXRARIX.Entities.POLICY_PACK v_oPolicyPack in v_nPolicyPackList)
                        {

                            // The pack file XML field is added to the lazy field list before
                            // loadPackFileXmlEntity reads the name and data.
                            v_oPolicyPack.getLazzyFields().Add(IXRARIX.Entities.POLICY_PACK.silPackFileXml);

                            v_oPolicyPack.switchToRemoteState(false);
                            IXRARIX.Entities.PACK_FILE_XML v_oPackFileXmlEntity =
                                                    v_oPolicyPack.loadPackFileXmlEntity();

                            string v_sUnloadDir = v_sPath;

                            // The directory is checked for every pack and created when it is
                            // missing.
                            if (!StringUtil.IsValidDirectory(v_sUnloadDir))
                            {
                                DirectoryUtil.CreateDirectory(v_sUnloadDir);
                            }

                            // FileMode.Create overwrites an existing file of the same name, so a
                            // retried pack replaces its earlier file.
                            using (FileStream v_oFileStream = new FileStream(Path.Combine(v_sUnloadDir, TypeConvertor.ToString(v_oPackFileXmlEntity.getPackFileXmlName()))
                                                                       , FileMode.Create))
                            {
                                v_oFileStream.Write((byte[])v_oPackFileXmlEntity.getPackFileXmlData().Clone()
                                       , 0, ((byte[])v_oPackFileXmlEntity.getPackFileXmlData().Clone()).Length);
                            }

                            // The finished state is saved after the file write. If writing fails,
                            // the pack is retried on a later pass.
                            v_oPolicyPack.getState().switchToFinishedState(true);
                            iesBsn.dataAccess.getLocal().executeEntityUpdate(v_oPolicyPack);
                        }
                    }

                    // This sleep is still inside the try block, so on a normal pass the lock flag
                    // stays set during the delay and is cleared in the finally block only
                    // afterwards.
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(v_nDelayTimeInSeconds));
                    continue;
                }
                catch (System.Exception e)
                {
                    // Any other exception is logged, followed by a wait of the current delay
                    // before the next pass. For a ThreadAbortException the sleep is skipped, and
                    // the runtime raises the abort again at the end of the catch block, so the
                    // thread ends after the finally block runs.
                    LogUtil.LogInfo(StringUtil.Format("Выгрузка пакета полисов. Произошла ОШИБКА!!! {0}", ExceptionUtil.GetMessage(e)));
                    if (!(e is ThreadAbortException))
                    {
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(v_nDelayTimeInSeconds));
                    }
                    continue;
                }
                finally
                {
                    // This runs at the end of every pass, including the passes that continue and
                    // the abort, so the lock flag is left cleared when the thread ends.
                    SettingsAccessProcess.LocalSettingsAccess.WriteUnloadPolicyPackLock(false);
                }

            }


        }

    }
}
