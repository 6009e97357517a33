/*
 * The override reads a handler key from the process and runs the branch for the matching key among
 * the three declared in GetProcessDefinitions. SchetUnloadToDataBus takes one OMS_SCHET from the
 * process and builds a zip item filled through the sp_GetSchetOmsXml export. It hands that item to
 * ciu.oyc and writes nothing to processOutput. UnloadSchetProcess selects OMS_SCHET records by
 * schet type, close-date range and an optional filter from UnloadSchetSettings, exports each one
 * and returns a dictionary of file name to bytes. UnloadActsProcess selects by a fixed type and a
 * date range, packs an act archive and two reports per record into a zip, and returns a Hashtable
 * of the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Integration.SchetUnload;

partial class SchetUnloadProcessHandler : __n583e6638273a671f8b0ee269.ProcessHandlerBase
{
    /// <summary>
    /// Assigns ftz once, before the type is first used, from the pair IES and
    /// SchetUnloadToDataBusProcessHandler.
    /// </summary>
    static SchetUnloadProcessHandler()
    {
        ftz = new("IES", "SchetUnloadToDataBusProcessHandler");
    }

    /// <summary>
    /// The three keys returned here are the same strings the dispatch below compares against; only
    /// SchetUnloadToDataBus declares a result type, IES.OMS_SCHET.
    /// </summary>
    public override List<b24dcb7dd0ce4e85b3d7e331d2d64ffb.__nbf604babbaa4f758a966f9dd> GetProcessDefinitions() => new()
    {
        new(key: "SchetUnloadToDataBus", resultTypeName: "IES.OMS_SCHET"),
        new(key: "UnloadSchetProcess", resultTypeName: null),
        new(key: "UnloadActsProcess", resultTypeName: null),
    };

    /// <summary>
    /// Reads the handler key once and tests it against each key in turn; a key that matches none of
    /// them leaves processOutput untouched.
    /// </summary>
    public override void __nabf68dd802c9a820febda9e1(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
    {
        var processHandlerKey = BusinessRules.bab.lml(process);
        if (BusinessRules.wu.f1abd2bdca8b4f1aac356deb34df7685(processHandlerKey, "SchetUnloadToDataBus"))
        {
            // When the process value is not an OMS_SCHET, null included, the pattern test fails
            // and the branch does nothing.
            if (BusinessRules.baa.lmi(process) is IXRARIX.Entities.OMS_SCHET schet)
            {
                // The query asks for the SchetFile to Name path on this record before the FILENAME
                // step that follows.
                BusinessRules.asj.kkh(schet, new __ne011454b638b8c2817455633.EntityQuery(new GEst.Expression.Path(IXRARIX.Entities.SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName)));
                BusinessRules.ama.jkk(BusinessRules.bac.lmo(schet), IXRARIX.Entities.OMS_SCHET.siaFILENAME);

                BusinessRules.axa.lcm(schet);

                var exportedItem = new ca.b15f51a752184897ae772fc1773928f0();
                exportedItem.fed = "SMOUnload";
                exportedItem.d9777c2b7547482f9a242170c3e600ee = new();
                // The zip name is the value bfh.f600327873ab45c4bbb97f33bb019f36 returns for the
                // record with .zip appended, so a value X gives X.zip.
                exportedItem.d9777c2b7547482f9a242170c3e600ee.fbl = $"{BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet)}.zip";

                // The procedure name comes from bhm.miz with sp_GetSchetOmsXml as its second
                // argument.
                string spName = BusinessRules.bhm.miz(cz.a73dfd06352e482eb7f1c8d264c1dbb9.bb4bda9e7b5b4d7e8177ba0847ca0087, "sp_GetSchetOmsXml");
                // The last argument is false here, while the UnloadSchetProcess branch passes true
                // for the same call.
                var exportToXmlParam = BusinessRules.bqf.nba(schet, spName, exportedItem.d9777c2b7547482f9a242170c3e600ee.fbl, false);

                BusinessRules.bqg.nbc(exportedItem.d9777c2b7547482f9a242170c3e600ee, exportToXmlParam);

                ey.gi po = new();
                var companySettings = IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.d41498bf45754832aabd063a6db2e247(BusinessRules.bbj.lpx(BusinessRules.bwl.e6ad0718967b4879b401811c22e15e6b(BusinessRules.bwk.d941b78e11f24d91ae8a354f87286d73())));
                // The final call receives two strings built through aif.itq, the prepared item,
                // the label Schet, true and a payload format; this branch never writes to
                // processOutput.
                BusinessRules.ciu.oyc(po, BusinessRules.aif.itq(BusinessRules.awu.d40908b61b764df0b10571fc8e619dca(companySettings)), BusinessRules.aif.itq(BusinessRules.ajc.b7010e9a043f44149f1336c4844d3c45(BusinessRules.cit.b8a17531d5d049268140288978b689f9())), exportedItem, "Schet", true, cu.PayloadFormat.e2ac9483bccb40a18684e0b9cb00ad43);
            }
        }
        else if (BusinessRules.wu.f1abd2bdca8b4f1aac356deb34df7685(processHandlerKey, "UnloadSchetProcess"))
        {
            // Progress is reported as 0 before any parameter is read.
            BusinessRules.bgt.mhp(process, 0, "Выгрузка счетов...");

            #region получение параметров выгрузки

            var parameters = (IXRARIX.Entities.ViewModels.UnloadSchet.UnloadSchetSettings)BusinessRules.azz.d1a429109f9d4540b7435e65f1612d0a(process, "UnloadSchetSettingsParam");

            // Returning here skips the final progress and output calls, so when the unload type
            // holds its default enum value the process ends with no result.
            if (BusinessRules.des.qsk(parameters) == default(IXRARIX.Entities.ViewModels.UnloadSchet.UnloadType))
                return;
            // When no schet type is set, a new UnloadSchetType is stored in the parameters, so the
            // type condition and the field filter built below, which both read it back through
            // det.qsm, have a value.
            if (BusinessRules.det.qsm(parameters) == null)
                BusinessRules.deu.qso(parameters, new IXRARIX.Entities.ViewModels.UnloadSchet.UnloadSchetType(693, "ОМС счёт"));

            __n71665539ba270f7fd346555d.eeff01f8125c479ebd3c11cbc0445642 schetCondition = new();
            BusinessRules.ahg.iqn(schetCondition, new __n0f347d7092eb2452d59a4c0a.__n241d5c6d52b6d9db5aefbe19(IXRARIX.Entities.SCHET.sichSchetType, new __n117f4a5e5927a05ab6cb94fd.__nbb149c54ad9c702d431a0ea3(
                BusinessRules.dev.e34e40a216b94735aa6f0584070d7d16(BusinessRules.det.qsm(parameters)))));
            // Together with the next condition this keeps records whose close date is on or after
            // the start value and before the end value plus one day, so the whole end day counts:
            // for an end at midnight of day D the upper bound is midnight of D+1.
            BusinessRules.ahg.iqn(schetCondition, new __n0f347d7092eb2452d59a4c0a.__n241d5c6d52b6d9db5aefbe19(new GEst.Expression.Path(IXRARIX.Entities.SCHET.silReestrCloseInfo, IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate), new __n117f4a5e5927a05ab6cb94fd.__nbb149c54ad9c702d431a0ea3(BusinessRules.dew.fe34f5e28a8048b29056600dfd7a2d89(parameters)), c2500954f20a4629af98eeadc89c3d4a.__n4a4a692077ee3d67083716a3.GreaterOrEqual));
            BusinessRules.ahg.iqn(schetCondition, new __n0f347d7092eb2452d59a4c0a.__n241d5c6d52b6d9db5aefbe19(new GEst.Expression.Path(IXRARIX.Entities.SCHET.silReestrCloseInfo, IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate), new __n117f4a5e5927a05ab6cb94fd.__nbb149c54ad9c702d431a0ea3(BusinessRules.dew.qss(parameters).AddDays(1)), c2500954f20a4629af98eeadc89c3d4a.__n4a4a692077ee3d67083716a3.Less));
            // The extra filter is added only when wr.ed60ac2c5b114927a6d979b9ee83a2c2 returns
            // false for the dex.qsu value; cam.nyq passes parameters.Parameters to it before it
            // joins the other conditions.
            if (!BusinessRules.wr.ed60ac2c5b114927a6d979b9ee83a2c2(BusinessRules.dex.qsu(parameters)))
            {
                var filterCondition = BusinessRules.cvw.qal(BusinessRules.dex.qsu(parameters));
                BusinessRules.cam.nyq(filterCondition, parameters.Parameters);
                BusinessRules.ahg.iqn(schetCondition, filterCondition);
            }
            // The entity for the filter is derived from the same schet type used in the first
            // condition.
            ea5527528d3b4a288f200125a0e36a59.__na1c45a77dc235dd48c91f1a0 schetFieldFilter =
                new(BusinessRules.axt.leo(BusinessRules.dej.qru(BusinessRules.dev.e34e40a216b94735aa6f0584070d7d16(BusinessRules.det.qsm(parameters)))), schetCondition);
            __ne011454b638b8c2817455633.EntityQuery schetNeededFields = new();
            // Each dey flag adds the CODE_MO or PLAT path of the IES.OMS_SCHET alias through
            // anz.jqq; the acts branch makes the same call with CODE_MO.
            if (BusinessRules.dey.qsx(parameters))
                BusinessRules.anz.jqq(schetFieldFilter, new GEst.Expression.Path(new cf02ebf359954b11bf31ba8c255b80cf.EntityAlias("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipCODE_MO));
            if (BusinessRules.dey.qsy(parameters))
                BusinessRules.anz.jqq(schetFieldFilter, new GEst.Expression.Path(new cf02ebf359954b11bf31ba8c255b80cf.EntityAlias("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipPLAT));
            // The needed fields come from dez.qta with null, and FILENAME is always added before
            // the field list is attached to the filter.
            BusinessRules.ayj.lfx(schetNeededFields, BusinessRules.dez.qta(parameters, null));
            BusinessRules.ahk.iqu(schetNeededFields,
                new GEst.Expression.Path(IXRARIX.Entities.OMS_SCHET.siaFILENAME));
            BusinessRules.ahi.iqq(schetFieldFilter, schetNeededFields);

            #endregion

            var result = new Dictionary<string, byte[]>();
            var schetCol = BusinessRules.ahl.iqw(schetFieldFilter);
            var cnt = 0;
            foreach (IXRARIX.Entities.OMS_SCHET schet in schetCol)
            {
                cnt++;
                // Integer division: with 3 records the updates read 33, 66 and 100. ahm.iqz is
                // called again on every pass.
                var progress = cnt * 100 / BusinessRules.ahm.iqz(schetCol);
                BusinessRules.bgt.mhp(process, progress, BusinessRules.apz.jwi("Выгрузка счетов... " + BusinessRules.aif.itq(BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet))));

                var exportedFile = new l.e5d9baaeaf0343fe9c4783557e877f21();
                // This first name is only an input to bqf.nba and is replaced right after it.
                exportedFile.fbl = $"{BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet)}.zip";

                string commonSpName = BusinessRules.bhm.miz(cz.a73dfd06352e482eb7f1c8d264c1dbb9.bb4bda9e7b5b4d7e8177ba0847ca0087, "sp_GetSchetOmsXml");
                var exportToXmlParams = BusinessRules.bqf.nba(schet, commonSpName, exportedFile.fbl, true);

                // The final zip name is built from the first element bqf.nba returns, so that
                // result needs at least one element or the index fails.
                exportedFile.fbl = $"{BusinessRules.xu.hnm(exportToXmlParams[0].ed42e060bc1347d8af3537051ac17023)}.zip";

                BusinessRules.bqg.nbc(exportedFile, exportToXmlParams);

                // Every name from dfa.qtc gets its own entry, and kwb is called for each, so one
                // export can be stored under several names.
                foreach (var file in BusinessRules.dfa.qtc(parameters, schet, exportedFile.fbl))
                {
                    var fileName = file;
                    // A name already in the dictionary is rebuilt once with the pattern {0} -
                    // {1}{2} from xu.hnm, yh and xu.d531a16e0b2f42c89e0b76ffa674d24b; if the
                    // rebuilt name also exists, Dictionary.Add throws ArgumentException.
                    if (result.ContainsKey(fileName))
                        fileName = BusinessRules.abt.iba("{0} - {1}{2}", BusinessRules.xu.hnm(fileName), BusinessRules.yh.ec36315051e4414fa321710fb0b3f7f9(), BusinessRules.xu.d531a16e0b2f42c89e0b76ffa674d24b(fileName));
                    result.Add(fileName, BusinessRules.avo.kwb(exportedFile));
                }
            }
            BusinessRules.bgt.mhp(process, 100, "Процесс завершен!");
            // The dictionary of names to bytes is the output handed to bde.lyi once all records
            // are done.
            BusinessRules.bde.lyi(processOutput, process, result);
        }
        else if (BusinessRules.wu.f1abd2bdca8b4f1aac356deb34df7685(processHandlerKey, "UnloadActsProcess"))
        {
            // Only the first entry of the settings list is used, and an empty list throws at the
            // index.
            var settingsCompany = IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.__nf01f8bccd5a19b2206a9d37d()[0];

            BusinessRules.bgt.mhp(process, 0, "Выгрузка актов...");

            #region получение параметров выгрузки

            // Both dates are unboxed from process parameters, so a missing or non-DateTime value
            // throws at the cast.
            DateTime dateBeg = (DateTime)BusinessRules.azz.d1a429109f9d4540b7435e65f1612d0a(process, "DateBegin");
            DateTime dateEnd = (DateTime)BusinessRules.azz.d1a429109f9d4540b7435e65f1612d0a(process, "DateEnd");

            var schetFieldFilter = new ea5527528d3b4a288f200125a0e36a59.__na1c45a77dc235dd48c91f1a0("IES.OMS_SCHET");

            __n71665539ba270f7fd346555d.eeff01f8125c479ebd3c11cbc0445642 schetCondition = new();
            BusinessRules.ahg.iqn(schetCondition, new __n0f347d7092eb2452d59a4c0a.__n241d5c6d52b6d9db5aefbe19(IXRARIX.Entities.SCHET.sichSchetType, new __n117f4a5e5927a05ab6cb94fd.__nbb149c54ad9c702d431a0ea3(
                693))); //Значение типа счёта СМО
            // The start is cut to its date part while the end keeps any time of day and gains one
            // day, so for an end at midnight of day D, records closed through the end of day D are
            // kept.
            BusinessRules.ahg.iqn(schetCondition, new __n0f347d7092eb2452d59a4c0a.__n241d5c6d52b6d9db5aefbe19(new GEst.Expression.Path(IXRARIX.Entities.SCHET.silReestrCloseInfo, IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate),
                new __n117f4a5e5927a05ab6cb94fd.__nbb149c54ad9c702d431a0ea3(dateBeg.Date), c2500954f20a4629af98eeadc89c3d4a.__n4a4a692077ee3d67083716a3.GreaterOrEqual));
            BusinessRules.ahg.iqn(schetCondition, new __n0f347d7092eb2452d59a4c0a.__n241d5c6d52b6d9db5aefbe19(new GEst.Expression.Path(IXRARIX.Entities.SCHET.silReestrCloseInfo, IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate),
                new __n117f4a5e5927a05ab6cb94fd.__nbb149c54ad9c702d431a0ea3(dateEnd.AddDays(1)), c2500954f20a4629af98eeadc89c3d4a.__n4a4a692077ee3d67083716a3.Less));
            // Unlike the schet branch, the filter is created from the entity name and the
            // condition is assigned straight to it afterwards.
            schetFieldFilter.__nb91e5b162ccbc32bf6e4958a = schetCondition;

            __ne011454b638b8c2817455633.EntityQuery schetNeededFields = new();
            BusinessRules.ahk.iqu(schetNeededFields, new GEst.Expression.Path(IXRARIX.Entities.OMS_SCHET.sipCODE_MO, IXRARIX.Entities.F003_MO.siaMCOD)); //Для группировки
            BusinessRules.ahk.iqu(schetNeededFields, new GEst.Expression.Path(IXRARIX.Entities.OMS_SCHET.siaFILENAME));
            BusinessRules.ahk.iqu(schetNeededFields, new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaNSCHET));
            BusinessRules.ahi.iqq(schetFieldFilter, schetNeededFields);

            BusinessRules.anz.jqq(schetFieldFilter, IXRARIX.Entities.OMS_SCHET.sipCODE_MO);
            var schetCol = BusinessRules.ahl.iqw(schetFieldFilter);

            #endregion

            var result = new System.Collections.Hashtable();

            var progressCount = 0;
            foreach (IXRARIX.Entities.OMS_SCHET schet in schetCol)
            {
                // progress uses progressCount before it is incremented, so when every record
                // passes the mo check, 4 records report 0, 25, 50 and 75, and the final 100 comes
                // after the loop.
                var progress = progressCount * 100 / BusinessRules.ahm.iqz(schetCol);
                var mo = BusinessRules.ami.jky(schet);
                // Records for which ami.jky returns null are skipped: no zip is produced and
                // progressCount does not advance.
                if (mo != null)
                {
                    BusinessRules.bgt.mhp(process, progress, BusinessRules.aaq.hxu("Выгрузка акта в МО {0} для счета № {1}", BusinessRules.aif.itq(BusinessRules.aji.jbq(mo)), BusinessRules.aif.itq(BusinessRules.biq.mlk(schet))));

                    var addText = string.Empty;
                    // The suffix depends on the first character of the bfh value and is checked
                    // only when ahx.isg returns false for it: T, D and C each give their own
                    // suffix, and any other character leaves it empty.
                    if (!BusinessRules.ahx.isg(BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet)) && BusinessRules.cep.ada0c28234d9468399c523ddd75f0d4d(BusinessRules.aif.itq(BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet)), 0) == 'T')
                        addText = " ВМП";
                    else if (!BusinessRules.ahx.isg(BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet)) && BusinessRules.cep.ada0c28234d9468399c523ddd75f0d4d(BusinessRules.aif.itq(BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet)), 0) == 'D')
                        addText = " Диспансеризация";
                    else if (!BusinessRules.ahx.isg(BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet)) && BusinessRules.cep.ada0c28234d9468399c523ddd75f0d4d(BusinessRules.aif.itq(BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet)), 0) == 'C')
                        addText = " ЗНО";

                    // progressCount in the name keeps apart files that share the same MO and schet
                    // number.
                    var filename = BusinessRules.apz.jwi("{0}-№{1}-{2} Протокол{3}",
                        BusinessRules.aif.itq(BusinessRules.aji.jbq(mo)),
                        BusinessRules.aif.itq(BusinessRules.biq.mlk(schet)),
                        progressCount,
                        addText);

                    var exportedItem = new ca.b15f51a752184897ae772fc1773928f0();
                    exportedItem.fed = "SMOUnload";
                    exportedItem.d9777c2b7547482f9a242170c3e600ee = new();
                    exportedItem.d9777c2b7547482f9a242170c3e600ee.fbl = $"{filename}.zip";

                    var unloadedSchetActInfo = BusinessRules.alu.f4ecdeda9edb432f8445b256d310af89(schet, BusinessRules.atd.koz(BusinessRules.azi.ljx(settingsCompany)), null);

                    // More than one entry aborts the whole process with an exception, so no record
                    // yields a result; an empty result would make First() throw
                    // InvalidOperationException.
                    if (unloadedSchetActInfo.Count > 1)
                    {
                        throw new Exception("Акт с дополнительными суммами не должен выгружаться");
                    }

                    // The zip gets three attachments in this order: the act archive named A plus
                    // the bfh value, an xls named through xu.hnm from the first act key with
                    // SCHET_ACT_MEK content, and PersSchet.xls with SchetReeMain content.
                    BusinessRules.asa.kjk(exportedItem.d9777c2b7547482f9a242170c3e600ee).Add(new bm.NamedAttachment(
                        $"A{BusinessRules.bfh.f600327873ab45c4bbb97f33bb019f36(schet)}.zip",
                        unloadedSchetActInfo.First().Value));

                    BusinessRules.asa.kjk(exportedItem.d9777c2b7547482f9a242170c3e600ee).Add(new bm.NamedAttachment(
                        $"{BusinessRules.xu.hnm(unloadedSchetActInfo.First().Key)}.xls",
                        BusinessRules.bib.c4d723beead1439596b8597ec271e1e4(schet, "SCHET_ACT_MEK")));

                    BusinessRules.asa.kjk(exportedItem.d9777c2b7547482f9a242170c3e600ee).Add(new bm.NamedAttachment(
                        "PersSchet.xls",
                        BusinessRules.bib.c4d723beead1439596b8597ec271e1e4(schet, "SchetReeMain")));

                    // Each zip is stored in the Hashtable through bbs under its .zip name, and
                    // only then does the counter advance.
                    BusinessRules.bbs.ee3cdb3578b44329a07140ddc03475f3(result, exportedItem.d9777c2b7547482f9a242170c3e600ee.fbl, BusinessRules.avo.kwb(exportedItem.d9777c2b7547482f9a242170c3e600ee));
                    progressCount++;
                }
            }

            BusinessRules.bgt.mhp(process, 100, "Процесс завершен!");
            BusinessRules.bde.lyi(processOutput, process, result);
        }
    }
}
