/*
 * Integration tests that drive the services through ProgramHost against real files in the
 * temporary working directory. They cover settings round-tripping through appsettings.json, backup
 * copying with exclusions, and impersonation failure with error propagation. They also cover a
 * full monitoring run against a local netDumbster SMTP server, rollback of modified and deleted
 * files, and comparison when backups are missing.
 */
using IService.Setting;
using IService.WebMonitor;
using Microsoft.Extensions.Configuration;
using Models.Enums;
using Models.ViewModels;
using netDumbster.smtp;
using NLog;
using Service.Impersonation;
using WebsiteMonitorMan;
using Xunit;
using static WebMonitor.Tests.ProgramHost;

namespace WebMonitor.Tests
{
    public class ServiceTests
    {
        // 監看目錄的備份路徑：BackupDir 加上去掉 : 的路徑
        private static readonly string SiteBackup = Path.Combine("backup", @"X\site");

        [Fact]
        public void Settings_AreStoredAndReadBack()
        {
            using var host = new ProgramHost();
            var settings = host.Get<ISettingService>();

            settings.UpdateScanDir(new List<DirInfoVM>() { new() { DirPath = @"D:\Web", IsExclude = true } });
            // Each setter returns true only if UpdateSetting wrote the file, so these also prove
            // the writes succeeded.
            Assert.True(settings.UpdateMailSetting(new List<string>() { "a@localhost", "b@localhost" }));
            Assert.True(settings.UpdateErrorDirSetting("err"));
            Assert.True(settings.UpdateBackupDirSetting("bak"));
            Assert.True(settings.UpdateBackupIntervalTimeSetting(30));
            Assert.True(settings.UpdatePasswordSetting("secret"));

            var scanDir = Assert.Single(settings.GetScanDir());
            Assert.Equal(@"D:\Web", scanDir.DirPath);
            Assert.True(scanDir.IsExclude);
            // These values are read back through Program.Configuration, so they also confirm the
            // reload after each write.
            Assert.Equal("a@localhost,b@localhost", Program.Configuration.GetSection("Mail").Get<string>());
            Assert.Equal("err", Program.Configuration["ErrorDir"]);
            Assert.Equal("bak", Program.Configuration["BackupDir"]);
            Assert.Equal(30, Program.Configuration.GetValue<int>("BackupIntervalTime"));
            Assert.Equal("secret", Program.Configuration["UserAccount:Password"]);
            // UserName was never written, so its presence shows that updating UserAccount:Password
            // kept the sibling keys.
            Assert.Equal(Environment.UserName, Program.Configuration["UserAccount:UserName"]);

            // 檔案無法寫入時回傳 false
            File.Delete("appsettings.json");
            // A directory named appsettings.json makes File.Exists false and WriteAllText throw,
            // so UpdateSetting takes its catch path and returns false.
            Directory.CreateDirectory("appsettings.json");
            Assert.False(settings.UpdateErrorDirSetting("other"));
        }

        [Fact]
        public void UpdateBackupFile_CopiesWatchedFolderButNotExcluded()
        {
            using var host = new ProgramHost();
            Write(Path.Combine(Site, "index.html"), "index");
            Write(Path.Combine(Site, "css", "site.css"), "css");
            Write(Path.Combine(Excluded, "cache.tmp"), "cache");
            // 名稱以排除目錄開頭的同層目錄仍要備份
            Write(Path.Combine(Site, "skip2", "keep.html"), "keep");

            Assert.True(host.Get<IWebMonService>().UpdateBackupFile(host.Get<ISettingService>().GetScanDir()));

            Assert.Equal("index", File.ReadAllText(Path.Combine(SiteBackup, "index.html")));
            Assert.Equal("css", File.ReadAllText(Path.Combine(SiteBackup, "css", "site.css")));
            Assert.False(Directory.Exists(Path.Combine(SiteBackup, "skip")));
            Assert.Equal("keep", File.ReadAllText(Path.Combine(SiteBackup, "skip2", "keep.html")));
        }

        [Fact]
        public void Impersonation_RejectedAccountFailsAndActionErrorsReachCaller()
        {
            using (var host = new ProgramHost(userName: "no-such-user"))
            {
                Write(Path.Combine(Site, "index.html"), "index");

                // With an account that LogonUser rejects, the whole backup is expected to fail and
                // leave no backup directory.
                Assert.False(host.Get<IWebMonService>().UpdateBackupFile(host.Get<ISettingService>().GetScanDir()));
                Assert.False(Directory.Exists("backup"));
            }

            using (new ProgramHost())
            {
                var impersonation = new ImpersonationService(new LogEventInfo(), Program.Configuration);

                // The action's exception escapes CreateAction unchanged instead of being logged
                // and turned into false.
                Assert.Throws<IOException>(() => impersonation.CreateAction(() => throw new IOException()));
            }
        }

