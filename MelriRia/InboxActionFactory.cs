/*
 * Turns a JSON inbox entry into an action object by matching its "type" string against six known
 * values and building the matching IInboxAction. The Player given at construction goes only to the
 * open_machine action.
 */
namespace MelriRia
{
    public class InboxActionFactory
    {
        public InboxActionFactory(Player player)
        {
            m_Player = player;
        }

        public IInboxAction createInboxAction(JSONObject inboxAction)
        {
            // Matching is exact and case-sensitive, so "Discount" would not match "discount".
            string typeName = inboxAction.GetField("type").str;
            if (typeName == "gift_action")
            {
                return new GiftInboxAction(inboxAction);
            }
            if (typeName == "discount")
            {
                return new DiscountInboxAction(inboxAction);
            }
            if (typeName == "fb_gift")
            {
                return new FBGiftAction(inboxAction);
            }
            if (typeName == "open_machine")
            {
                return new OpenMachineInboxAction(inboxAction, m_Player);
            }
            if (typeName == "single_pack")
            {
                return new SinglePackInboxAction(inboxAction);
            }
            if (typeName == "inbox_info")
            {
                return new InboxInfoAction(inboxAction);
            }
            // An unrecognized type is logged and yields null, so callers must check the result
            // before using it.
            LogManager.instance.LogError("InboxActionFactory::could not find class implementation for action type:" + typeName);
            return null;
        }

        private Player m_Player;
    }
}
