namespace WebsiteMonitorMan
{
    /// <summary>
    /// net48 沒有自動產生的 ApplicationConfiguration，在此做相同的應用程式初始設定
    /// </summary>
    internal static class ApplicationConfiguration
    {
        /// <summary>
        /// 啟用視覺化樣式並使用 GDI+ 以外的預設文字繪製
        /// </summary>
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
