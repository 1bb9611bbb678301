/*
 * Controls one named Windows service on the local host: query its status, start it or stop it.
 * GetServiceController checks whether the service exists by reading its Status. If that read
 * throws, it tries to install the service with a temporary batch file that runs sc create and sc
 * config, pointing at an executable in a sibling folder of the working directory. The other
 * methods each get a fresh controller from it and dispose it after one operation. Start and stop
 * report any failure as false.
 */
using IService.WebMonitor;
using System.Net;
using System.ServiceProcess;

namespace Service.WebMonitor
{
    public class BackSerService : IBackSerService
    {
        private readonly string _serviceName = "BraladexWebMonitorService";

        public BackSerService()
        {

        }

     
        /// <summary>
        /// 取得ServiceController，如果Service不存在將會呼叫Shell安裝服務
        /// </summary>
        /// <returns></returns>
        public ServiceController GetServiceController()
        {

            var sc = new ServiceController()
            {
                MachineName = Dns.GetHostName(),
                ServiceName = _serviceName,
            };

            try
            {
                // Reading Status queries the service control manager, which throws when no service
                // has this name. The value is discarded.
                _ = sc.Status;
            }
            catch (Exception)
            {
                try
                {
                    // Goes one folder up from the working directory, e.g. C:\app\bin resolves to
                    // C:\app\FileScanBackSer\FileScanBackSer.exe.
                    var path = Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), @"..", "FileScanBackSer", "FileScanBackSer.exe"));

                    // sc expects a space after "binpath=" and "start=". The quotes keep a path
                    // containing spaces as one argument.
                    var createCommand = $@"sc create {_serviceName} binpath= ""{path}""";
                    var configCommand = $@"sc config {_serviceName} start= auto";

                    List<string> shell = new List<string>()
                    {
                        $@"cmd /c {createCommand}",
                        $@"cmd /c {configCommand}"
                    };
                    // Writes the batch file to the working directory and waits for it to finish
                    // before the file is deleted. Failures during installation are ignored, and
                    // the controller is returned either way.
                    System.IO.File.WriteAllText("backservice.bat", string.Join("\n", shell));

                    System.Threading.Thread.Sleep(1000);

                    System.Diagnostics.Process.Start("backservice.bat").WaitForExit();

                    System.Threading.Thread.Sleep(1000);
                    // 刪除bat
                    System.IO.File.Delete("backservice.bat");
                }
                catch (Exception)
                {

                }
            }

            return sc;
        }

        /// <summary>
        /// 取得服務狀態
        /// </summary>
        /// <returns></returns>
        public ServiceControllerStatus GetServiceStatus()
        {
            using var sc = GetServiceController();

            // There is no try here, so a failed status query reaches the caller.
            return sc.Status;
        }

        /// <summary>
        /// 停止服務
        /// </summary>
        /// <returns></returns>
        public bool StopService()
        {
            using var sc = GetServiceController();

            try
            {
                // Only a Running service is stopped; any other state, including pending ones,
                // returns false. True means the stop request was sent, not that the service has
                // stopped.
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    sc.Stop();
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool StartService()
        {
            using var sc = GetServiceController();

            try
            {
                // Only a Stopped service is started. True does not wait for the service to reach
                // Running.
                if (sc.Status == ServiceControllerStatus.Stopped)
                {
                    sc.Start();
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
