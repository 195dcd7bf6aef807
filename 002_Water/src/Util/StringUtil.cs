/*
 * Holds shared string constants used as keys and names, plus a site-relative templates folder path
 * that begins and ends with a slash.
 */
namespace Water.Util
{
    public static class StringUtil
    {
        public const string CACHEDEPENDENCY = "FileDependencyPrompt";
        public const string DATASESSIONID = "datasessionid";
        public const string EXCELREPORT = "excelreport";
        public const string GETTEXTDATA = "gettextdata";
        public const string PROMPTKEY = "PROMPT";
        public const string REPORTID = "reportid";
        public const string TEMPLATEPATH = "/App_Foundtion/Templates/";
    }
}
