namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Two-state readiness of an adapter. NotReady is first, so it is the default.
    /// </summary>
    public enum AdapterState
    {
        // The adapter is not ready.
        NotReady,

        // The adapter is initialized and ready.
        Ready
    }
}
