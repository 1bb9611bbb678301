/*
 * Main settings window. It shows the background service status with start and stop buttons and
 * edits an in-memory list of scan directories. It saves that list together with the backup, error,
 * mail, interval and password fields through ISettingService. The text boxes are filled from
 * IConfiguration once, in the constructor. Most click handlers wrap their work in Run, which turns
 * a result string or an exception into a message box. The monitor button awaits its call and
 * handles errors itself.
 */
using IService.Setting;
using IService.WebMonitor;
using Microsoft.Extensions.Configuration;
using Models.ViewModels;
using WebMonMan.Tool;

namespace WebsiteMonitorMan
{
    /// <summary>
    /// 網站偵測管理主視窗
    /// </summary>
    public partial class WebMonMan : Form
    {
        private readonly IBackSerService _backSerService;

        private readonly ISettingService _settingService;

        private readonly IWebMonService _webMonService;

        private readonly IConfiguration _config;

        /// <summary>
        /// 檢測目錄清單，儲存設定時寫回
        /// </summary>
        private readonly List<DirInfoVM> _scanDirs;

        /// <summary>
        /// Wraps lvScanDir; its ValueData holds the selected row's values and is read by the delete
        /// handler.
        /// </summary>
        internal readonly ToolListView _toolListView;

        public WebMonMan(IBackSerService backSerService, ISettingService settingService, IWebMonService webMonService, IConfiguration configuration)
        {
            // Must come first, because the control fields used below are created here.
            InitializeComponent();

            _backSerService = backSerService;
            _settingService = settingService;
            _webMonService = webMonService;
            _config = configuration;

            // 檢測目錄
            _toolListView = new ToolListView(lvScanDir);
            _toolListView.CreateColumn(new List<ListViewColumnVM>()
            {
                new() { Name = "目錄", Width = 480 },
                new() { Name = "排除", Width = 80 },
            });
            // Keeps ValueData in step with the ListView selection, which the delete handler
            // depends on.
            lvScanDir.SelectedIndexChanged += _toolListView.ListView_SelectedIndexChanged;
            // From here on, adds and deletes change only this list; nothing reaches the file until
            // Save writes it.
            _scanDirs = _settingService.GetScanDir();
            ShowScanDir();

            // 設定值
            txtBackupDir.Text = _config.GetValue<string>("BackupDir");
            txtErrorDir.Text = _config.GetValue<string>("ErrorDir");
            txtMail.Text = _config.GetValue<string>("Mail");
            txtBackupIntervalTime.Text = _config.GetValue<string>("BackupIntervalTime");

            ShowServiceStatus();
        }

        /// <summary>
        /// 顯示背景服務狀態
        /// </summary>
        private void ShowServiceStatus()
        {
            try
            {
                lblServiceStatus.Text = $"服務狀態：{_backSerService.GetServiceStatus()}";
            }
            catch (Exception exc)
            {
                // A failed status query shows the exception message in the label, so it does not
                // propagate out of the constructor or a click handler.
                lblServiceStatus.Text = $"服務狀態：{exc.Message}";
            }
        }

        /// <summary>
        /// 重新列出檢測目錄
        /// </summary>
        private void ShowScanDir()
        {
            _toolListView.CreateItem(_scanDirs.Select(t => new[] { t.DirPath, t.IsExclude ? "是" : "否" }).ToList());
        }

        /// <summary>
        /// 執行動作並以訊息框顯示結果，例外時顯示錯誤訊息
        /// </summary>
        private void Run(Func<string> action)
        {
            try
            {
                MessageBox.Show(action());
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "錯誤");
            }
        }

        private void btnStartService_Click(object sender, EventArgs e)
        {
            Run(() => _backSerService.StartService() ? "啟動服務成功" : "啟動服務失敗");
            ShowServiceStatus();
        }

        private void btnStopService_Click(object sender, EventArgs e)
        {
            Run(() => _backSerService.StopService() ? "停止服務成功" : "停止服務失敗");
            ShowServiceStatus();
        }

        private void btnAddDir_Click(object sender, EventArgs e)
        {
            // There is no check for an empty or duplicate path; duplicates show twice, and
            // deleting that path removes every copy.
            _scanDirs.Add(new DirInfoVM() { DirPath = txtScanDir.Text, IsExclude = chkIsExclude.Checked });
            ShowScanDir();
        }

        private void btnDeleteDir_Click(object sender, EventArgs e)
        {
            // ValueData[0] 為空白欄，[1] 為目錄
            if (_toolListView.ValueData != null)
            {
                _scanDirs.RemoveAll(t => t.DirPath == _toolListView.ValueData[1]);
                ShowScanDir();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Run(() =>
            {
                _settingService.UpdateScanDir(_scanDirs);

                // The non-short-circuit & runs every update even after one fails, and success is
                // true only if all succeed. The password is written only when the box is not
                // blank, so a blank box keeps the stored one. int.Parse throws on a non-numeric
                // interval after the first three updates are already written, and Run then shows
                // the error.
                var success = _settingService.UpdateBackupDirSetting(txtBackupDir.Text)
                    & _settingService.UpdateErrorDirSetting(txtErrorDir.Text)
                    & _settingService.UpdateMailSetting(txtMail.Text.Split(',').ToList())
                    & _settingService.UpdateBackupIntervalTimeSetting(int.Parse(txtBackupIntervalTime.Text))
                    & (txtPassword.Text == "" || _settingService.UpdatePasswordSetting(txtPassword.Text));

                return success ? "設定已儲存" : "設定儲存失敗";
            });
        }

        private void btnUpdateBackup_Click(object sender, EventArgs e)
        {
            // Backs up the scan directories as last saved, not unsaved edits in _scanDirs.
            Run(() => _webMonService.UpdateBackupFile(_settingService.GetScanDir()) ? "更新備份成功" : "更新備份失敗");
        }

        /// <summary>
        /// This is an async void event handler, so Run is not used here. The try keeps exceptions
        /// from the awaited call inside the handler and shows them.
        /// </summary>
        private async void btnMonitor_Click(object sender, EventArgs e)
        {
            try
            {
                await _webMonService.WebsiteMonitorAsync();
                MessageBox.Show($"檢測完成，異常報告位於異常目錄：{_config.GetValue<string>("ErrorDir")}");
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "錯誤");
            }
        }
    }
}
