/*
 * The link under KLineHandler: it carries one whole frame each way. ReceiveMessage returns null
 * when no complete frame arrives within the timeout.
 */
namespace GalroLor.KLine
{
    public interface IMessageSenderReceiver
    {
        void SendMessage(byte[] message);

        byte[] ReceiveMessage(int timeoutMs);

        void Disconnect();
    }
}
