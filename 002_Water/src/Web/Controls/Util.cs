namespace Water.Web.Controls
{
    /// <summary>
    /// Reads values as the database stores them.
    /// </summary>
    static class Util
    {
        /// <summary>
        /// 1 or true gives true, 0 or false gives false; any other value gives defaultValue.
        /// </summary>
        public static bool ParseDB(bool defaultValue, string value)
        {
            bool result;
            if (value == "1") return true;
            if (value == "0") return false;
            return bool.TryParse(value, out result) ? result : defaultValue;
        }
    }
}
