/*
 * Runs a caller-supplied action under the Windows account named in the UserAccount configuration
 * section. CreateAction logs that account on against the local machine through LogonUser, then
 * impersonates the returned token. It runs the action and reverts by disposing the impersonation
 * context. Failure to read the account, log on or impersonate is logged and returned as false. The
 * action runs outside that try, so its exceptions reach the caller, while the using block still
 * disposes the context.
 */
using Microsoft.Extensions.Configuration;
using Models.ViewModels;
using NLog;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Service.Impersonation
{
    /// <summary>
    /// 角色切換：以設定檔 UserAccount 的 Windows 帳號執行動作
    /// </summary>
    public class ImpersonationService : BaseService
    {
        // 互動式登入、預設驗證提供者
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        public ImpersonationService(LogEventInfo logEventInfo, IConfiguration configuration) : base(logEventInfo, configuration)
        {

        }

        /// <summary>
        /// 切換為設定的帳號後執行動作；無法登入或切換時記錄錯誤並回傳 false
        /// </summary>
        /// <param name="action">要執行的動作，其例外會拋回呼叫端</param>
        /// <returns></returns>
        public bool CreateAction(Action action)
        {
            // Declared outside the try so the using below can see it; the catch returns, so it is
            // always assigned when that point is reached.
            WindowsImpersonationContext context;

            try
            {
                var account = _config.GetSection("UserAccount").Get<UserAccountVM>();

                if (!LogonUser(account.UserName, ".", account.Password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out var token))
                {
                    // The error code is available because the import sets SetLastError; the
                    // Win32Exception turns it into the system message that is logged.
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                context = WindowsIdentity.Impersonate(token);
            }
            catch (Exception exc)
            {
                _logEventInfo.Message = $"角色切換失敗，ErrorMessage:{exc.Message}";
                _logger.Error(_logEventInfo);
                return false;
            }

            using (context)
            {
                action();
            }

            return true;
        }
    }
}
