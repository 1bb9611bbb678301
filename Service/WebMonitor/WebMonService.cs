/*
 * Runs one scan-and-repair cycle and rebuilds the backup mirror that the cycle checks against.
 * WebsiteMonitorAsync gets the scan folders from the setting service, has the file service compare
 * them, and logs the outcome. When any differences are found, it creates a folder for this scan
 * under ErrorDir, runs the rollback through ImpersonationService, saves an HTML report there and
 * mails it to the addresses in the Mail setting. UpdateBackupFile deletes and recreates each
 * root's mirror under BackupDir using the same colon-stripping layout, so what it writes is what
 * CompareFile and RollbackFile read later.
 */
using IService.WebMonitor;
using NLog;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using IService.Email;
using IService.Setting;
using Microsoft.Extensions.Configuration;
using Models.ViewModels;
using System.Net.Mail;
using Service.Impersonation;
using Models.Enums;

namespace Service.WebMonitor
{
    public class WebMonService : BaseService, IWebMonService, IService.IBaseService
    {
        
        private readonly IEmailSender _emailSender;

        private readonly IFileService _fileService;

        private readonly ISettingService _settingService;

        /// <summary>
        /// The file service does the comparison and restore, the setting service supplies the
        /// folder list, and the email sender delivers the report.
        /// </summary>
        public WebMonService(
            LogEventInfo logEventInfo,
            IConfiguration configuration,
            IFileService fileService,
            IEmailSender emailSender,
            ISettingService settingService) : base(logEventInfo, configuration)
        {
            _emailSender = emailSender;
            _fileService = fileService;
            _settingService = settingService;
        }

