namespace WebsiteMonitorMan
{
    partial class WebMonMan
    {
        /// <summary>
        /// 設計工具所需的變數
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 設計工具支援所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.lblServiceStatus = new System.Windows.Forms.Label();
            this.btnStartService = new System.Windows.Forms.Button();
            this.btnStopService = new System.Windows.Forms.Button();
            this.lvScanDir = new System.Windows.Forms.ListView();
            this.txtScanDir = new System.Windows.Forms.TextBox();
            this.chkIsExclude = new System.Windows.Forms.CheckBox();
            this.btnAddDir = new System.Windows.Forms.Button();
            this.btnDeleteDir = new System.Windows.Forms.Button();
            this.lblBackupDir = new System.Windows.Forms.Label();
            this.txtBackupDir = new System.Windows.Forms.TextBox();
            this.lblErrorDir = new System.Windows.Forms.Label();
            this.txtErrorDir = new System.Windows.Forms.TextBox();
            this.lblMail = new System.Windows.Forms.Label();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.lblBackupIntervalTime = new System.Windows.Forms.Label();
            this.txtBackupIntervalTime = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnUpdateBackup = new System.Windows.Forms.Button();
            this.btnMonitor = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServiceStatus
            // 
            this.lblServiceStatus.Location = new System.Drawing.Point(12, 16);
            this.lblServiceStatus.Name = "lblServiceStatus";
            this.lblServiceStatus.Size = new System.Drawing.Size(390, 23);
            this.lblServiceStatus.TabIndex = 0;
            this.lblServiceStatus.Text = "服務狀態：";
            // 
            // btnStartService
            // 
            this.btnStartService.Location = new System.Drawing.Point(410, 12);
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Size = new System.Drawing.Size(105, 27);
            this.btnStartService.TabIndex = 1;
            this.btnStartService.Text = "啟動服務";
            this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
            // 
            // btnStopService
            // 
            this.btnStopService.Location = new System.Drawing.Point(523, 12);
            this.btnStopService.Name = "btnStopService";
            this.btnStopService.Size = new System.Drawing.Size(105, 27);
            this.btnStopService.TabIndex = 2;
            this.btnStopService.Text = "停止服務";
            this.btnStopService.Click += new System.EventHandler(this.btnStopService_Click);
            // 
            // lvScanDir
            // 
            this.lvScanDir.Location = new System.Drawing.Point(12, 50);
            this.lvScanDir.Name = "lvScanDir";
            this.lvScanDir.Size = new System.Drawing.Size(616, 160);
            this.lvScanDir.TabIndex = 3;
            // 
            // txtScanDir
            // 
            this.txtScanDir.Location = new System.Drawing.Point(12, 220);
            this.txtScanDir.Name = "txtScanDir";
            this.txtScanDir.Size = new System.Drawing.Size(400, 23);
            this.txtScanDir.TabIndex = 4;
            // 
            // chkIsExclude
            // 
            this.chkIsExclude.Location = new System.Drawing.Point(420, 220);
            this.chkIsExclude.Name = "chkIsExclude";
            this.chkIsExclude.Size = new System.Drawing.Size(60, 23);
            this.chkIsExclude.TabIndex = 5;
            this.chkIsExclude.Text = "排除";
            // 
            // btnAddDir
            // 
            this.btnAddDir.Location = new System.Drawing.Point(488, 218);
            this.btnAddDir.Name = "btnAddDir";
            this.btnAddDir.Size = new System.Drawing.Size(66, 27);
            this.btnAddDir.TabIndex = 6;
            this.btnAddDir.Text = "新增";
            this.btnAddDir.Click += new System.EventHandler(this.btnAddDir_Click);
            // 
            // btnDeleteDir
            // 
            this.btnDeleteDir.Location = new System.Drawing.Point(562, 218);
            this.btnDeleteDir.Name = "btnDeleteDir";
            this.btnDeleteDir.Size = new System.Drawing.Size(66, 27);
            this.btnDeleteDir.TabIndex = 7;
            this.btnDeleteDir.Text = "刪除";
            this.btnDeleteDir.Click += new System.EventHandler(this.btnDeleteDir_Click);
            // 
            // lblBackupDir
            // 
            this.lblBackupDir.Location = new System.Drawing.Point(12, 262);
            this.lblBackupDir.Name = "lblBackupDir";
            this.lblBackupDir.Size = new System.Drawing.Size(85, 23);
            this.lblBackupDir.TabIndex = 8;
            this.lblBackupDir.Text = "備份目錄";
            // 
            // txtBackupDir
            // 
            this.txtBackupDir.Location = new System.Drawing.Point(100, 260);
            this.txtBackupDir.Name = "txtBackupDir";
            this.txtBackupDir.Size = new System.Drawing.Size(528, 23);
            this.txtBackupDir.TabIndex = 9;
            // 
            // lblErrorDir
            // 
            this.lblErrorDir.Location = new System.Drawing.Point(12, 292);
            this.lblErrorDir.Name = "lblErrorDir";
            this.lblErrorDir.Size = new System.Drawing.Size(85, 23);
            this.lblErrorDir.TabIndex = 10;
            this.lblErrorDir.Text = "異常目錄";
            // 
            // txtErrorDir
            // 
            this.txtErrorDir.Location = new System.Drawing.Point(100, 290);
            this.txtErrorDir.Name = "txtErrorDir";
            this.txtErrorDir.Size = new System.Drawing.Size(528, 23);
            this.txtErrorDir.TabIndex = 11;
            // 
            // lblMail
            // 
            this.lblMail.Location = new System.Drawing.Point(12, 322);
            this.lblMail.Name = "lblMail";
            this.lblMail.Size = new System.Drawing.Size(85, 23);
            this.lblMail.TabIndex = 12;
            this.lblMail.Text = "通知信箱";
            // 
            // txtMail
            // 
            this.txtMail.Location = new System.Drawing.Point(100, 320);
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(528, 23);
            this.txtMail.TabIndex = 13;
            // 
            // lblBackupIntervalTime
            // 
            this.lblBackupIntervalTime.Location = new System.Drawing.Point(12, 352);
            this.lblBackupIntervalTime.Name = "lblBackupIntervalTime";
            this.lblBackupIntervalTime.Size = new System.Drawing.Size(85, 23);
            this.lblBackupIntervalTime.TabIndex = 14;
            this.lblBackupIntervalTime.Text = "備份間隔";
            // 
            // txtBackupIntervalTime
            // 
            this.txtBackupIntervalTime.Location = new System.Drawing.Point(100, 350);
            this.txtBackupIntervalTime.Name = "txtBackupIntervalTime";
            this.txtBackupIntervalTime.Size = new System.Drawing.Size(100, 23);
            this.txtBackupIntervalTime.TabIndex = 15;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(12, 382);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(85, 23);
            this.lblPassword.TabIndex = 16;
            this.lblPassword.Text = "密碼";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(100, 380);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(200, 23);
            this.txtPassword.TabIndex = 17;
            this.txtPassword.PasswordChar = '*';
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(12, 420);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(105, 30);
            this.btnSave.TabIndex = 18;
            this.btnSave.Text = "儲存設定";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnUpdateBackup
            // 
            this.btnUpdateBackup.Location = new System.Drawing.Point(125, 420);
            this.btnUpdateBackup.Name = "btnUpdateBackup";
            this.btnUpdateBackup.Size = new System.Drawing.Size(105, 30);
            this.btnUpdateBackup.TabIndex = 19;
            this.btnUpdateBackup.Text = "更新備份";
            this.btnUpdateBackup.Click += new System.EventHandler(this.btnUpdateBackup_Click);
            // 
            // btnMonitor
            // 
            this.btnMonitor.Location = new System.Drawing.Point(238, 420);
            this.btnMonitor.Name = "btnMonitor";
            this.btnMonitor.Size = new System.Drawing.Size(105, 30);
            this.btnMonitor.TabIndex = 20;
            this.btnMonitor.Text = "立即檢測";
            this.btnMonitor.Click += new System.EventHandler(this.btnMonitor_Click);
            // 
            // WebMonMan
            // 
            this.ClientSize = new System.Drawing.Size(640, 462);
            this.Controls.Add(this.lblServiceStatus);
            this.Controls.Add(this.btnStartService);
            this.Controls.Add(this.btnStopService);
            this.Controls.Add(this.lvScanDir);
            this.Controls.Add(this.txtScanDir);
            this.Controls.Add(this.chkIsExclude);
            this.Controls.Add(this.btnAddDir);
            this.Controls.Add(this.btnDeleteDir);
            this.Controls.Add(this.lblBackupDir);
            this.Controls.Add(this.txtBackupDir);
            this.Controls.Add(this.lblErrorDir);
            this.Controls.Add(this.txtErrorDir);
            this.Controls.Add(this.lblMail);
            this.Controls.Add(this.txtMail);
            this.Controls.Add(this.lblBackupIntervalTime);
            this.Controls.Add(this.txtBackupIntervalTime);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnUpdateBackup);
            this.Controls.Add(this.btnMonitor);
            this.Name = "WebMonMan";
            this.Text = "網站偵測管理";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblServiceStatus;
        private System.Windows.Forms.Button btnStartService;
        private System.Windows.Forms.Button btnStopService;
        private System.Windows.Forms.ListView lvScanDir;
        private System.Windows.Forms.TextBox txtScanDir;
        private System.Windows.Forms.CheckBox chkIsExclude;
        private System.Windows.Forms.Button btnAddDir;
        private System.Windows.Forms.Button btnDeleteDir;
        private System.Windows.Forms.Label lblBackupDir;
        private System.Windows.Forms.TextBox txtBackupDir;
        private System.Windows.Forms.Label lblErrorDir;
        private System.Windows.Forms.TextBox txtErrorDir;
        private System.Windows.Forms.Label lblMail;
        private System.Windows.Forms.TextBox txtMail;
        private System.Windows.Forms.Label lblBackupIntervalTime;
        private System.Windows.Forms.TextBox txtBackupIntervalTime;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnUpdateBackup;
        private System.Windows.Forms.Button btnMonitor;
    }
}
