/*
 * Tests MessageCenterTests' center by registering receivers, posting messages and calling Update
 * to drain them, then checking what each receiver recorded and the pool count the center reports.
 * Receiver flattens each handled message into one string so a whole delivery compares in one
 * assertion, and Leaver unregisters itself from inside its own handler.
 */
using System.Collections.Generic;
using SELSATIX.Message;
using Xunit;

public class MessageCenterTests
{
    class Receiver : IMessageReceiver
    {
        public List<string> Got = new List<string>();
        public void OnHandleMSG(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data)
        {
            Got.Add(_ID + ":" + _Sender + ">" + _Reciver + ":" + _LParam + "," + _HParam + ":" + _Data);
        }
        public int[] GetInterestMSGsID() { return new[] { 1, 2 }; }
    }

    /// <summary>
    /// Re-implements the interface explicitly so the center's interface call reaches this handler,
    /// which records through the base method and then unregisters.
    /// </summary>
    class Leaver : Receiver, IMessageReceiver
    {
        public MessageCenterCore Center;
        void IMessageReceiver.OnHandleMSG(int _ID, string _Sender, string _Reciver, int _LParam, int _HParam, object _Data)
        {
            OnHandleMSG(_ID, _Sender, _Reciver, _LParam, _HParam, _Data);
            Center.Unregister(this);
        }
    }

    [Fact]
    public void RegisteredReceiverGetsPostedMessagesTenAFrameFromThePool()
    {
        var center = new MessageCenterCore();
        center.InitCenter();
        var recv = new Receiver();
        center.Register(recv);
        // The single expected delivery below shows a second Register of the same receiver adds no
        // duplicate.
        center.Register(recv);
        center.PostMSG(1, "a", "b", 3, 4, "x");
        // ID 7 is outside the interest list {1, 2}, so it is expected undelivered, yet both posted
        // messages count toward the pool number of 2.
        center.PostMSG(7, "a", "b", 0, 0, null);
        center.Update();
        Assert.Equal(new[] { "1:a>b:3,4:x" }, recv.Got);
        Assert.Equal(2, center.GetMessagePoolNumber());

        recv.Got.Clear();
        // Twelve posts need two Updates: the first delivers 10, the second the remaining 2.
        for (int i = 0; i < 12; i++) center.PostMSG(2, "s", "r", i, 0, null);
        center.Update();
        Assert.Equal(10, recv.Got.Count);
        center.Update();
        Assert.Equal(12, recv.Got.Count);
        Assert.Equal(12, center.GetMessagePoolNumber());

        center.Unregister(recv);
        center.PostMSG(1, "a", "b", 0, 0, null);
        center.Update();
        Assert.Equal(12, recv.Got.Count);

        // 120 posts drained over 60 Updates would otherwise leave 120 pooled messages.
        for (int i = 0; i < 120; i++) center.PostMSG(2, "s", "r", i, 0, null);
        for (int i = 0; i < 60; i++) center.Update();
        Assert.Equal(100, center.GetMessagePoolNumber());   // the pool keeps no more than 100
    }

    [Fact]
    public void AReceiverMayUnregisterFromItsOwnHandlerAndLaterMessagesStillArrive()
    {
        var center = new MessageCenterCore();
        center.InitCenter();
        var leaver = new Leaver { Center = center };
        var stayer = new Receiver();
        center.Register(leaver);
        center.Register(stayer);
        center.PostMSG(1, "a", "b", 1, 0, null);
        center.PostMSG(2, "a", "b", 2, 0, null);
        center.Update();
        // Leaver gets only message 1 because it unregistered while handling it, while stayer,
        // registered after it, must still get both.
        Assert.Equal(new[] { "1:a>b:1,0:" }, leaver.Got);
        Assert.Equal(new[] { "1:a>b:1,0:", "2:a>b:2,0:" }, stayer.Got);
    }
}