        /// <summary>
        /// 用戶端監控驗證
        /// </summary>
        /// <returns></returns>
        public async Task WebsiteMonitorAsync()
        {
            // 掃描時間
            var now = DateTime.Now;

            // 掃描目錄集合
            var scanDirList = _settingService.GetScanDir();

            // 開始比對檔案
            var errorFiles = _fileService.CompareFile(scanDirList);

            // Builds its own event instead of the shared _logEventInfo, with the scan time and one
            // of two status values set by whether any error was found.
            LogEventInfo info = new LogEventInfo();
            info.Message = $"掃描完成";
            info.Properties["ScanTime"] = now.ToString("yyyy/MM/dd HH:mm:ss");
            info.Properties["ScanStatus"] = errorFiles.Any() ? "異常" : "正常";
            _logger.Info(info);


            // When nothing differs, the method ends after logging, with no error folder, report or
            // mail.
            if (errorFiles.Any())
            {
                // 還原檔案
                var errorDir = _config.GetValue<string>("ErrorDir");

                // One folder per scan, named from the scan time, holds the moved-aside files and
                // the report.
                var targetDir = Path.Combine(errorDir, now.ToString("yyyyMMdd-HHmmss"));

                // 建立還原檔案目錄
                if (!Directory.Exists(targetDir))
                {
                    Directory.CreateDirectory(targetDir);
                }

                List<RollbackInfoVM> rollbackInfos = new List<RollbackInfoVM>();

                // The lambda assigns the captured rollbackInfos, so the list built before it is
                // replaced only if the action actually runs.
                ImpersonationService impersonationService = new ImpersonationService(_logEventInfo, _config);

                // Rollback runs under the impersonated identity. When it cannot be switched, every
                // error is reported as failed with a role-switch message.
                if (!impersonationService.CreateAction(() => rollbackInfos = _fileService.RollbackFile(errorFiles, scanDirList, targetDir)))
                {
                    // These fallback rows take FileName from FilePath only, so a missing-root
                    // error shows a blank name here, while RollbackFile falls back to the folder
                    // path.
                    rollbackInfos = new List<RollbackInfoVM>();
                    errorFiles.ForEach(t =>
                    {
                        rollbackInfos.Add(new RollbackInfoVM()
                        {
                            FileName = t.FilePath,
                            ErrType = t.ErrType,
                            Success = false,
                            FailedMessage = "角色切換失敗"
                        });
                    });
                }

                // 還原檔案完成後進行異動，要確實寫進去副檔名為html檔案
                var backupString = new StringBuilder();

                // Rows are grouped by error type in the report.
                rollbackInfos.OrderBy(t => t.ErrType).ToList().ForEach(t =>
                {
                    // Adds one table row per result, giving the file, its error type text, success
                    // or failure, and the failure message.
                    backupString.AppendLine(
                        $@"
                            <tr>
                                <td>{t.FileName}</td>
                                <td>{t.ErrTypeString}</td>
                                <td>{(t.Success ? "成功" : "失敗")}</td>
                                <td>{t.FailedMessage}</td>
                            </tr>");
                });

                // Wraps the rows in a table under a heading; the template has no braces other than
                // the {0} placeholder for the rows.
                var backupMessage = string.Format(@"
                    <H2>還原狀況</H2>
                    <table border='1' style='border-collapse: collapse; font-size:20px;'>
                        <tbody>
                            <tr>
                                <th>檔案</th>
                                <th>檔案錯誤類型</th>
                                <th>還原結果</th>
                                <th>還原錯誤訊息</th>
                            </tr>
                            {0}
                        </tbody>
                    </table>", backupString.ToString());

                // The same HTML is saved to the scan folder and sent as the mail body.
                using (var fileobj = new StreamWriter(Path.Combine(targetDir, "Error.html")))
                {
                    // StreamWriter writes UTF-8 and replaces any existing Error.html, so two scans
                    // in the same second share one report file.
                    fileobj.Write(backupMessage);
                }


                // 寄信
                var mailAccount = _config.GetSection("Mail").Get<string>();

                // The Mail section is read as one string; when it is missing or empty, no mail is
                // sent, but the report is still saved.
                if (!string.IsNullOrEmpty(mailAccount))
                {
                    // Puts the first IPv4 address of this host in the subject; it may be null and
                    // then shows blank.
                    var ip = Dns.GetHostEntry(Dns.GetHostName()).AddressList.Where(t => t.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();

                    // Two addresses separated by a comma give two recipients; spaces around them
                    // are not trimmed.
                    var toEmails = mailAccount.Split(',').ToList();

                    // Awaited, so the returned task completes only after sending finishes or
                    // fails.
                    await _emailSender.SendEmailAsync(toEmails, $@"【網站偵測】竄改通知，IP:{ip}", backupMessage,null);
                }
            }
        }


        /// <summary>
        /// 更新備份檔案
        /// </summary>
        /// <param name="dirInfos"></param>
        /// <returns></returns>
        public bool UpdateBackupFile(List<DirInfoVM> dirInfos)
        {
            // Rebuilds the backup from the live folders under the impersonated identity; the
            // return value is whether that identity switch succeeded.
            ImpersonationService impersonationService = new ImpersonationService(_logEventInfo, _config);

            // 掃描目錄
            List<string> scanDirPaths = dirInfos.Where(t => !t.IsExclude).Select(t => t.DirPath).ToList();

            // 排除目錄，結尾加上分隔字元，只比對完整的目錄名稱
            List<string> excludeDirPaths = dirInfos.Where(t => t.IsExclude).Select(t => t.DirPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar).ToList();

            // The result is the bool from CreateAction, and the whole rebuild runs inside the
            // action passed to it.
            return impersonationService.CreateAction(() =>
            {
                // 逐一掃描掃描目錄
                foreach (var scanRootDir in scanDirPaths)
                {
                    // 備份目錄
                    var backupDir = _config.GetValue<string>("BackupDir");

                    // 掃描目錄的備份路徑
                    var scanBackupDir = Path.Combine(backupDir, scanRootDir.Replace(":", ""));

                    // 如果 已存在同名目錄 先刪除原本資料夾
                    if (Directory.Exists(scanBackupDir))
                    {
                        // Deletes the old mirror first, so files removed from the live folder also
                        // disappear from the backup instead of being reported as missing later.
                        Directory.Delete(scanBackupDir, true);
                    }

                    // 新增掃描目錄
                    Directory.CreateDirectory(scanBackupDir);

                    // 新增掃描目錄的檔案
                    foreach (var item in Directory.GetDirectories(scanRootDir, "*", SearchOption.AllDirectories))
                    {
                        // 是否為排除目錄
                        bool isExcludeDir = false;

                        // Each exclusion already ends with a separator, so "D:\Web\logs\" matches
                        // "D:\Web\logs\x\" but not "D:\Web\logs2\".
                        foreach (var excludeDirPath in excludeDirPaths)
                        {
                            if ((item + Path.DirectorySeparatorChar).Contains(excludeDirPath))
                            {
                                isExcludeDir = true;
                                break;
                            }
                        }

                        if (isExcludeDir) continue;

                        try
                        {
                            // Example: the live folder "D:\Web\img" is mirrored at
                            // BackupDir\D\Web\img.
                            Directory.CreateDirectory(Path.Combine(backupDir, item.Replace(":", "")));
                        }
                        catch (Exception exc)
                        {
                            // A directory failure is logged with its cause and skipped; file
                            // copies into that directory may then throw.
                            _logEventInfo.Message = $"新增路徑失敗，ErrorMessage:{exc.Message}";
                            // This writes into the shared _logEventInfo instance, so its Message
                            // stays changed after this call.
                            _logger.Error(_logEventInfo);
                        }

                    }

                    // 新增掃描目錄檔案，如果檔案已存在則會被覆蓋
                    foreach (var item in Directory.GetFiles(scanRootDir, "*.*", SearchOption.AllDirectories))
                    {
                        // 是否為排除目錄
                        bool isExcludeDir = false;

                        foreach (var excludeDirPath in excludeDirPaths)
                        {
                            if ((item + Path.DirectorySeparatorChar).Contains(excludeDirPath))
                            {
                                isExcludeDir = true;
                                break;
                            }
                        }

                        if (isExcludeDir) continue;

                        // Copy failures here are not caught inside this loop, so the first failed
                        // copy stops the rebuild for the remaining files and roots.
                        System.IO.File.Copy(item, Path.Combine(backupDir, item.Replace(":", "")), true);
                    }
                }
            });
        }    
    }
}
