/*
 * Loads an outer act file against a schet, and maps numeric load modes to entity names.
 * LoadOuterAct is the core path. It reports progress on the task and reads company settings. It
 * gets the act XML, reading the stored file when none is passed. It refuses, or marks for
 * replacement, an act already on the schet. Then, inside one database transaction, it drops the
 * old act if needed and passes the XML with its parameters to the load call. After a load with no
 * errors it links the act and file, runs the recalculation and DropIsLoadingflag processes, and
 * may run the distribution step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml;
using b00c1b26e3eb4462bb03a392cf20c922;
using e27e7ddd409b432cac9a7948cd07fbbe;
using f5a846c1c97a42cf98f3c1f9c8e77f8f;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace App.Billing.OuterActs
{
    /// <summary>
    /// Шлюзовая таска для файлов актов фууух
    /// </summary> 
    internal class OuterActFileLoader : ProcessHandlerBase
    {
        private __n575e75c8809756c1851e1172.__n9b96ee03e4ab0fa0263c33ec<string> pendingItems;

        public OuterActFileLoader()
        {
            pendingItems = new __n575e75c8809756c1851e1172.__n9b96ee03e4ab0fa0263c33ec<string>();
        }

        /// <summary>
        /// Общая часть продцедуры
        /// </summary>
        private object LoadOuterAct(OUTER_ACT_FILE outerAct, MTR_SCHET_OUT schet, string xmlChar, string messageId, Process task, FLK_SETTINGS settings, PROCESS_IMPORT_OBJECT pio)
        {
            // flag decides whether the finally block runs DropIsLoadingflag. It starts true, so a
            // failure while reading company settings skips that step. From the next line until the
            // recalculation processes have run, it is false. Any exception in that span, or the
            // early return with errors, therefore runs DropIsLoadingflag once.
            bool flag = true;

            try
            {
                apy.f2ee79156f0346d3968a12a73a9797f1(task, 45, "Подготовка загрузки...");
                // Takes element 0 of the list from the current settings holder. A holder of
                // another type makes the as-cast null, and an empty list fails the index; both end
                // in the wrapping catch while flag is still true.
                COMPANY_SETTINGS settings1 = (CompanySettingsHolder.CurrentHolder as __nde15977f2387e2a78361c152.__n1b667f05851f2c335a0cdd44<string, COMPANY_SETTINGS>).__nd374560d49167262b4564303()[0];
                flag = false;
                // A caller may pass the XML already read. Only when it is null is the content read
                // from the stored bytes of outerAct and turned into text by bki.mzv.
                if (xmlChar == null)
                {
                    a0df74901d6740fd9060177ebc05a996.gmh(ads.hhb(outerAct));
                    byte[] xmlFile = (byte[])db9faa2547264d3790fae0c94aac86e4.hbv(e27e7ddd409b432cac9a7948cd07fbbe.act.hbt(outerAct));
                    xmlChar = bki.mzv(this, xmlFile);
                }
                adc.hcs(e01100e6fe964c629b46eb032a4fa81a.jfg(schet), SCHET.silOuterAct);
                aaf.c51fb32f01ae407f8ed87ccb746ee312(e01100e6fe964c629b46eb032a4fa81a.jfg(schet), new Path(new __n52f5fdb874bb66eac355e7c1.__nd22ced5b9aa22bf219317cea[] { SCHET.silOuterAct, OUTER_ACT.siaIsCreatedCorrect }));
                ea871ccbaffb467d802596794a231e5f.bb2679c4cb2e4a7db5a02f7d88cc56fc(schet);

                bool isExistingOuterAct = false;

                // When an act is already attached to the schet, the load continues only in one
                // case. If the check on a value taken from that act holds, the method throws
                // because the old act cannot be removed. Otherwise the all.jcu setting decides:
                // either the old act is dropped and replaced inside the transaction, or the method
                // throws asking for manual deletion.
                if (ark.c5676e22c51f4a4b8e1ec682f64110bb(schet) != null)
                {
                    if (!ccb138cbea4142eba59e145916c78fcc.cc567c79cc6f4dc8b4993cd1b4fcb9b3(c2efc955951649a7bebf377be608c9cd.f6cdd489cdf040aca896a226b902092c(ark.c5676e22c51f4a4b8e1ec682f64110bb(schet))) && fe3ac61c53ac4803a13d793c2321cc26.ifr(c2efc955951649a7bebf377be608c9cd.f6cdd489cdf040aca896a226b902092c(ark.c5676e22c51f4a4b8e1ec682f64110bb(schet))))
                    {
                        throw new Exception("На предыдущий акт для этого счета создан счет в работе, удаление старого акта невозможно");
                    }
                    else
                        if (fe3ac61c53ac4803a13d793c2321cc26.ifr(all.jcu(settings1)))
                        {
                            isExistingOuterAct = true;
                        }
                        else
                        {
                            throw new Exception("Уже существует акт для этого счета, если необходимо его перезагрузить то удалите старый акт вручную");
                        }


                }

                apy.f2ee79156f0346d3968a12a73a9797f1(task, 55, "Загрузка файла в базу данных...");
                // The new OUTER_ACT is built before the connection opens because its identifier is
                // sent as ActID.
                OUTER_ACT act = (OUTER_ACT)d9f0a9597734472087b4459571d948aa.b7ce1a041129416c90fcbf13781daa51(af62fda441f748c18730d63609ca84e7.hgb(outerAct), "IES.OUTER_ACT", true);
                zw.ghw(act);
                DateTime loadDate = ef5fd1478cd94ba49f95c883609e8d3d.fdo();
                // Filled by the load call. Any entry stops the method before commit, and the
                // dictionary itself is returned instead of a QueueResult, so callers must check
                // the returned type.
                Dictionary<string, object> errors = new Dictionary<string, object>();
                using (IDbConnection connection = c3ebbf59130042019a45006f927fb2e9.e1bb2842ca7f4c2c815eb3dba9f9c562(ea56ada00fcf4afdbb2bf3a4fb296ef2.jym()))
                {
                    ad5ffc69d0b347c187bf1c9db9c7c88c.jyr(connection);
                    using (IDbTransaction t = baz.a1f5788dc8c94b519d085de816147098(connection))
                    {
                        // The old act is dropped on the same connection and transaction as the
                        // load, so the drop is committed only together with a load that reported
                        // no errors.
                        if (isExistingOuterAct)
                        {
                            Dictionary<string, object> actToDropParameters = new Dictionary<string, object>();
                            actToDropParameters.Add("OuterActID", ddc550d4618b44e88ea10ef39e3330f4.gxe(ark.c5676e22c51f4a4b8e1ec682f64110bb(schet)));
                            bio.mur(connection, t, "sp_DropOuterAct", actToDropParameters);
                        }
                        // Users becomes DBNull.Value when either of the two lookups returns null;
                        // otherwise it holds the identifier from gxe.
                        var paramsobj = new Dictionary<string, object>
                            {
                                {"ActID", ddc550d4618b44e88ea10ef39e3330f4.gxe(act)},
                                {"SchetID", ddc550d4618b44e88ea10ef39e3330f4.gxe(schet)},
                                {"xml", xmlChar},
                                {"LoadDate", loadDate},
                                {"Users",
                                    dae96477b05442019851596c291d832b.jgs() == null || ec790eb9bba549fbbea030f60aa6b084.b6b7a7ed5ab74ed293e46734b9af0ddb() == null
                                        ? DBNull.Value
                                        : ddc550d4618b44e88ea10ef39e3330f4.gxe(dae96477b05442019851596c291d832b.jgs())}
                            };
                        biq.fe2cd703a72847beae43997020e14c32(connection, t,
                        messageId, false, paramsobj,
                        errors, a0df74901d6740fd9060177ebc05a996.gmh(ads.hhb(outerAct)),
                        faaeacbb4169470b807642fec9afc4cf.b19e38d7351e48ea92ac9d1ea09963df(outerAct), "2.1", task, settings, pio);
                        // Returning here skips the commit. Because flag is still false, the
                        // finally block then runs DropIsLoadingflag.
                        if (errors.Count > 0) return errors;
                        bbd.b00921861b18489b89a7b504b3105e84(t);
                    }
                }
                //связка зав файла и акта
                bkj.mzx(act, (SCHET)apo.jvx(schet, null));
                bkk.mzz(outerAct, act);
                zw.ghv(outerAct);
                //пересчет счета.
                apy.f2ee79156f0346d3968a12a73a9797f1(task, 90, "Пересчет сумм счета...");
                Hashtable parameters = new Hashtable();
                amx.jkn(parameters, "SchetID", ddc550d4618b44e88ea10ef39e3330f4.gxe(schet));
                // The recalculation process receives SchetID and runs before DropIsLoadingflag.
                // Setting flag right afterwards keeps the finally block from running
                // DropIsLoadingflag a second time.
                e367607aff904c85b6be661d2070caf7.c944eac340e542aa884f3028401b2e2f(amy.jkp("sp_SchetWithOuterActRecalc", parameters));
                e367607aff904c85b6be661d2070caf7.c944eac340e542aa884f3028401b2e2f(new Process("DropIsLoadingflag"));
                flag = true;
                //фууухх все загрузили и посчитали. Дальше рассылка всяких черт
                if (!ccb138cbea4142eba59e145916c78fcc.cc567c79cc6f4dc8b4993cd1b4fcb9b3(all.jcv(settings1)) && fe3ac61c53ac4803a13d793c2321cc26.ifr(all.jcv(settings1)))
                {
                    apy.f2ee79156f0346d3968a12a73a9797f1(task, 92, "Рассылка полученной информации по МО");
                    bkl.nab(schet);
                }
                apy.f2ee79156f0346d3968a12a73a9797f1(task, 100, "Готово...");

                return new QueueResult
                {
                    obj = act
                };
            }
            catch (Exception ex)
            {
                // Every exception, including the two refusal messages above, is rethrown wrapped,
                // with the original kept as InnerException.
                throw new Exception("Ошибка => ", ex);
            }
            finally
            {
                if (!flag) e367607aff904c85b6be661d2070caf7.c944eac340e542aa884f3028401b2e2f(new Process("DropIsLoadingflag"));
            }
        }

        /// <summary>
        /// Unpacks fileData into a name-to-content dictionary and parses the first entry whose
        /// transformed key matches ".XML". A null dictionary throws. An empty one leaves the
        /// document empty. A non-empty one with no matching key makes First() throw
        /// InvalidOperationException.
        /// </summary>
        private string UnpackXml(byte[] fileData)
        {
            Dictionary<string, string> zips = biy.ea553bbc1a144115be43538185cbf797(fileData);
            if (zips == null)
            {
                throw new Exception("Не удается распаковать файл!");
            }
            XmlDocument doc = new XmlDocument();
            if (zips.Count() > 0)
            {
                var init_file = zips.Where(
                                                    x => b8009831ca844d92985e30ebcd6ada96.fc43fb1ef6b948f49015e3e81f328a17(abaf58db371b4397bb57a3d8f600438c.a7cce6b247a349c5bbdbe6f7c283c8f5(ul.fhl(x.Key)), ".XML"));

                dcb92665147f4b0ea71006d31107e1e2.kqc(doc, init_file.First().Value);
            }
            return ba390141780c46fa868c750d254935d2.lcv(a4527acbb6dc49228ff44e0bd5868999.mwc(doc));
        }


        /// <summary>
        /// Read once when the type is initialised, using the key RabbitMessageContentLogEnable with
        /// default "0".
        /// </summary>
        private static readonly bool rabbitMessageContentLogEnable = ffebeed19dc64fb6ad9858d410016e45.eecc3e5544684adab94d836980243412("RabbitMessageContentLogEnable", "Логирование контента rabbit:bill", "0");

        /// <summary>
        /// Adds each alerts entry to qr.Files under the same key, as a SingleResult of type Alert.
        /// An empty dictionary adds nothing.
        /// </summary>
        private void AddAlerts(QueueResult qr, Dictionary<string, object> alerts)
        {

            foreach (var f in alerts.Keys)
            {
                qr.Files.Add(f, new SingleResult(alerts[f], SingleResult.SRType.Alert));
            }
        }

        /// <summary>
        /// Each of four form names is tied to one bit of the integer read from settings: OMS_SCHET
        /// 2, MTR_SCHET_LPU 4, MTR_SCHET_IN 8 and TEMP_SCHET 16. The method returns false when that
        /// form's bit is clear, and true when it is set or the form is any other name. With 6,
        /// OMS_SCHET and MTR_SCHET_LPU give true, while MTR_SCHET_IN (6 &amp; 8 = 0) and TEMP_SCHET
        /// give false.
        /// </summary>
        private bool IsNeedLogToRabbit(COMPANY_SETTINGS settings, string formName)
        {
            if (b8009831ca844d92985e30ebcd6ada96.fc43fb1ef6b948f49015e3e81f328a17(formName, "IES.OMS_SCHET") && (abg.e972e8ebb4ca4a8a82a4838293a38d24(b25fca89615b4efb9bf2c9b77b060b39.kxy(settings)) & 2) != 2) return false;
            if (b8009831ca844d92985e30ebcd6ada96.fc43fb1ef6b948f49015e3e81f328a17(formName, "IES.MTR_SCHET_LPU") && (abg.e972e8ebb4ca4a8a82a4838293a38d24(b25fca89615b4efb9bf2c9b77b060b39.kxy(settings)) & 4) != 4) return false;
            if (b8009831ca844d92985e30ebcd6ada96.fc43fb1ef6b948f49015e3e81f328a17(formName, "IES.MTR_SCHET_IN") && (abg.e972e8ebb4ca4a8a82a4838293a38d24(b25fca89615b4efb9bf2c9b77b060b39.kxy(settings)) & 8) != 8) return false;
            if (b8009831ca844d92985e30ebcd6ada96.fc43fb1ef6b948f49015e3e81f328a17(formName, "IES.TEMP_SCHET") && (abg.e972e8ebb4ca4a8a82a4838293a38d24(b25fca89615b4efb9bf2c9b77b060b39.kxy(settings)) & 16) != 16) return false;

            return true;
        }

        /// <summary>
        /// Maps a load mode code to an entity name and resolves it through bkm.nad, amk.jhi and
        /// d5322b3ea68a4f38ad922df5c4602cc2.naf, together with loadMode, which may be null. Codes
        /// 17, 21, 22, 24 and 100 have no entity and return null. Codes 13 and 20 both give
        /// IES.POLICY_PACK. Any code outside 0–31, 100 and 101 throws InvalidEnumArgumentException.
        /// For example, 5 resolves IES.OUTER_ACT_FILE.
        /// </summary>
        public ENTITIES GetEntitiesForLoadMode(int outerActFileLoadMode, ParseContext loadMode = null)
        {
            string entityName = null;

            switch (outerActFileLoadMode)
            {
                case 0:
                    entityName = "IES.OMS_SCHET"; break;
                case 1:
                    entityName = "IES.TEMP_SCHET"; break;
                case 2:
                    entityName = "IES.MTR_SCHET_LPU"; break;
                case 3:
                    entityName = "IES.MTR_SCHET_IN"; break;
                case 4:
                    entityName = "IES.SMO_EXPERTISE_ACT_FILE"; break;
                case 5:
                    entityName = "IES.OUTER_ACT_FILE"; break;
                case 6:
                    entityName = "IES.RF_SCHET_FILE"; break;
                case 7:
                    entityName = "IES.INSURED_RIGTH_PROTECT_FILE"; break;
                case 8:
                    entityName = "IES.ATTACHMENT_INFO"; break;
                case 9:
                    entityName = "IES.MESSAGE_PACK_UPRMES_FILE"; break;
                case 10:
                    entityName = "IES.PAYMENT_ORDER_PACK_FILE"; break;
                case 11:
                    entityName = "IES.VMP_DIRECT_LIST_FILE"; break;
                case 12:
                    entityName = "IES.SMO_EXPERTISE_BANK_FILE"; break;
                case 13:
                    entityName = "IES.POLICY_PACK"; break;
                case 14:
                    entityName = "IES.DISP_DIRECT_FILE"; break;
                case 15:
                    entityName = "IES.DN_LIST_FILE"; break;
                case 16:
                    entityName = "IES.ROD_FILE"; break;
                case 17:
                    entityName = null; break;
                case 18:
                    entityName = "IES.NSI_UPDATE"; break;
                case 19:
                    entityName = "IES.PAYMENT_FILE"; break;
                case 20:
                    entityName = "IES.POLICY_PACK"; break;
                case 21:
                    entityName = null; break;
                case 22:
                    entityName = null; break;
                case 23:
                    entityName = "IES.ATTACHMENT_INFO_FILE"; break;
                case 24:
                    entityName = null; break;
                case 25:
                    entityName = "IES.MTR_SCHET_PROTOCOL"; break;
                case 26:
                    entityName = "IES.VIOLATION_FROM_ISZL"; break;
                case 27:
                    entityName = "IES.PAYMENT_TREASURE_FILE"; break;
                case 28:
                    entityName = "IES.DISP_SCHET"; break;
                case 29:
                    entityName = "IES.FMO_SCHET"; break;
                case 30:
                    entityName = "IES.COVID_SCHET"; break;
                case 31:
                    entityName = "IES.MTR_SCHET_OUT"; break;
                case 100:
                    entityName = null; break;
                case 101:
                    entityName = "IES.SIGNED_ACT_FILE"; break;
                default:
                    throw new InvalidEnumArgumentException("loadMode", outerActFileLoadMode, typeof(PROCESS_IMPORT_OBJECT._LoadMode));
            }


            if (entityName != null)
            {
                return d5322b3ea68a4f38ad922df5c4602cc2.naf(amk.jhi(bkm.nad(entityName)), loadMode);
            }

            return null;
        }
    }
}
