// Stand-in for TalkingDataOrder (TalkingData analytics plug-in): a plain record of an order and its items.
using System.Collections.Generic;

public class TalkingDataOrder
{
    public string orderId;
    public int amount;
    public string currencyType;
    public readonly List<string> items = new List<string>();

    public static TalkingDataOrder CreateOrder(string orderId, int amount, string currencyType)
    {
        return new TalkingDataOrder { orderId = orderId, amount = amount, currencyType = currencyType };
    }

    public void AddItem(string id, string category, string name, int unitPrice, int amount)
    {
        items.Add(id + "," + category + "," + name + "," + unitPrice + "," + amount);
    }
}
