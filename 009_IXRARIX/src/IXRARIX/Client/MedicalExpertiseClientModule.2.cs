/*
 * Builds this module's handler registrations by taking the list from the base class and adding its
 * own entries to it. Each entry pairs a handler name with an entity variable name from
 * EntityMSRConfigurator, so a name such as COMMAND_OPEN_FORM or DoArchive is added once for every
 * entity it applies to. Some names are string literals and others come from constants on
 * EKMPFactParser and MedicalExpertiseModifier, so changing those constants changes what gets
 * registered. The method keeps no state of its own; each call starts again from a new call to the
 * base method.
 */
using WELTELIN.Client;
using IXRARIX.Client.DrugsPoint;
using IXRARIX.Client.MedicalExpertise;
using IXRARIX.Client.MedicalExpertise.Reestr;
using IXRARIX.Client.MedicalServicesRegistry;
using IXRARIX.Client.MedicalExpertise.Ftp;
using IXRARIX.Client.RegistrationPoint;
using IXRARIX.Client.RegistrationPoint.dbf;
using IXRARIX.Client.StationaryEMR;
using IXRARIX.Client.StationaryEMR.Budget;
using IXRARIX.Client.StationaryEMR.OMS;
using IXRARIX.Client.StationaryPoint;
using IXRARIX.Client.StationaryPoint.MSUR;
using IES.SCHET_PARENT.interfaces;
using STUTablet.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.EK.Collections;
using RaldaVia.EK.Patient;
using RaldaVia.EK.RefBook;
using RaldaVia.EK.RefData;
using RaldaVia.EK.Services;
using RaldaVia.Entities;
using RaldaVia.Enums;
using RaldaVia.ObjectHelpers;
using RaldaVia.Reporting;

