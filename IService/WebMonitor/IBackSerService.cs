/*
 * Declares querying a Windows service's status or controller and starting or stopping it.
 */
using Models.ViewModels;
using System.ServiceProcess;

namespace IService.WebMonitor
{
    public interface IBackSerService
    {
        ServiceControllerStatus GetServiceStatus();
        ServiceController GetServiceController();

        bool StartService();
        bool StopService();
    }
}
