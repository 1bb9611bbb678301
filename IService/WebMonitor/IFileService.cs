/*
 * Declares CompareFile, whose ErrorFileInfoVM results RollbackFile accepts along with directory
 * settings and an error-directory path.
 */
using Models.ViewModels;
namespace IService.WebMonitor
{
    public interface IFileService
    {
        List<ErrorFileInfoVM> CompareFile(List<DirInfoVM> scanDirList);
        List<RollbackInfoVM> RollbackFile(List<ErrorFileInfoVM> errorFiles, List<DirInfoVM> dirInfos, string errorDirPath);
    }
}
