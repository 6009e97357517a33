/*
 * Holds helpers of the attachment-processing handler that turn insured policies into outgoing data
 * and clean up after file loads. FindMatchingMo maps an address to an F003_MO by walking house
 * records and their include criteria. FindActiveAttachment picks an attachment with no SMO codes
 * from a sorted load. FillPersonInfo appends one PERSON_INFO block per call into PERSON_PACK
 * blocks of under 50 entries. CreateMsgServiceChannel and LoadRemoteServerResults reach remote
 * servers over NetTcp channels in parallel, and PostExecute removes temporary import files after
 * the two load processes.
 */
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.SDProcessing;

namespace IXRARIX.Server
{
    internal sealed partial class ProcessAttachmentProcessHandler : BaseHandler
    {
        /// <summary>
        /// Wraps the text and caption in a MessageBoxRequest of kind Question and returns it inside
        /// a Process named GenerateMessageBoxOnClient.
        /// </summary>
        public static RaldaVia.Common.Process BuildMessageBoxProcess(string inErrorText, string inCaption)
        {
            MessageBoxRequest lObject = new MessageBoxRequest();
            lObject.ErrorText = inErrorText;
            lObject.Caption = inCaption;
            lObject.TypeMode = ClientErrorKind.Question;
            return new RaldaVia.Common.Process("GenerateMessageBoxOnClient", lObject);
        }

        /// <summary>
        /// Returns the MO of the first house record whose local street code matches the address,
        /// which names an ownership house code, and whose include criteria accept the address's
        /// house, block and flat. Returns null when the address has no street code or when no
        /// record matches.
        /// </summary>
        private F003_MO FindMatchingMo(QueryResult inHouses, ADDRESS inNonResToMOAddress)
        {
            // Without a local street code no record can match, and this check also keeps the later
            // reads of STREET from hitting a null.
            if (inNonResToMOAddress == null || inNonResToMOAddress.STREET == null || string.IsNullOrWhiteSpace(inNonResToMOAddress.STREET.STREETCODE_LOCAL))
            {
                return null;
            }

            F003_MO lResult = null;
            foreach (STATE_ADDRESS_HOUSE lStateAddressHouse in inHouses)
            {
                // The street comparison uses InvEq on the local codes. Records without an
                // ownership code are skipped because they give no MO key.
                if (lStateAddressHouse.STATE_ADDRESS.STREET.STREETCODE_LOCAL.InvEq(inNonResToMOAddress.STREET.STREETCODE_LOCAL) &&
                    lStateAddressHouse.STATE_ADDRESS.OWNERSHIP_HOUSE.OWNERSHIP_HOUSECODE_LOCAL != null)
                {
                    // Each list stays null unless its criterion is present. The null lists go to
                    // CheckAddressCompliance as they are.
                    List<string> lApplicableHouseNumberFieldList = null, lApplicableHouseLetFieldList = null, lApplicableFlatNumFieldList = null;
                    // For houses, "*" is handled like an empty criterion and leaves the list null.
                    // The houselet and flat criteria have no "*" check, so "*" there is split like
                    // any other value.
                    if (!string.IsNullOrEmpty(lStateAddressHouse.CRITERION_INCLUDE_HOUSES) && lStateAddressHouse.CRITERION_INCLUDE_HOUSES != "*")
                    {
                        lApplicableHouseNumberFieldList = lStateAddressHouse.CRITERION_INCLUDE_HOUSES.SplitWELTELINCriterion();
                    }

                    if (!string.IsNullOrEmpty(lStateAddressHouse.CRITERION_INCLUDE_HOUSELETS))
                    {
                        lApplicableHouseLetFieldList = lStateAddressHouse.CRITERION_INCLUDE_HOUSELETS.SplitWELTELINCriterion();
                    }

                    if (!string.IsNullOrEmpty(lStateAddressHouse.CRITERION_INCLUDE_FLATS))
                    {
                        lApplicableFlatNumFieldList = lStateAddressHouse.CRITERION_INCLUDE_FLATS.SplitWELTELINCriterion();
                    }

                    // Argument order matters here: the address BLOCK is checked against the
                    // houselet list and FLAT against the flat list.
                    if (WELTELINUtils.CheckAddressCompliance(inNonResToMOAddress.HOUSE, inNonResToMOAddress.BLOCK, inNonResToMOAddress.FLAT, lApplicableHouseNumberFieldList, lApplicableHouseLetFieldList, lApplicableFlatNumFieldList))
                    {
                        // The first accepted record wins, so the order of inHouses decides the
                        // result when several records would match.
                        lResult = F003_MO.GetByKey(lStateAddressHouse.STATE_ADDRESS.OWNERSHIP_HOUSE.OWNERSHIP_HOUSECODE_LOCAL);
                        break;
                    }
                }
            }
            
            return lResult;
        }

