using Models.ViewModels;
namespace IService.Setting
{
    /// <summary>
    /// Settings contract; each update method returns whether the new value was stored.
    /// </summary>
    public interface ISettingService: IBaseService
    {
        /// <summary>
        /// Returns the configured scan folders that the monitor compares against backup.
        /// </summary>
        List<DirInfoVM> GetScanDir();
        /// <summary>
        /// 更新检测目录设置
        /// </summary>
        void UpdateScanDir(List<DirInfoVM> dirInfos);
        /// <summary>
        /// 更新密码
        /// </summary>
        bool UpdatePasswordSetting(string password);

        /// <summary>
        /// 更新提醒邮箱
        /// </summary>
        bool UpdateMailSetting(List<string> mails);

        /// <summary>
        /// 更新文件异常目录
        /// </summary>
        bool UpdateErrorDirSetting(string dirPath);
        /// <summary>
        /// 更新备份目录
        /// </summary>
        bool UpdateBackupDirSetting(string dirPath);
        /// <summary>
        /// 更新备份时间
        /// </summary>
        bool UpdateBackupIntervalTimeSetting(int intervalTime);
    }
}
