namespace Water.DA
{
    /// <summary>
    /// Switches that apply to every Database.
    /// </summary>
    public static class DatabaseGlobalSetting
    {
        /// <summary>
        /// When true, every statement that runs is logged through log4net at Info level.
        /// </summary>
        public static bool ShowSql { get; set; }
    }
}
