/*
 * Lets an object list the message IDs it wants and receive them.
 */
namespace SELSATIX.Message
{
    public interface IMessageReceiver
    {
        void OnHandleMSG(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data);
        int[] GetInterestMSGsID();
    }
}
