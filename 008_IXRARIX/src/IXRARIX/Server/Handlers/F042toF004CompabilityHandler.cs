/*
 * Keeps the F042 reference fields of medical requests in step with their F004 expert fields. It
 * listens for Save on MEDICAL_REQUEST, MEDICAL_REQUEST_ITEM and MEDICAL_REQUEST_EXPERT, and for
 * ValidateObjectProcess on MEDICAL_REQUEST_EXPERT. At the Prepare stage, if the F004 field was
 * edited, it fetches the chosen F004_EXPERT's F042_TREKMP link and writes it into the F042 field.
 * If the field no longer holds an F004_EXPERT, the F042 field is cleared instead. For expert
 * records coming from the web API it also fills in a validation context when none is set.
 */
using GEst;
using GEst.Common;
using GEst.Expression;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Записывает в поле F042Expert, F042Trekmp значени из F004Expert, F004Trekmp
    /// Поля F042 преобразуются в F004 в представлениях
    /// </summary>
    [Obsolete("Выпилить когда фронт переведут на F042")]
    internal class F042toF004CompabilityHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", nameof(F042toF004CompabilityHandler));

        public override List<ProcessKey> GetNotifyKeys()
        {
            var keys = base.GetNotifyKeys();

            keys.Add(new ProcessKey("Save", "IES.MEDICAL_REQUEST"));
            keys.Add(new ProcessKey("Save", "IES.MEDICAL_REQUEST_ITEM"));
            keys.Add(new ProcessKey("Save", "IES.MEDICAL_REQUEST_EXPERT"));
            keys.Add(new ProcessKey("ValidateObjectProcess", "IES.MEDICAL_REQUEST_EXPERT"));
            return keys;
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            // The base notification runs first, before the copy, at every stage.
            base.Notify(stage, process, processOutput);
            switch (stage)
            {
                
                case NotifyStage.Prepare:
                    {
                        // to004 names the F004 field that is read, and from042 names the F042
                        // field that is written.
                        StepString to004, from042;
                        BaseObject bo;
                        switch (process.Name)
                        {
                            case "Save":
                            case "ValidateObjectProcess":
                                // Each entity type picks its own pair of fields. Any other object
                                // returns without doing anything more.
                                switch (process.Object)
                                {
                                    case MEDICAL_REQUEST r:
                                        to004 = MEDICAL_REQUEST.sipExpert;
                                        from042 = MEDICAL_REQUEST.sipF042Expert;
                                        bo = r;
                                        break;
                                    case MEDICAL_REQUEST_ITEM r:
                                        to004 = MEDICAL_REQUEST_ITEM.sipExpert;
                                        from042 = MEDICAL_REQUEST_ITEM.sipF042Trekmp;
                                        bo = r;
                                        break;
                                    case MEDICAL_REQUEST_EXPERT r:
                                        to004 = MEDICAL_REQUEST_EXPERT.sipF004Expert;
                                        from042 = MEDICAL_REQUEST_EXPERT.sipF042Trekmp;
                                        bo = r;
                                        
                                        // The request counts as coming from the web API only when
                                        // GetParameter yields the boolean true.
                                        bool requestFromWebApi = (process.GetParameter("FromWebApi") is bool isRequestFromWebApi) && isRequestFromWebApi;
                                        
                                        // The default context is applied only when a validation
                                        // context is present and its Context is null or empty. A
                                        // context that is already set is kept.
                                        if (requestFromWebApi && process.GetParameterValue("ServerValidationContext") is ValidationContext vc && string.IsNullOrEmpty(vc.Context))
                                        {
                                            vc.Context = "CanExistExpertsWithoutSpecialityContext";
                                        }
                                        break;
                                    default:
                                        return;
                                }
                                // If the field is missing or was not edited, the F042 field is
                                // left untouched.
                                if (bo.Fields.TryGetField(to004.Name, out IObjectField expert)
                                    && expert.WasEdited)
                                {
                                    // Only the F042_TREKMP link is fetched. If the expert has no
                                    // such link, the F042 field keeps its old value. A value that
                                    // is not an F004_EXPERT, such as a cleared expert, sets the
                                    // F042 field to null.
                                    if (expert.Value is F004_EXPERT F004)
                                    {
                                        F004.FetchAttributes = new PathsCollection(F004_EXPERT.sipF042Trekmp);
                                        F004.Fetch();

                                        if (F004.GetAttribute(F004_EXPERT.sipF042Trekmp) is F042_TREKMP F042)
                                            bo.SetAttribute(from042, F042);
                                    }
                                    else bo.SetAttribute(from042, null);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
