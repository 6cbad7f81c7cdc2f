// Stand-in for the ad SDK: the types that IAdLoaderClient names. Nothing in the game loads an ad,
// so they carry no members.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
