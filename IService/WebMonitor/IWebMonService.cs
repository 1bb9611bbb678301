/*
 * Declares an async monitoring run and a backup update over directory settings.
 */
using Models.ViewModels;
using System.ServiceProcess;

namespace IService.WebMonitor
{
    public interface IWebMonService:IBaseService
    {
        Task WebsiteMonitorAsync();
        bool UpdateBackupFile(List<DirInfoVM> dirInfos);
    }
}
