// Stand-in for TalkingDataOrder (TalkingData analytics plug-in): a plain record of an order's id (the items are not kept: nothing reads them).
public class TalkingDataOrder
{
    public string orderId;

    public static TalkingDataOrder CreateOrder(string orderId, int amount, string currencyType)
    {
        return new TalkingDataOrder { orderId = orderId };
    }

    public void AddItem(string id, string category, string name, int unitPrice, int amount) { }
}