        /// <summary>
        /// Returns the first attachment, in the loaded sort order, whose new and old SMO codes both
        /// convert to 0 through ToSafeInt. Returns null when no attachment qualifies.
        /// </summary>
        private ATTACHMENT_INFO FindActiveAttachment(INSURED_POLICY inPolicy)
        {
            // Reloads ATTACHMENTS sorted by attach date, then by id, with one direction flag per
            // key. The loop depends on this order to choose which qualifying attachment is
            // returned.
            inPolicy.ATTACHMENTS.LoadWhere(new SortOrder(new PathSegment[] { ATTACHMENT_INFO.siaAttachDate, ATTACHMENT_INFO.siaAttachmentInfoID }), new bool[] { true, false });
            foreach (ATTACHMENT_INFO lAttachment in inPolicy.ATTACHMENTS)
            {
                if (lAttachment.NEW_SMO_CODE.ToSafeInt() == 0 && lAttachment.OLD_SMO_CODE.ToSafeInt() == 0)
                {
                    return lAttachment;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Adds one PERSON_INFO block for the insured to a PERSON_PACK in inBundle, filled from the
        /// insured, attachments, policy and document data. Optional values are left out instead of
        /// being written empty.
        /// </summary>
        private void FillPersonInfo(INSURED_POLICY inPolicy, string inMoCode, List<PackType> inBundle)
        {
            PackType lPHPBlock = null;
            // The loop does not break, so the last pack with fewer than 50 entries is chosen.
            // Example: packs holding 50, 12 and 30 entries give the third one.
            foreach (PackType lBundleItem in inBundle)
            {
                if (lBundleItem.GetChBlN("PersonInfoList").Count < 50)
                {
                    lPHPBlock = lBundleItem;
                }
            }

            // A new pack is created only when every existing pack holds 50 or more entries, or
            // when the bundle is empty. It is added to the caller's list, so later calls reuse it.
            if (lPHPBlock == null)
            {
                lPHPBlock = new PackType("PERSON_PACK");
                lPHPBlock.NewChBlD("PersonInfoList");
                inBundle.Add(lPHPBlock);
            }

            PackType lPersonInfo = lPHPBlock.GetChBlN("PersonInfoList").AddBlock("PERSON_INFO");
            lPersonInfo.SetStr("InsuredID", inPolicy.INSURED.InsuredID.ToString());
            lPersonInfo.SetStr("MoCode", inMoCode);
            lPersonInfo.SetStr("LastName", inPolicy.INSURED.LASTNAME);
            lPersonInfo.SetStr("FirstName", inPolicy.INSURED.FIRSTNAME);
            if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.PATRONYMIC))
            {
                lPersonInfo.SetStr("FatherName", inPolicy.INSURED.PATRONYMIC);
            }

            lPersonInfo.SetStr("Birthday", inPolicy.INSURED.BORN_DATE.ToShortDateString());
            lPersonInfo.SetInt("Sex", (int)inPolicy.INSURED.SEX.SEX_TID);
            // SNILS comes from the attachments' INSURED_SERIA value and is written only when it is
            // not blank.
            if (!string.IsNullOrWhiteSpace(inPolicy.ATTACHMENTS.INSURED_SERIA))
            {
                lPersonInfo.SetStr("SNILS", inPolicy.ATTACHMENTS.INSURED_SERIA);
            }

            // RegDate and RegState are written only when a state id exists. A state id that
            // converts to 0 takes REG_DATE, and any other id takes the state change date. Example:
            // "3" writes the change date and RegState 3.
            if (!string.IsNullOrWhiteSpace(inPolicy.ATTACHMENTS.INSURED_STATE_ID))
            {
                if (inPolicy.ATTACHMENTS.INSURED_STATE_ID.ToSafeInt() == 0)
                {
                    lPersonInfo.SetStr("RegDate", inPolicy.ATTACHMENTS.REG_DATE.ToShortDateString());
                }
                else
                {
                    lPersonInfo.SetStr("RegDate", inPolicy.ATTACHMENTS.INSURED_STATE_CHANGE_DATE.ToShortDateString());
                }

                lPersonInfo.SetInt("RegState", inPolicy.ATTACHMENTS.INSURED_STATE_ID.ToSafeInt());
            }

            // The death date is stored as text, so it goes through ToSafeDateTime before being
            // formatted as a short date.
            if (!string.IsNullOrWhiteSpace(inPolicy.ATTACHMENTS.INSURED_DEATH_DATE))
            {
                lPersonInfo.SetStr("DateDeath", inPolicy.ATTACHMENTS.INSURED_DEATH_DATE.ToSafeDateTime().ToShortDateString());
            }

            // AddressLegal is added only when a legal address exists. House, letter, flat and
            // block parts appear only when not blank. Street and city names are written whenever
            // those objects exist, even if their codes are blank.
            if (inPolicy.INSURED.ADDRESS_LEGAL != null)
            {
                PackType lAddressLegal = lPersonInfo.AddBlock("AddressLegal");
                lAddressLegal.SetStr("Address", inPolicy.INSURED.ADDRESS_LEGAL.FullAddress);
                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_LEGAL.HOUSE))
                {
                    lAddressLegal.SetStr("House", inPolicy.INSURED.ADDRESS_LEGAL.HOUSE);
                }

                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_LEGAL.HOUSE_LET))
                {
                    lAddressLegal.SetStr("HouseLet", inPolicy.INSURED.ADDRESS_LEGAL.HOUSE_LET);
                }

                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_LEGAL.FLAT))
                {
                    lAddressLegal.SetStr("Flat", inPolicy.INSURED.ADDRESS_LEGAL.FLAT);
                }

                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_LEGAL.FLAT_LET))
                {
                    lAddressLegal.SetStr("FlatLet", inPolicy.INSURED.ADDRESS_LEGAL.FLAT_LET);
                }

                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_LEGAL.BLOCK))
                {
                    lAddressLegal.SetStr("Block", inPolicy.INSURED.ADDRESS_LEGAL.BLOCK);
                }

                if (inPolicy.INSURED.ADDRESS_LEGAL.STREET != null)
                {
                    if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_LEGAL.STREET.STREETCODE_LOCAL))
                    {
                        lAddressLegal.SetStr("StreetCode", inPolicy.INSURED.ADDRESS_LEGAL.STREET.STREETCODE_LOCAL);
                    }

                    lAddressLegal.SetStr("StreetName", inPolicy.INSURED.ADDRESS_LEGAL.STREET.NAME);
                }

                if (inPolicy.INSURED.ADDRESS_LEGAL.CITY != null)
                {
                    if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_LEGAL.CITY.CITYCODE_LOCAL))
                    {
                        lAddressLegal.SetStr("CityCode", inPolicy.INSURED.ADDRESS_LEGAL.CITY.CITYCODE_LOCAL);
                    }

                    lAddressLegal.SetStr("CityName", inPolicy.INSURED.ADDRESS_LEGAL.CITY.NAME);
                }
            }

            // EqualAddresses is always written as 1 or 0. AddressReal, with the same layout as
            // AddressLegal, is added only when the addresses differ and a real address exists.
            lPersonInfo.SetInt("EqualAddresses", inPolicy.INSURED.EqualAddresses ? 1 : 0);
            if (!inPolicy.INSURED.EqualAddresses && inPolicy.INSURED.ADDRESS_REAL != null)
            {
                PackType lAddressReal = lPersonInfo.AddBlock("AddressReal");
                lAddressReal.SetStr("Address", inPolicy.INSURED.ADDRESS_REAL.FullAddress);
                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_REAL.HOUSE))
                {
                    lAddressReal.SetStr("House", inPolicy.INSURED.ADDRESS_REAL.HOUSE);
                }

                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_REAL.HOUSE_LET))
                {
                    lAddressReal.SetStr("HouseLet", inPolicy.INSURED.ADDRESS_REAL.HOUSE_LET);
                }

                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_REAL.FLAT))
                {
                    lAddressReal.SetStr("Flat", inPolicy.INSURED.ADDRESS_REAL.FLAT);
                }

                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_REAL.FLAT_LET))
                {
                    lAddressReal.SetStr("FlatLet", inPolicy.INSURED.ADDRESS_REAL.FLAT_LET);
                }

                if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_REAL.BLOCK))
                {
                    lAddressReal.SetStr("Block", inPolicy.INSURED.ADDRESS_REAL.BLOCK);
                }

                if (inPolicy.INSURED.ADDRESS_REAL.STREET != null)
                {
                    if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_REAL.STREET.STREETCODE_LOCAL))
                    {
                        lAddressReal.SetStr("StreetCode", inPolicy.INSURED.ADDRESS_REAL.STREET.STREETCODE_LOCAL);
                    }

                    lAddressReal.SetStr("StreetName", inPolicy.INSURED.ADDRESS_REAL.STREET.NAME);
                }

                if (inPolicy.INSURED.ADDRESS_REAL.CITY != null)
                {
                    if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.ADDRESS_REAL.CITY.CITYCODE_LOCAL))
                    {
                        lAddressReal.SetStr("CityCode", inPolicy.INSURED.ADDRESS_REAL.CITY.CITYCODE_LOCAL);
                    }

                    lAddressReal.SetStr("CityName", inPolicy.INSURED.ADDRESS_REAL.CITY.NAME);
                }
            }

            // The policy series is optional and the number is always written. SmoCode depends on
            // the policy having an insurance form.
            if (!string.IsNullOrWhiteSpace(inPolicy.POLIS.SERIA_LOCAL))
            {
                lPersonInfo.SetStr("SPOL", inPolicy.POLIS.SERIA_LOCAL);
            }

            lPersonInfo.SetStr("NPOL", inPolicy.POLIS.NUMBER_LOCAL);
            if (inPolicy.POLIS.INSURANCE_FORM != null)
            {
                lPersonInfo.SetStr("SmoCode", inPolicy.POLIS.INSURANCE_FORM.SmoCode);
            }

            // DocNumber and DocType are always written. The issue date is text, converted with
            // ToSafeDateTime before formatting.
            lPersonInfo.SetStr("DocNumber", inPolicy.INSURED.DOCUMENT.Number);
            if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.DOCUMENT.GivenDate))
            {
                lPersonInfo.SetStr("DocDate", inPolicy.INSURED.DOCUMENT.GivenDate.ToSafeDateTime().ToShortDateString());
            }

            lPersonInfo.SetStr("DocType", inPolicy.INSURED.DOCUMENT.TYPE.TYPE_TID);
            if (!string.IsNullOrWhiteSpace(inPolicy.INSURED.DOCUMENT.SERIA_LOCAL))
            {
                lPersonInfo.SetStr("DocSeria", inPolicy.INSURED.DOCUMENT.SERIA_LOCAL);
            }
        }

        /// <summary>
        /// Builds a NetTcp channel to inAddress, using the binding configuration named inEndpoint
        /// from the executable's config file. A new ChannelFactory is created on every call.
        /// </summary>
        private static IMsgService CreateMsgServiceChannel(string inAddress, string inEndpoint)
        {
            NetTcpBinding lBinding = null;
            // The service model config is opened again on each call. A missing binding name ends
            // in an exception whose message names the endpoint.
            if (ServiceModelSectionGroup.GetSectionGroup(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)).Bindings.NetTcpBinding.Bindings.ContainsKey(inEndpoint))
            {
                lBinding = new NetTcpBinding(inEndpoint);
            }
            else
            {
                throw new Exception(string.Format("Не найдена конфигурация EndpointName: {0}", inEndpoint));
            }

            ChannelFactory<IMsgService> lChannelFactory = new ChannelFactory<IMsgService>(lBinding, new EndpointAddress(inAddress));
            return lChannelFactory.CreateChannel();
        }

        /// <summary>
        /// Runs SendInsuredsPacks for every remote server at once through PLINQ, sharing one
        /// context that holds the per-MO data blocks and the result list. ForAll returns only after
        /// every server has been handled, so the returned list is complete. Its order does not
        /// follow the order of inRemoteServers.
        /// </summary>
        private static List<RemoteServerResult> LoadRemoteServerResults(List<REMOTE_SERVERS> inRemoteServers, Dictionary<string, PackType> inMoPaDataBlocks)
        {
            ParallelLoadContext lContext = new ParallelLoadContext();
            lContext.MoPaDataBlocks = inMoPaDataBlocks;
            lContext.Results = new List<RemoteServerResult>();
            inRemoteServers.AsParallel().ForAll(lContext.SendInsuredsPacks);
            
            return lContext.Results;
        }

        /// <summary>
        /// After either of the two attachment load processes, this method rebinds the LoadProcess
        /// context to the real database with a fresh transaction context and user profile. For an
        /// ImportRequest it then removes the temporary directory and the loaded file.
        /// </summary>
        public override void PostExecute(RaldaVia.Common.Process inProcess, ProcessOutput inProcessOutput)
        {
            // The default token is passed by reference into GetContextWithDbTransactionSet.
            CancellationToken lCancellationToken = default(CancellationToken);
            if (inProcess.Name == "LoadAttachmentsFilesProcess" || inProcess.Name == "LoadRespCsAttachmentsFilesProcess")
            {
                LoadProcess lUploadProcess = inProcess.CalcContext as LoadProcess;
                if (lUploadProcess != null)
                {
                    // The reconnect runs first, and the transaction context and server profile are
                    // taken after it, with the profile read from that transaction's connection.
                    ConnectionsProcedures.ReconnectToRealDBContinueProcess(inProcess, null);
                    IDbTransaction lDbTransContext = DBManager.GetContextWithDbTransactionSet(ref lCancellationToken);
                    lUploadProcess.DbTransContext = lDbTransContext;
                    lUploadProcess.DbProfileContext = IziMailingStarter.GetUserServerProfile(RealDBManager.GetContextConnection(lDbTransContext));
                    TempFileUnit lTfU = null;
                    // Only an ImportRequest gets a temp-file unit, so other LoadProcess kinds skip
                    // all file cleanup.
                    if (lUploadProcess is ImportRequest)
                    {
                        lTfU = new ImportTempFileUnit((ImportRequest)lUploadProcess);
                    }

                    if (lTfU != null)
                    {
                        // The finally block still reports progress and deletes the loaded file
                        // when RemoveDir throws. Any exception then continues to the caller.
                        try
                        {
                            FileSystemManager.RemoveDir(lTfU);
                        }
                        finally
                        {
                            inProcess.UserProgressInfoMove(90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            // Only the first IniParams entry's loading file is deleted, and only
                            // when its path is not empty.
                            if (StringUtils.IsntEmpty(lUploadProcess.IniParams[0].LoadingFile))
                            {
                                File.Delete(lUploadProcess.IniParams[0].LoadingFile);
                            }
                        }
                    }
                }
            }
        }
    }
}
