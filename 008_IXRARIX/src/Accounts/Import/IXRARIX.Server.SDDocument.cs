/*
 * Builds the manual-action list for this processor by taking the list from the action catalog and
 * appending the same four by-hand actions for each of three entity names.
 */
namespace Accounts.Import
{
    /// <summary>
    /// Дополняет общий список действий ручными действиями для позиций актов и случаев счета
    /// </summary>
    internal class AccountImporter : Processing.ProcessorBase
    {
        /// <summary>
        /// Возвращает список действий, выполняемых вручную
        /// </summary>
        public override System.Collections.Generic.List<ActionDescriptor> GetManualActions()
        {
            System.Collections.Generic.List<ActionDescriptor> actions;
            // The additions below go straight into the list the catalog returns, so they end up
            // behind whatever entries the catalog supplied.
            actions = AppServices.ActionCatalog.GetActions(this);
            // Each entity receives the same four actions in the same order. Add does no duplicate
            // check, so an action the catalog already lists would appear twice.
            actions.Add(new ActionDescriptor("AcceptByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ActionDescriptor("UnAcceptByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ActionDescriptor("ChangeReasonByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ActionDescriptor("AddReasonByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ActionDescriptor("AcceptByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ActionDescriptor("UnAcceptByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ActionDescriptor("ChangeReasonByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ActionDescriptor("AddReasonByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ActionDescriptor("AcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ActionDescriptor("UnAcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ActionDescriptor("ChangeReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ActionDescriptor("AddReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // The result holds the catalog entries followed by twelve added ones (three entities
            // times four actions).
            return actions;
        }

    }
}
