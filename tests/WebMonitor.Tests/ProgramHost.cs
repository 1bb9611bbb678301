/*
 * Test fixture that gives each test a fresh temporary working directory containing an
 * appsettings.json. It points Program.Configuration at that file and builds services through
 * Program's private ConfigureServices, invoked by reflection. It changes the process working
 * directory and a static property, so tests must not run in parallel. Dispose restores the
 * previous directory and deletes the temporary one.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using System.Text.Json;
using WebsiteMonitorMan;
using Xunit;

// 測試共用工作目錄與 Program.Configuration，不可平行執行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebMonitor.Tests
{
    /// <summary>
    /// 在暫存工作目錄寫入 appsettings.json，以 Program 的服務註冊建立服務
    /// </summary>
    public sealed class ProgramHost : IDisposable
    {
        private readonly string _oldDir = Environment.CurrentDirectory;

        private readonly ServiceProvider _provider;

        /// <summary>
        /// 監看目錄以 Windows 路徑作相對名稱，: 與 \ 在 Linux 是一般字元
        /// </summary>
        public const string Site = @"X:\site";

        public static readonly string Excluded = Path.Combine(Site, "skip");

        /// <summary>
        /// A new GUID per instance keeps each test's files apart.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The parameters let a test use a rejected account name or a local test SMTP server; a
        /// null userName means the current user.
        /// </summary>
        public ProgramHost(string userName = null, int smtpPort = 25, string mail = "")
        {
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            File.WriteAllText("appsettings.json", JsonSerializer.Serialize(new
            {
                BackupDir = "backup",
                ErrorDir = "error",
                Mail = mail,
                BackupIntervalTime = 60,
                ScanDir = new[] { new { DirPath = Site, IsExclude = false }, new { DirPath = Excluded, IsExclude = true } },
                UserAccount = new { UserName = userName ?? Environment.UserName, Password = "" },
                Smtp = new { Host = "localhost", Port = smtpPort, From = "webmonitor@localhost" },
            }));

            // Replaced for each host, because the static property would otherwise still hold the
            // previous test's configuration.
            Program.Configuration = new ConfigurationBuilder()
                .SetBasePath(Dir)
                .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
                .Build();
            var services = new ServiceCollection();
            typeof(Program).GetMethod("ConfigureServices", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { services });
            _provider = services.BuildServiceProvider();
        }

        public T Get<T>() => _provider.GetRequiredService<T>();

        /// <summary>
        /// 寫入一個檔案，需要時建立目錄
        /// </summary>
        public static void Write(string path, string text)
        {
            // The path must have a directory part for GetDirectoryName to return; CreateDirectory
            // does nothing if the directory already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        public void Dispose()
        {
            _provider.Dispose();
            Environment.CurrentDirectory = _oldDir;
            Directory.Delete(Dir, true);
        }
    }
}
