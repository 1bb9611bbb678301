/*
 * Reads and rewrites settings stored in appsettings.json in the process working directory. Every
 * Update method goes through UpdateSetting. It parses the file into a JSON tree, walks or creates
 * objects along a colon-separated key and replaces only the final node. It then writes the whole
 * tree back indented and reloads the configuration root, so later reads see the new value. Read,
 * parse or write failures are logged and returned as false, and UpdateScanDir discards that
 * result.
 */
using IService.Setting;
using Microsoft.Extensions.Configuration;
using Models.ViewModels;
using NLog;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Service.Setting
{
    /// <summary>
    /// 設定：讀取設定值，寫入工作目錄的 appsettings.json 後重新載入
    /// </summary>
    public class SettingService : BaseService, ISettingService
    {
        public SettingService(LogEventInfo logEventInfo, IConfiguration configuration) : base(logEventInfo, configuration)
        {

        }

        /// <summary>
        /// 取得檢測目錄設定
        /// </summary>
        public List<DirInfoVM> GetScanDir()
        {
            // A missing ScanDir section binds to null, so callers get an empty list instead.
            return _config.GetSection("ScanDir").Get<List<DirInfoVM>>() ?? new List<DirInfoVM>();
        }

        /// <summary>
        /// 更新檢測目錄設定
        /// </summary>
        public void UpdateScanDir(List<DirInfoVM> dirInfos)
        {
            UpdateSetting("ScanDir", dirInfos);
        }

        /// <summary>
        /// 更新密碼
        /// </summary>
        public bool UpdatePasswordSetting(string password)
        {
            return UpdateSetting("UserAccount:Password", password);
        }

        /// <summary>
        /// 更新提醒信箱，以逗號串成一個字串
        /// </summary>
        public bool UpdateMailSetting(List<string> mails)
        {
            // For example, a list of "a" and "b" is stored as "a,b", and an empty list is stored
            // as an empty string.
            return UpdateSetting("Mail", string.Join(",", mails));
        }

        /// <summary>
        /// 更新檔案異常目錄
        /// </summary>
        public bool UpdateErrorDirSetting(string dirPath)
        {
            return UpdateSetting("ErrorDir", dirPath);
        }

        /// <summary>
        /// 更新備份目錄
        /// </summary>
        public bool UpdateBackupDirSetting(string dirPath)
        {
            return UpdateSetting("BackupDir", dirPath);
        }

        /// <summary>
        /// 更新備份間隔時間
        /// </summary>
        public bool UpdateBackupIntervalTimeSetting(int intervalTime)
        {
            return UpdateSetting("BackupIntervalTime", intervalTime);
        }

        /// <summary>
        /// 改寫 appsettings.json 的一個鍵（以 : 分層），其餘鍵保留，再重新載入設定
        /// </summary>
        private bool UpdateSetting(string key, object value)
        {
            var path = Path.Combine(Directory.GetCurrentDirectory(), "appsettings.json");

            try
            {
                // A missing file starts as an empty object, so the write below creates the file
                // holding only this key.
                var root = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();

                var names = key.Split(':');
                var node = root;
                // Example: "UserAccount:Password" splits into two names. The loop enters or
                // creates UserAccount, and the assignment below replaces only Password, leaving
                // UserName as it was. A segment holding a non-object value makes AsObject throw,
                // which ends in the catch.
                foreach (var name in names.Take(names.Length - 1))
                {
                    node = (node[name] ??= new JsonObject()).AsObject();
                }
                node[names.Last()] = JsonSerializer.SerializeToNode(value);

                File.WriteAllText(path, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            }
            catch (Exception exc)
            {
                _logEventInfo.Message = $"設定寫入失敗，ErrorMessage:{exc.Message}，設定:{key}";
                _logger.Error(_logEventInfo);
                return false;
            }

            (_config as IConfigurationRoot)?.Reload();
            return true;
        }
    }
}
