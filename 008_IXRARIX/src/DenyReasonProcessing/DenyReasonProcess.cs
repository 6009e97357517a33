/*
 * Runs a process that applies deny reasons, or skips applying them when IsDeleteReasons is true,
 * to medical request items or subitems passed in as process parameters. Execute reads the
 * parameters and resolves the chosen reasons through F014DenyReasonHolder. It builds attribute
 * lists that say which related data to load, queries the entities by ID, and then handles each
 * loaded item in turn. For each item it zeroes three values, works out the expertise type, rejects
 * earlier conflicting errors, optionally resets statuses, applies the main and additional reasons,
 * optionally merges similar errors and writes a log entry. GetRequiredParameters and
 * GetUpdateTargets declare the parameter kind and the entity types the process updates.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes.SetDenyReasonProcess;
using RaldaVia.Exceptions;

namespace DenyReasonProcessing
{
    /// <summary>
    /// Extends the handler base with three overrides; each calls the base implementation first and
    /// then adds its own part.
    /// </summary>
    public class DenyReasonProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Adds the SetDenyReasonProcess descriptor to the base list; Execute acts only when the
        /// process resolves to this same name.
        /// </summary>
        public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetRequiredParameters()
        {
            var result = base.GetRequiredParameters();
            result.Add(new ProcessModel.ProcessDescriptor("SetDenyReasonProcess"));
            return result;
        }
        
        /// <summary>
        /// Declares kernel updates on both the item and the subitem entity, because Execute may
        /// load and change either, depending on which kind the MEDICAL_REQUEST_ITEMS parameter
        /// holds.
        /// </summary>
        public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetUpdateTargets()
        {
            var result = base.GetUpdateTargets();
            result.Add(new ProcessModel.ProcessDescriptor("KERNEL_UPDATE", "IXRARIX.MEDICAL_REQUEST_ITEM"));
            result.Add(new ProcessModel.ProcessDescriptor("KERNEL_UPDATE", "IXRARIX.MEDICAL_REQUEST_SUBITEM"));
            return result;
        }
        
        /// <summary>
        /// The base Execute always runs; everything after it happens only for the
        /// SetDenyReasonProcess kind. __err and __err2 are ref out-slots for Services2.efa.sye, and
        /// __message is a ref out-slot for Services2.eey.sya.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process __process, RaldaVia.Common.ProcessOutput __output)
        {
            string __message = null;
            IXRARIX.Entities.MEDICAL_ERROR __err = null, __err2 = null;
            base.Execute(__process, __output);
            // Any other process kind returns right after the base call, with no parameters read
            // and nothing changed.
            if (Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(__process) == "SetDenyReasonProcess") {
                var __MEDICAL_REQUEST_ITEMS = __process.GetParameterValue<System.Collections.IEnumerable>("MEDICAL_REQUEST_ITEMS");
                var __DENY_REASONS = __process.GetParameterValue<System.Collections.IEnumerable>("F014_DENY_REASONS");
                // The "as" cast gives null when the value is not a Dictionary<string,
                // PathSegment>, and that null is passed on to Services2.efa.sye unchanged.
                var __F014_DENY_LEXEM = Services2.bai.lns(__process, "F014_DENY_LEXEM") as System.Collections.Generic.Dictionary<string, ExpressionCore.PathSegment>;
                var __medical_request_expert = __process.GetParameterValue<IXRARIX.Entities.MEDICAL_REQUEST_EXPERT>("MEDICAL_REQUEST_EXPERT");
                // A missing or non-int flags value becomes 0 through GetValueOrDefault, so neither
                // ResetStatuses nor ResetLines is set.
                var __denyFlags = (SetDenyReasonFlags)(Services2.bai.d59113371c674690a4d8418a15b1a51a(__process, "SetDenyReasonFlagsParam") as int?).GetValueOrDefault();
                // The direct cast requires IsDeleteReasons to be a boxed bool; a null or another
                // type makes it throw before any work is done.
                var __deleteDenyReason = (bool)Services2.bai.lns(__process, "IsDeleteReasons");
                var __denyReasons = new System.Collections.Generic.List<IXRARIX.Entities.F014_DENY_REASON>();
                
                // OfType silently skips elements that are not F014_DENY_REASON. The main reason is
                // the first one for which Services2.efe.sym returns true, or null if there is
                // none.
                var __main_reason = __DENY_REASONS.OfType<IXRARIX.Entities.F014_DENY_REASON>().FirstOrDefault(reason => Services2.efe.sym(reason));
                
                var __statusName = "Выставление причины отказа";
                
                // In delete mode __denyReasons stays empty and __main_reason keeps the parameter
                // instance, which may be null. Reason application below is then skipped and the
                // lexeme attribute collection gets no deny types.
                if (!__deleteDenyReason) {
                    if (__main_reason is null) {
                        throw new ClientInformationException("Не выбрано основное нарушение", __statusName);
                    }
                    // Replaces the passed-in reason with the holder's entry, keyed by the int that
                    // Services2.NumberFormatter.ixc gives for the reason. Later comparisons and
                    // writes therefore use the holder's objects, not the parameter's.
                    __main_reason = ((SettingsRuntime.SettingsMap<int, IXRARIX.Entities.F014_DENY_REASON>)IXRARIX.Entities.F014DenyReasonHolder.CurrentHolder)
                        .__n27aeb2704b5e820038f9db9c(Services2.NumberFormatter.ixc(Services2.ded.b172d6b060c54ba5865525a772b4e711(__main_reason)));
                    __denyReasons.Add(__main_reason);
                    
                    // Unlike the OfType call above, this foreach casts each element explicitly, so
                    // a non-reason element throws here. The main reason is added first, so it
                    // always sits at index 0 of __denyReasons.
                    foreach (IXRARIX.Entities.F014_DENY_REASON __reason in __DENY_REASONS)
                        if (!Services2.bmq.muq(__main_reason, __reason)) {
                            __denyReasons.Add(((SettingsRuntime.SettingsMap<int, IXRARIX.Entities.F014_DENY_REASON>)IXRARIX.Entities.F014DenyReasonHolder.CurrentHolder)
                                .__n27aeb2704b5e820038f9db9c(Services2.NumberFormatter.ixc(Services2.ded.b172d6b060c54ba5865525a772b4e711(__reason))));
                        }
                }
                
                // These lists name the attributes and paths that the entity query loads with each
                // item or subitem. The loop below reads these same paths, such as the control-type
                // paths, from the loaded objects.
                var __IXRARIX_MEDICAL_REQUEST_ITEM_ = new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList();
                var __IXRARIX_MEDICAL_REQUEST_SUBITEM_ = new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList();
                
                // The same context object is passed to Services2.ebe.spv for the error list and
                // later to Services2.efd.syj when merging errors.
                var __historyContext = new b4e8083f8bf04dd9beffb167bc73e253.a7b6132a58f74c61be13936a11529f79 {
                        c1570d653ef146a7bd88d1084096ee2c = "update"
                    };
                
                // Direct attributes of the item: the three flags and three costs, plus the
                // sicMedicalDEKMPFacts collection.
                Services2.amj.jlo(__IXRARIX_MEDICAL_REQUEST_ITEM_, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsMEK);
                Services2.amj.jlo(__IXRARIX_MEDICAL_REQUEST_ITEM_, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsMEE);
                Services2.amj.jlo(__IXRARIX_MEDICAL_REQUEST_ITEM_, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsEKMP);
                Services2.amj.jlo(__IXRARIX_MEDICAL_REQUEST_ITEM_, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEKcost);
                Services2.amj.jlo(__IXRARIX_MEDICAL_REQUEST_ITEM_, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEEcost);
                Services2.amj.jlo(__IXRARIX_MEDICAL_REQUEST_ITEM_, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaEKMPcost);
                Services2.amj.jlo(__IXRARIX_MEDICAL_REQUEST_ITEM_, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMDEKMPFacts);
                // Each Path is a chain of segments read from the item outward. For example, this
                // one goes from item to request to request date.
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest, IXRARIX.Entities.MEDICAL_REQUEST.siaDate }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest, IXRARIX.Entities.MEDICAL_REQUEST.siaDateActs }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest, IXRARIX.Entities.MEDICAL_REQUEST.sipF006ControlType, IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest, IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise, IXRARIX.Entities.MEDICAL_EXPERTISE.sipF006ControlType, IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2 }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMV }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaTARIF }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, IXRARIX.Entities.MEDICAL_ERROR.siaIsMainError }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, IXRARIX.Entities.MEDICAL_ERROR.sichSanctionType }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, IXRARIX.Entities.MEDICAL_ERROR.sipMedicalRequestItem }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, IXRARIX.Entities.MEDICAL_ERROR.sipMedicalRequest, IXRARIX.Entities.MEDICAL_REQUEST.siaNumber }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalActMEE, IXRARIX.Entities.MEDICAL_ACT.sicMedicalRequestItemsMEK, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEKcost }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalActMEE, IXRARIX.Entities.MEDICAL_ACT.sicMedicalRequestItemsMEE, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEEcost }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalActMEE, IXRARIX.Entities.MEDICAL_ACT.sicMedicalRequestItemsEKMP, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaEKMPcost }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.sipSchetSluch }));
                Services2.aht.isg(__IXRARIX_MEDICAL_REQUEST_ITEM_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.siaMainSubItem }));
                
                // Gets the nested list for the item's sicMedicalErrors collection and configures
                // what is loaded for each error, including the deny reason's siaOsn.
                var __IXRARIX_MEDICAL_ERROR_ = Services2.bqr.ncw(__IXRARIX_MEDICAL_REQUEST_ITEM_, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors);
                Services2.ays.lhs(__IXRARIX_MEDICAL_ERROR_, Services2.ebe.spv("IXRARIX.MEDICAL_ERROR", __historyContext));
                
                Services2.amj.jlo(__IXRARIX_MEDICAL_ERROR_, IXRARIX.Entities.MEDICAL_ERROR.sipSchetSluch);
                Services2.amj.jlo(__IXRARIX_MEDICAL_ERROR_, IXRARIX.Entities.MEDICAL_ERROR.sipMedicalRequestExpert);
                Services2.aht.isg(__IXRARIX_MEDICAL_ERROR_, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_ERROR.sipDenyReason, IXRARIX.Entities.F014_DENY_REASON.siaOsn }));
                
                // Gathers every F014_DENY_TYPE of every chosen reason and hands them to
                // Services2.eey.sya, whose result is attached under sipSchetSluchAccomplished.
                // That call may set __message through ref. With two reasons of one and two types,
                // three types are passed.
                Services2.ays.lhs(Services2.bqr.ncw(__IXRARIX_MEDICAL_REQUEST_ITEM_, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished),
                    Services2.eey.sya(__denyReasons.SelectMany(reason => ((System.Collections.IEnumerable)Services2.bzl.ef372b4a069c4a79aec21484e3a67f2e(reason)).Cast<IXRARIX.Entities.F014_DENY_TYPE>()), ref __message));
                
                // When the parameter holds any subitem, the item attribute list is nested under
                // the subitem's parent item. A subitem query then loads the same item data as an
                // item query would.
                if (!(__MEDICAL_REQUEST_ITEMS.OfType<IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>().FirstOrDefault() is null)) {
                    Services2.ays.lhs(Services2.bqr.ncw(__IXRARIX_MEDICAL_REQUEST_SUBITEM_, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem), __IXRARIX_MEDICAL_REQUEST_ITEM_);
                }
                
                // Checked only after all attribute lists are built, and before any query runs; a
                // non-null message from Services2.eey.sya aborts the process.
                if (__message != null) {
                    throw new ClientInformationException(__message, "Сбор атрибутов с лексем удержания");
                }
                
                var __query = new QueryModel.EntityQuery();
                new __n30d149901c42fb4f7d907eb4.QueryResult();
                IEnumerable<(IXRARIX.Entities.MEDICAL_REQUEST_ITEM, IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM)> __request_items;
                
                // The first item decides the query kind. Because Cast is used below, a parameter
                // mixing items and subitems throws instead of being split.
                if (!(__MEDICAL_REQUEST_ITEMS.OfType<IXRARIX.Entities.MEDICAL_REQUEST_ITEM>().FirstOrDefault() is null)) {
                    Services2.ajy.jeg(__query, "IXRARIX.MEDICAL_REQUEST_ITEM");
                    ((QueryCore.QueryOptions)__query).c16b78cc2bc44c88983800d29c893abb = Services2.bdp.lzw(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMedicalRequestItemID,
                        new ValueModel.ConstantValue((object)__MEDICAL_REQUEST_ITEMS.Cast<IXRARIX.Entities.MEDICAL_REQUEST_ITEM>().Select(__requestItem => Services2.aia.isv(Services2.cus.pxl(__requestItem))).ToArray()));
                    Services2.ahr.isc(__query, __IXRARIX_MEDICAL_REQUEST_ITEM_);
                    __query.cea51abbaa504630914dccbb3e8f697b = true;
                    // Each loaded item is paired with element 0 of the collection from
                    // Services2.ErrorListQuery.e16c227183064a02a925f7740cef90a1 when its count is
                    // above zero, and with null otherwise. The Select is lazy, so the pairing
                    // happens during the foreach below.
                    __request_items = ((System.Collections.IEnumerable)Services2.ahu.isi(__query)).Cast<IXRARIX.Entities.MEDICAL_REQUEST_ITEM>()
                        .Select(__requestItem => (__requestItem, Services2.ayk.lhd(Services2.ErrorListQuery.e16c227183064a02a925f7740cef90a1(__requestItem)) > 0
                            ? (IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM)(object)Services2.bgf.d6b53041bce3481bbc18feacfcd814fa(Services2.ErrorListQuery.e16c227183064a02a925f7740cef90a1(__requestItem), 0)
                            : null));
                }
                else {
                    // Subitem branch: the filter uses the subitem ID attribute, and the subitem
                    // attribute list nests the item attributes through the link set up earlier.
                    Services2.ajy.jeg(__query, "IXRARIX.MEDICAL_REQUEST_SUBITEM");
                    ((QueryCore.QueryOptions)__query).c16b78cc2bc44c88983800d29c893abb = Services2.bdp.lzw(IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.siaMedicalReqestSubitemID,
                        new ValueModel.ConstantValue((object)__MEDICAL_REQUEST_ITEMS.Cast<IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>().Select(__requestSubitem => Services2.aia.isv(Services2.eff.syo(__requestSubitem))).ToArray()));
                    Services2.ahr.isc(__query, __IXRARIX_MEDICAL_REQUEST_SUBITEM_);
                    __query.cea51abbaa504630914dccbb3e8f697b = true;
                    // Each subitem is paired with the item that Services2.cuu.pxp derives from it,
                    // so the loop body always works on an item and an optional subitem.
                    __request_items = ((System.Collections.IEnumerable)Services2.ahu.isi(__query)).Cast<IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM>()
                        .Select(__requestSubitem => (Services2.cuu.pxp(__requestSubitem), __requestSubitem));
                }
                
                // These steps run for every pair in delete mode too. Only reason application is
                // skipped when IsDeleteReasons is true.
                foreach (var (__item, __subitem) in __request_items) {
                    // Passes the item's collection to Services2.brg.nea and writes decimal.Zero
                    // through three writers before reasons are applied to the item.
                    Services2.brg.nea(Services2.ErrorListQuery.feb750e0a2034e6cb0ac8ed1ce49535e(__item));
                    Services2.DecimalWriter.lps(Services2.bta.bbaaac72a3c1438f8d1a1c40ef6870ca(__item), decimal.Zero);
                    Services2.DecimalWriter.lps(Services2.bta.nhs(__item), decimal.Zero);
                    Services2.DecimalWriter.lps(Services2.bta.c303d058d5394de7bb650ebb2cff8433(__item), decimal.Zero);
                    
                    IXRARIX.Entities.ExpertiseHelper.ExpertiseType __expertiseType;
                    // This is read again for every item but does not change between items. A boxed
                    // ExpertiseType overrides the per-item lookup for all items.
                    var __controlType = Services2.bai.lns(__process, "ControlType");
                    
                    if (__controlType is IXRARIX.Entities.ExpertiseHelper.ExpertiseType) {
                        __expertiseType = (IXRARIX.Entities.ExpertiseHelper.ExpertiseType) __controlType;
                    }
                    else {
                        // Reads the request's own control type first. The "as int?" makes a
                        // missing or non-int value null, which moves on to the next fallback.
                        var __fControlTypeId = Services2.axp.lfd(__item, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest, IXRARIX.Entities.MEDICAL_REQUEST.sipF006ControlType, IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType })) as int?;
                        
                        if (__fControlTypeId == null) {
                            // Fallback through the request's medical expertise. When both paths
                            // give null, the whole process stops with a client exception.
                            var __expertiseTypeId = Services2.axp.lfd(__item, new GEst.Expression.Path(new ExpressionCore.PathSegment[] { IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest, IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise, IXRARIX.Entities.MEDICAL_EXPERTISE.sipF006ControlType, IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType })) as int?;
                            
                            if (__expertiseTypeId == null) {
                                throw new ClientInformationException("Не удалось определить тип экспертизы", __statusName);
                            }
                            
                            __fControlTypeId = __expertiseTypeId;
                        }
                        
                        // Any int is cast to ExpertiseType without a range check; a value matching
                        // none of the switch cases below just skips the status reset.
                        __expertiseType = (IXRARIX.Entities.ExpertiseHelper.ExpertiseType) __fControlTypeId.Value;
                    }
                    
                    // Looks for an error on the same object for which
                    // Services2.FileExistenceChecker.kpz is true and Services2.IntConverter.jcw
                    // gives 0. Its Services2.cum.pww value must not match the current item under
                    // Services2.bmq.muq.
                    var __existingError = ((System.Collections.IEnumerable)Services2.ItemListQuery.feb750e0a2034e6cb0ac8ed1ce49535e(Services2.bge.mgl(__item)))
                        .Cast<IXRARIX.Entities.MEDICAL_ERROR>()
                        .Where(__candidate =>
                            Services2.FileExistenceChecker.kpz(Services2.cuk.b2be1d53afb7450b80744e461428d8a3(__candidate))
                            && Services2.IntConverter.jcw(Services2.cul.pwu(__candidate)) == 0
                            && !Services2.bmq.muq(Services2.cum.pww(__candidate), __item))
                        .FirstOrDefault();
                    
                    // The message is filled with the case's siaIDCASE and the other error's
                    // number. It stops processing for this and all remaining items, but changes
                    // already made to earlier items stay.
                    if (!(__existingError is null)) {
                        throw new ClientInformationException(Services2.MessageFormatter.bcfaddd8aa30448fbc8d549cb42f43fa("По случаю {0} уже был проставлен отказ МЭК. См. заявку номер {1}",
                            Services2.apz.jwe(Services2.bge.mgl(__item), IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE),
                            (object)Services2.NumberFormatter.ixc(Services2.ctq.pvc(Services2.dee.qrb(__existingError)))), __statusName);
                    }
                    
                    // Only for the expertise type's matching value: when
                    // Services2.FileExistenceChecker.kpz returns false, it is set through
                    // Services2.avj.kvw with true.
                    if ((__denyFlags & SetDenyReasonFlags.ResetStatuses) > 0) {
                        switch (__expertiseType) {
                            case IXRARIX.Entities.ExpertiseHelper.ExpertiseType.Mek:
                                if (!Services2.FileExistenceChecker.kpz(Services2.bgb.ab5bfa36f93046f6bde675bbb918d0de(__item)))
                                    Services2.avj.kvw(Services2.bgb.ab5bfa36f93046f6bde675bbb918d0de(__item), true);
                                break;
                            
                            case IXRARIX.Entities.ExpertiseHelper.ExpertiseType.Mee:
                                if (!Services2.FileExistenceChecker.kpz(Services2.bgb.d2b40db94bef4ea084de994116881ce9(__item)))
                                    Services2.avj.kvw(Services2.bgb.d2b40db94bef4ea084de994116881ce9(__item), true);
                                break;
                            
                            case IXRARIX.Entities.ExpertiseHelper.ExpertiseType.Ekmp:
                                // The Ekmp case has a second condition: the count from
                                // Services2.ErrorListQuery.mgd must be zero. Mek and Mee have no
                                // such count check.
                                if (!Services2.FileExistenceChecker.kpz(Services2.bgb.mfz(__item)) && Services2.ayk.lhd(Services2.ErrorListQuery.mgd(__item)) == 0)
                                    Services2.avj.kvw(Services2.bgb.mfz(__item), true);
                                break;
                        }
                    }
                    
                    _ = ((SettingsRuntime.SettingsMap<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder).fe48f5bdc5904194831b9e0dfe893711()[0];
                    
                    // Additional reasons are applied only when the main-reason call returns true.
                    // If it returns false, __denyReasons beyond index 0 are not used for this
                    // item.
                    if (!__deleteDenyReason) {
                        // The fifth argument is true for the main reason and false for additional
                        // ones. The subitem argument is null when the pair has no subitem.
                        if (Services2.efa.sye(__item, __main_reason, __expertiseType, !(__subitem is null) ? Services2.eez.syc(__subitem) : null, true, ref __err, __medical_request_expert, __F014_DENY_LEXEM)) {
                            // When the error from __err matches the main reason, Services2.deg.qrf
                            // takes it with the expertise type. Otherwise its flag is set to false
                            // and a value from Services2.bav.lpi is written to it.
                            if (Services2.bmq.muq(Services2.cvn.pzc(__err), __main_reason)) {
                                Services2.deg.qrf(__item, __err, __expertiseType);
                            }
                            else {
                                Services2.avj.kvw(Services2.cuk.b2be1d53afb7450b80744e461428d8a3(__err), false);
                                Services2.efb.a3b2450fe07a4b4eae42b7e6746c8523(__err, Services2.bav.lpi());
                            }
                            
                            // __err2 is shared by all additional reasons, so after the loop it
                            // holds whatever the last Services2.efa.sye call left in it.
                            foreach (var __additionalReason in __denyReasons.Where(__reason => !Services2.bmq.muq(__reason, __main_reason))) {
                                Services2.efa.sye(__item, __additionalReason, __expertiseType, !(__subitem is null) ? Services2.eez.syc(__subitem) : null, false, ref __err2, __medical_request_expert, __F014_DENY_LEXEM);
                            }
                        }
                    }
                    
                    // The merge step and the log entry happen only when Services2.ast.klz returns
                    // true for the item.
                    if (Services2.ast.klz(__item, true)) {
                        if ((__denyFlags & SetDenyReasonFlags.ResetLines) > 0) {
                            // ToArray takes a snapshot, so the removals made inside the loop do
                            // not change which errors are visited.
                            var __items = ((System.Collections.Generic.IEnumerable<Evaluation.EntityItem>)Services2.ErrorListQuery.feb750e0a2034e6cb0ac8ed1ce49535e(__item)).ToArray();
                            for (int __i = 0; __i < __items.Length; __i++) {
                                var __error = (IXRARIX.Entities.MEDICAL_ERROR)(object)__items[__i];
                                // Looks for a different error object with the same kpz result and
                                // the same values under Services2.cvn.pzc and Services2.efg.syq.
                                // Errors A and B that differ only by reference are such a pair.
                                var __similarError = ((System.Collections.IEnumerable)Services2.efc.syh(Services2.ErrorListQuery.feb750e0a2034e6cb0ac8ed1ce49535e(__item)))
                                    .Cast<IXRARIX.Entities.MEDICAL_ERROR>()
                                    .Where(__other =>
                                        !object.ReferenceEquals(__other, __error)
                                        && Services2.FileExistenceChecker.kpz(Services2.cuk.b2be1d53afb7450b80744e461428d8a3(__other)) == Services2.FileExistenceChecker.kpz(Services2.cuk.b2be1d53afb7450b80744e461428d8a3(__error))
                                        && Services2.bmq.muq(Services2.cvn.pzc(__other), Services2.cvn.pzc(__error))
                                        && Services2.bmq.muq(Services2.efg.syq(__other), Services2.efg.syq(__error)))
                                    .FirstOrDefault();
                                
                                // When a match is found, the two errors are combined through
                                // Services2.efd.syj with the shared history context. Then __error
                                // is passed to Services2.cuc.pwa and the match to
                                // Services2.bjj.mnm, both with the item's error collection.
                                if (!(__similarError is null)) {
                                    Services2.efd.syj(__error, __similarError, false, __historyContext);
                                    Services2.cuc.pwa(Services2.ErrorListQuery.feb750e0a2034e6cb0ac8ed1ce49535e(__item), __error);
                                    Services2.bjj.mnm(Services2.ErrorListQuery.feb750e0a2034e6cb0ac8ed1ce49535e(__item), __similarError);
                                }
                            }
                        }
                        // One log entry per item that passes the check above, made after any
                        // merging, whatever the ResetLines flag is.
                        Services2.ProcessLog.lov(__process, Services2.ProcessLogMessages.lop(__item));
                    }
                }
            }
        }
    }
}
