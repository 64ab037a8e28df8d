// Stand-in for GoogleMobileAds.Api.Reward (Google Mobile Ads plug-in): a plain holder of a reward's type and amount; the stand-in never grants one.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }
}