namespace IXRARIX.Client
{
    /// <summary>
    /// Builds on ClientModuleBase and implements IServiceExpertiseSMO, ISchetReestrAct and
    /// ISchetReestrPlan; the override below adds this module's entries to the base handler list.
    /// </summary>
    class MedicalExpertiseClientModule : ClientModuleBase,
        IServiceExpertiseSMO,
        ISchetReestrAct,
        ISchetReestrPlan
    {
        /// <summary>
        /// Метод, возвращающий список обработчиков 
        /// </summary>
        public override List<EventHandlerInfo> GetSquadEventHandlerList()
        {
            // The base registrations come first, and every entry below is appended to that same
            // list, so the result holds the base order followed by the order written here; without
            // this call, whatever the base class registers would be lost.
            List<EventHandlerInfo> eventList = base.GetSquadEventHandlerList();

            // Adding to and dropping from re-expertise are bound only to the accomplished-case
            // variable, so no other entity in this list gets these two names.
            eventList.Add(new EventHandlerInfo("AddToReExpertise", EntityMSRConfigurator.SCHET_SLUCH_ACCOMPLISHED_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DropFromReExpertise", EntityMSRConfigurator.SCHET_SLUCH_ACCOMPLISHED_VARIABLE_NAME));
            // Error deletion has a separate name for each entity: request items, request sub-items
            // and medical errors each get their own handler name instead of sharing one.
            eventList.Add(new EventHandlerInfo("DeleteMedicalRequestItemErrors", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DeleteMedicalRequestSubItemErrors", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DeleteSankPreviewMedicalError", EntityMSRConfigurator.MEDICAL_ERROR_VARIABLE_NAME));

            // The same COMMAND_OPEN_FORM name is added once per entity variable. An entity that is
            // not listed in these lines gets no open-form entry from this method, and listing an
            // entity twice would give two entries, since nothing here removes duplicates.
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.OMSSchetZapVarName));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.OMSSchetSluchVarName));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.SCHET_SLUCH_ACCOMPLISHED_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.SCHET_USL_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MTRSchetZapVarName));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MTRSchetSluchVarName));

            // Open-form entries for acts, main acts, expertises and the link between expertise and
            // invoice.
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_EXPERTISE_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_EXPERTISE_SCHET_VARIABLE_NAME));

            // Open-form entries for requests, their items and sub-items, and descriptions.
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_REQUEST_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_DESCRIPTION_VARIABLE_NAME));

            // Open-form entries for medical errors, invoices and error descriptions.
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_ERROR_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.SCHET_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_ERROR_DESCRIPTION_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.EXPERTISE_TYPE_PODVID_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("COMMAND_OPEN_FORM", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_FACT_VARIABLE_NAME));

            // Selecting and unselecting reestrs are bound to SCHET_VARIABLE_NAME, while
            // unloadSchetAct below is bound to OMS_SCHET_VARIABLE_NAME, which is a different
            // variable constant.
            eventList.Add(new EventHandlerInfo("SelectReestrs", EntityMSRConfigurator.SCHET_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("UnselectReestrs", EntityMSRConfigurator.SCHET_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("unloadSchetAct", EntityMSRConfigurator.OMS_SCHET_VARIABLE_NAME));

            // Archive and unarchive are registered as a pair for expertises, requests, acts and
            // main acts; to add archiving to another entity, register both names for it.
            eventList.Add(new EventHandlerInfo("UndoArchive", EntityMSRConfigurator.MEDICAL_EXPERTISE_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DoArchive", EntityMSRConfigurator.MEDICAL_EXPERTISE_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("UndoArchive", EntityMSRConfigurator.MEDICAL_REQUEST_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DoArchive", EntityMSRConfigurator.MEDICAL_REQUEST_VARIABLE_NAME));

            // For the ordinary act, the entries are added in the order open, close, unload; the
            // main-act block below adds unload before open and close, and the list keeps whichever
            // order is written.
            eventList.Add(new EventHandlerInfo("openAct", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("closeAct", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("unloadAct", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));

            // Payment date, printing, archiving, the sent flag and go-to-request are repeated for
            // MAIN_MEDICAL_ACT further down. Printing is the one exception: this entity uses
            // printAct, while the main act uses printMainAct.
            eventList.Add(new EventHandlerInfo("SetDateOfPay", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("printAct", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("UndoArchive", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DoArchive", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));

            // SetIsSended and UnSetIsSended are registered together. The same holds for
            // SetIsProcessed/UnSetIsProcessed and SelectSMOError/DeleteSMOError below, so each
            // setting action has its reverse on the same entity.
            eventList.Add(new EventHandlerInfo("SetIsSended", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("UnSetIsSended", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("GoToRequest", EntityMSRConfigurator.MEDICAL_ACT_VARIABLE_NAME));

            // The main-act block repeats the act handlers for MAIN_MEDICAL_ACT_VARIABLE_NAME, and
            // an action added to one act type needs a separate line here for the other.
            eventList.Add(new EventHandlerInfo("unloadAct", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("openAct", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("closeAct", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));

            // Дата оплаты
            eventList.Add(new EventHandlerInfo("SetDateOfPay", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("UndoArchive", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DoArchive", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("printMainAct", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("SetIsSended", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("UnSetIsSended", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));

            //Перейти к направлению
            eventList.Add(new EventHandlerInfo("GoToRequest", EntityMSRConfigurator.MAIN_MEDICAL_ACT_VARIABLE_NAME));

            // Every print handler for requests (request, request reestr, expert report,
            // medical-person report) is bound to MEDICAL_REQUEST_VARIABLE_NAME alone.
            eventList.Add(new EventHandlerInfo("printRequest", EntityMSRConfigurator.MEDICAL_REQUEST_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("printRequestReestr", EntityMSRConfigurator.MEDICAL_REQUEST_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("printExpertReport", EntityMSRConfigurator.MEDICAL_REQUEST_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("printMedicalPersonReport", EntityMSRConfigurator.MEDICAL_REQUEST_VARIABLE_NAME));

            // The sub-item block starts here. Sub-items and items share most handler names, so a
            // handler meant for both has to be added in both blocks.
            eventList.Add(new EventHandlerInfo("SetIsProcessed", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("UnSetIsProcessed", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("WriteDescription", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("SelectSMOError", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DeleteSMOError", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            // The COEF_DOC and COEF_EXPERT literals are registered for both sub-items and items.
            eventList.Add(new EventHandlerInfo("COEF_DOC", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COEF_EXPERT", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("SelectVidEKMP", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("SelectExpert", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            // These names come from EKMPFactParser constants instead of literals; the constants'
            // values, not their identifiers, end up in the list, so the parser and this
            // registration stay tied to the same strings.
            eventList.Add(new EventHandlerInfo(EKMPFactParser.IS_EKMP, EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.IS_MEE, EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.IS_MEK, EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            // DeleteRequestItem is registered only for sub-items, while
            // DeleteRequestItemAndMedicalExpertiseItem is registered for both sub-items and items.
            eventList.Add(new EventHandlerInfo("DeleteRequestItem", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DeleteRequestItemAndMedicalExpertiseItem", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            // The offense-marking and value names also come from EKMPFactParser constants, and
            // they repeat in the same order in the item block.
            eventList.Add(new EventHandlerInfo(EKMPFactParser.MARKING_OFFENSE, EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.VALUE_EKMP, EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.VALUE_MEE, EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.VALUE_MEK, EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            // QualityAnswer and the MDE_EKMP_FACT constant close the sub-item block, and the item
            // block ends its shared part with the same two.
            eventList.Add(new EventHandlerInfo("QualityAnswer", EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo(EKMPFactParser.MDE_EKMP_FACT, EntityMSRConfigurator.MEDICAL_REQUEST_SUBITEM_VARIABLE_NAME));

            // The item block follows the sub-item block, with these differences: it adds
            // SetExpertСonclusion, it has no plain DeleteRequestItem, and it ends with the
            // re-expertise result names.
            eventList.Add(new EventHandlerInfo("SetIsProcessed", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("UnSetIsProcessed", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("WriteDescription", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("SelectSMOError", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("DeleteSMOError", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("COEF_DOC", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("COEF_EXPERT", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("SelectVidEKMP", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo("SelectExpert", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            // The letter С in this literal is the Cyrillic one, not the Latin C, so any lookup by
            // this name has to use exactly the same characters.
            eventList.Add(new EventHandlerInfo("SetExpertСonclusion", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo(EKMPFactParser.IS_EKMP, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.IS_MEE, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.IS_MEK, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            // Only the combined deletion is registered for items, so the plain DeleteRequestItem
            // name is available on sub-items alone.
            eventList.Add(new EventHandlerInfo("DeleteRequestItemAndMedicalExpertiseItem", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo(EKMPFactParser.MARKING_OFFENSE, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.VALUE_EKMP, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.VALUE_MEE, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(EKMPFactParser.VALUE_MEK, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo("QualityAnswer", EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            eventList.Add(new EventHandlerInfo(EKMPFactParser.MDE_EKMP_FACT, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            // The four re-expertise result names from MedicalExpertiseModifier are bound only to
            // request items; the sub-item block above registers none of them.
            eventList.Add(new EventHandlerInfo(MedicalExpertiseModifier.RE_EXP_MATCH, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(MedicalExpertiseModifier.RE_EXP_MISMATCH, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(MedicalExpertiseModifier.RE_EXP_MISMATCH_WITOUT_ERR, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));
            eventList.Add(new EventHandlerInfo(MedicalExpertiseModifier.RE_EXP_MISMATCH_ANOTHER_ERR, EntityMSRConfigurator.MEDICAL_REQUEST_ITEM_VARIABLE_NAME));

            // Returns the list received from the base call, now extended, so the caller gets the
            // base entries followed by every entry added above.
            return eventList;
        }
    }
}
