/*
 * Adapter that sends nothing: SendSynchMsg returns the request envelope itself as the reply, and
 * SendMessage discards its argument.
 */
using Elsalix.common.messages.ops;
using Elsalix.common.messages;

namespace Elsalix.Rooster.Comm
{
    public class NullAdapter : Adapter
    {
        public NullAdapter()
            : base() { }

        public override Envelope SendSynchMsg(Envelope message, bool callerWillProcessReturn = false)
        {
            return message;
        }

        public override void SendMessage(Envelope message)
        {
        }
    }
}
