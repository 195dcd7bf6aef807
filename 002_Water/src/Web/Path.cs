namespace Water.Web
{
    /// <summary>
    /// Where the framework's static files (CSS/, Images/) are served from.
    /// </summary>
    internal static class Path
    {
        internal const string ResourcePath = "~/Resources/Default/";
    }
}