        [Fact]
        public async Task WebsiteMonitor_MovesAddedFileReportsAndMails()
        {
            // WithRandomPort avoids a fixed port; the host's Smtp section and Mail recipient point
            // at this server.
            using var smtp = Configuration.Configure().WithRandomPort().Build();
            using var host = new ProgramHost(smtpPort: smtp.Configuration.Port, mail: "admin@localhost");
            // An empty backup folder for the site gives new.html no backup copy, so the run treats
            // it as added.
            Directory.CreateDirectory(SiteBackup);
            Write(Path.Combine(Site, "new.html"), "added");

            await host.Get<IWebMonService>().WebsiteMonitorAsync();

            Assert.False(File.Exists(Path.Combine(Site, "new.html")));
            // Exactly one Error.html report must exist somewhere under error.
            var report = Assert.Single(Directory.GetFiles("error", "Error.html", SearchOption.AllDirectories));
            var html = File.ReadAllText(report);
            Assert.Contains("被新增", html);
            Assert.Contains("成功", html);
            // 移出的檔案放在掃描時間目錄加上監看目錄名稱之下
            Assert.Equal("added", File.ReadAllText(Path.Combine(Path.GetDirectoryName(report) + @"\site", "new.html")));
            var mail = Assert.Single(smtp.ReceivedEmail);
            Assert.Contains("竄改通知", mail.Subject);
        }

        [Fact]
        public void RollbackFile_RestoresModifiedAndDeletedFiles()
        {
            using var host = new ProgramHost();
            Write(Path.Combine(SiteBackup, "a.html"), "original");
            Write(Path.Combine(SiteBackup, "b.html"), "deleted");
            Write(Path.Combine(Site, "a.html"), "changed");
            var errorFiles = new List<ErrorFileInfoVM>()
            {
                new() { DirPath = Site, FilePath = Path.Combine(Site, "a.html"), ErrType = ErrTypeEnum.Modify },
                new() { DirPath = Site, FilePath = Path.Combine(Site, "b.html"), ErrType = ErrTypeEnum.NoExist },
            };

            // a.html is Modify and b.html is NoExist; both are restored from backup, and the
            // changed a.html is moved under error in a folder named after the site.
            var results = host.Get<IFileService>().RollbackFile(errorFiles, host.Get<ISettingService>().GetScanDir(), "error");

            Assert.All(results, t => Assert.True(t.Success));
            Assert.Equal("original", File.ReadAllText(Path.Combine(Site, "a.html")));
            Assert.Equal("changed", File.ReadAllText(Path.Combine(@"error\site", "a.html")));
            Assert.Equal("deleted", File.ReadAllText(Path.Combine(Site, "b.html")));
        }

        [Fact]
        public void CompareFile_ReportsMissingFolderAndFilesWithoutBackup()
        {
            using var host = new ProgramHost();
            Write(Path.Combine(Excluded, "cache.tmp"), "cache");
            Write(Path.Combine(Site, "skip2", "new.html"), "added");
            var scanDirs = host.Get<ISettingService>().GetScanDir();
            // This scan directory does not exist; IsExclude keeps its default of false.
            scanDirs.Add(new() { DirPath = @"X:\gone" });

            // 監看目錄尚無備份目錄：其檔案為新增，排除目錄除外，其餘目錄照常比對
            var errors = host.Get<IFileService>().CompareFile(scanDirs);

            // Two errors are expected, in order: the file under skip2, which is not excluded, and
            // the missing X:\gone folder. cache.tmp, under the excluded folder, is not reported.
            Assert.Equal(2, errors.Count);
            Assert.Equal(Path.Combine(Site, "skip2", "new.html"), errors[0].FilePath);
            // RollbackInfoVM.ErrTypeString is used here only to map the enum value to its display
            // text.
            Assert.Equal("被新增", new RollbackInfoVM() { ErrType = errors[0].ErrType }.ErrTypeString);
            Assert.Equal(@"X:\gone", errors[1].DirPath);
            Assert.Equal("被刪除", new RollbackInfoVM() { ErrType = errors[1].ErrType }.ErrTypeString);
        }
    }
}
