namespace Wrapper
{
    /// <summary>
    /// Ready is 0, so a default DbViewState reads as Ready.
    /// </summary>
    public enum DbViewState
    {
        Ready,      // db view has loaded all needed parameters
        NeedReload, // a db view parameter has changed, needs reload...
        Reload      // reload parameter now..
    }
}
