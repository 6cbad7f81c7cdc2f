namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Indicates the type of a native ad. 
    /// </summary>
    public enum NativeAdType
    {
        // A custom native ad defined by the publisher.
        CustomTemplate
    }
}
