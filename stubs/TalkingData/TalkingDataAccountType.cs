// Stand-in for TalkingDataAccountType (TalkingData analytics plug-in): a plain enum of the account types used.
public enum TalkingDataAccountType
{
    TYPE1 = 11,
    TYPE2 = 12,
}
