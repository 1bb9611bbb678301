/*
 * Compares each configured scan folder against its mirror under the BackupDir setting, then
 * restores or moves aside the files that differ. CompareFile first walks the live files to find
 * ones with no backup or with different bytes, then walks the backup to find files missing from
 * the live folder; both walks skip anything under an excluded folder. RollbackFile takes those
 * findings, the same folder list and a per-scan error folder, and for each one copies the backup
 * back, moves the live file aside, or does both. A missing root folder is instead rebuilt whole
 * from its backup. Both methods depend on the same colon-stripping path mapping and its reverse,
 * so the paths must be drive-letter Windows paths.
 */
using IService.WebMonitor;
using Microsoft.Extensions.Configuration;
using Models.Enums;
using Models.ViewModels;
using NLog;
using Service.Impersonation;
using System.Security.Principal;

namespace Service.WebMonitor
{
    /// <summary>
    /// 檔案操作
    /// </summary>
    public class FileService : BaseService, IFileService
    {

        /// <summary>
        /// Hands the logging context and configuration to BaseService, which supplies the _config
        /// and _logger used below.
        /// </summary>
        public FileService(LogEventInfo logEventInfo, IConfiguration config) : base(logEventInfo, config)
        {

        }

        /// <summary>
        /// 比較檔案
        /// </summary>
        /// <param name="scanDirList">掃描目錄集合</param>
        /// <returns></returns>
        public List<ErrorFileInfoVM> CompareFile(List<DirInfoVM> scanDirList)
        {
            // Collects findings across every scan root, one entry per finding; an entry with no
            // FilePath marks a whole missing root, and RollbackFile treats that as a folder
            // restore.
            List<ErrorFileInfoVM> errorFiles = new List<ErrorFileInfoVM>();

            // 掃描根目錄
            List<DirInfoVM> rootScanDirList = scanDirList
                .Where(t => !t.IsExclude)
                .ToList();

            // 掃描排除目錄
            List<DirInfoVM> excludeScanDirList = scanDirList
                .Where(t => t.IsExclude)
                .ToList();

            // 備份資料夾路徑
            var backupDir = _config.GetValue<string>("BackupDir");

            // 開始逐一掃描掃描檔案
            foreach (var scanDir in rootScanDirList)
            {
                // Only the excluded entries are checked against the exclusion list; a root is
                // always scanned even if an exclusion covers it.
                var sourceDir = scanDir.DirPath;

                // Path mapping rule: the backup copy of a path is BackupDir joined with the path
                // minus its colons, e.g. "D:\Web\a.txt" maps to BackupDir\D\Web\a.txt.
                var targetDir = Path.Combine(backupDir, sourceDir.Replace(":", ""));

                // 來源資料夾不存在則新增錯誤訊息
                if (!Directory.Exists(sourceDir))
                {
                    // A missing live root is reported once, with only its DirPath and the
                    // FileNotFound type.
                    errorFiles.Add(new ErrorFileInfoVM()
                    {
                        DirPath = scanDir.DirPath,
                        ErrType = ErrTypeEnum.FileNotFound
                    });
                    // Skips the rest of this root, including the backup walk below, so files
                    // inside a missing root are never listed one by one.
                    continue;
                }

                // 來源資料夾存在則執行檔案比對
                foreach (var item in Directory.GetFiles(sourceDir, "*.*", SearchOption.AllDirectories))
                {
                    var sourcePath = item;

                    // Each live file uses the same mapping as its root, so a file under two nested
                    // roots in the list is checked, and can be reported, once per root.
                    var targetPath = Path.Combine(backupDir, item.Replace(":", ""));

                    // 排除指定目錄，如果是指定目錄的檔案則不進行比對
                    var isExcludeDir = false;
                    // Costs one substring test per exclusion for every file. Example: the
                    // exclusion "D:\Web\logs" becomes "D:\Web\logs\", which matches
                    // "D:\Web\logs\a.txt\" but not "D:\Web\logs2\a.txt\"; the match is
                    // case-sensitive.
                    foreach (var dirInfo in excludeScanDirList)
                    {
                        // Exclusion matches the excluded folder as a whole path segment, so a
                        // sibling whose name merely starts with it is still compared.
                        if ((sourcePath + Path.DirectorySeparatorChar).Contains(dirInfo.DirPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
                        {
                            isExcludeDir = true;
                            break;
                        }
                    }
                    if (isExcludeDir)
                    {
                        continue;
                    }

                    // 來源目錄與備份目錄是否有檔案
                    if (File.Exists(sourcePath) && !File.Exists(targetPath))
                    {
                        // A live file with no backup copy is one added since the last backup, and
                        // it is reported as redundant.
                        errorFiles.Add(new ErrorFileInfoVM()
                        {
                            DirPath = scanDir.DirPath,
                            FilePath = sourcePath,
                            ErrType = ErrTypeEnum.FileRedundancy
                        });
                    }
                    // 檔案是否有被異動過，比對檔案的byte是否相同
                    else
                    {
                        // Any exception from opening or reading here, such as a locked file, is
                        // not caught and ends the whole CompareFile call.
                        using (FileStream sourceStream = File.OpenRead(sourcePath), backupStream = File.OpenRead(targetPath))
                        {
                            // Files that differ in length are reported as modified without reading
                            // their bytes.
                            if (sourceStream.Length != backupStream.Length)
                            {
                                sourceStream.Close();
                                backupStream.Close();
                                errorFiles.Add(new ErrorFileInfoVM()
                                {
                                    DirPath = scanDir.DirPath,
                                    FilePath = sourcePath,
                                    ErrType = ErrTypeEnum.FileModified
                                });
                                // Goes on to the next live file, skipping the byte loop; the using
                                // block still disposes the streams it has already closed.
                                continue;
                            }

                            int byteValueSource, byteValueBackup;

                            // Reads both streams one byte at a time until they differ or both
                            // reach end of file (-1); equal lengths mean the ends are reached
                            // together.
                            do
                            {
                                byteValueSource = sourceStream.ReadByte();

                                byteValueBackup = backupStream.ReadByte();
                            } while ((byteValueSource == byteValueBackup) && (byteValueSource != -1));

                            // Example: for source bytes 1,2,3 and backup bytes 1,2,4, the third
                            // reads return 3 and 4, the loop stops, and the file is reported as
                            // modified; identical files both end at -1 and add nothing.
                            if (byteValueSource != byteValueBackup)
                            {
                                errorFiles.Add(new ErrorFileInfoVM()
                                {
                                    DirPath = scanDir.DirPath,
                                    FilePath = sourcePath,
                                    ErrType = ErrTypeEnum.FileModified
                                });
                            }
                        }

                    }
                }


                // 檢查這個掃描目錄，有沒有額外的檔案；尚未備份的目錄沒有備份檔可查
                var targetDirList = Directory.Exists(targetDir) ? Directory.GetFiles(targetDir, "*.*", SearchOption.AllDirectories) : new string[0];

                // Every file in this root's mirror is mapped back to its live path to find files
                // that were deleted or renamed since the backup.
                foreach (var targetPath in targetDirList)
                {
                    // Reverses the colon-stripping mapping: strip BackupDir, drop up to the first
                    // backslash, then restore the drive colon after the next segment, e.g.
                    // "\D\Web\a.txt" becomes "D:\Web\a.txt". This needs BackupDir to be a plain
                    // prefix with no trailing backslash.
                    var sourcePath = targetPath.Replace(backupDir, "");

                    // With BackupDir "E:\Backup", the path "E:\Backup\D\Web\a.txt" is now
                    // "\D\Web\a.txt", and this finds the leading backslash at index 0.
                    var separatorIndex = sourcePath.IndexOf("\\");

                    sourcePath = sourcePath.Substring(separatorIndex + 1);

                    // Continuing the example, "D\Web\a.txt" has its next backslash at index 1, so
                    // the drive letter "D" gets its colon back.
                    separatorIndex = sourcePath.IndexOf("\\");

                    sourcePath = sourcePath.Substring(0, separatorIndex) + ":" + sourcePath.Substring(separatorIndex);

                    // 排除指定目錄，如果是指定目錄的檔案則不進行比對
                    var isExcludeDir = false;
                    // Uses the same whole-segment exclusion test as the live walk, but applies it
                    // to the mapped live path.
                    foreach (var dirInfo in excludeScanDirList)
                    {
                        if ((sourcePath + Path.DirectorySeparatorChar).Contains(dirInfo.DirPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
                        {
                            isExcludeDir = true;
                            break;
                        }
                    }
                    if (isExcludeDir)
                    {
                        continue;
                    }

                    // The backup file is known to exist because it was just listed, so this
                    // reports a live file that has vanished; unlike a missing root, it carries a
                    // FilePath and is restored as a single file.
                    if (!File.Exists(sourcePath) && File.Exists(targetPath))
                    {
                        errorFiles.Add(new ErrorFileInfoVM()
                        {
                            DirPath = scanDir.DirPath,
                            FilePath = sourcePath,
                            ErrType = ErrTypeEnum.FileNotFound
                        });
                    }
                }
            }

            // Returns an empty list when everything matches; entries follow the order of the roots
            // and the order of the walks.
            return errorFiles;
        }

        /// <summary>
        /// 還原檔案
        /// </summary>
        /// <param name="errorFiles">錯誤檔案集合</param>
        /// <returns></returns>
        public List<RollbackInfoVM> RollbackFile(List<ErrorFileInfoVM> errorFiles, List<DirInfoVM> dirInfos, string errorDirRootPath)
        {
            // Each error adds one result, whether it succeeds or fails, so the output lines up
            // with the input.
            List<RollbackInfoVM> rollbackInfos = new List<RollbackInfoVM>();

            foreach (var errorFile in errorFiles)
            {
                // Folder-level errors have no file path, so they show the root path as their name.
                var rollbackInfo = new RollbackInfoVM()
                {
                    FileName = errorFile.FilePath is null ? errorFile.DirPath : errorFile.FilePath,
                    ErrType = errorFile.ErrType,
                };

                // 還原根目錄
                if (string.IsNullOrEmpty(errorFile.FilePath))
                {
                    // 備份根目錄
                    var backupDir = _config.GetValue<string>("BackupDir");

                    // 目的地目錄，預計要還原的路徑
                    var sourceDir = errorFile.DirPath;

                    // 來源目錄(備份檔路徑)
                    var targetDir = Path.Combine(backupDir, sourceDir.Replace(":", ""));

                    // A single try covers the whole folder restore, so the first failure marks the
                    // root as failed and leaves behind any folders and files already written.
                    try
                    {
                        // Creates the directories first so that every file copy below has its
                        // parent folder.
                        foreach (var path in Directory.GetDirectories(targetDir, "*", SearchOption.AllDirectories))
                        {
                            // Applies the same reverse mapping as CompareFile's backup walk, which
                            // turns a mirror folder back into its live path.
                            var restorePath = path.Replace(backupDir, "");

                            var separatorIndex = restorePath.IndexOf("\\");

                            restorePath = restorePath.Substring(separatorIndex + 1);

                            separatorIndex = restorePath.IndexOf("\\");

                            restorePath = restorePath.Substring(0, separatorIndex) + ":" + restorePath.Substring(separatorIndex);

                            // Creating a folder that already exists does nothing, so restoring
                            // over a partly present tree works.
                            Directory.CreateDirectory(restorePath);
                        }

                        foreach (var backupPath in Directory.GetFiles(targetDir, "*.*", SearchOption.AllDirectories))
                        {
                            var restorePath = backupPath.Replace(backupDir, "");

                            var separatorIndex = restorePath.IndexOf("\\");

                            restorePath = restorePath.Substring(separatorIndex + 1);

                            separatorIndex = restorePath.IndexOf("\\");

                            restorePath = restorePath.Substring(0, separatorIndex) + ":" + restorePath.Substring(separatorIndex);


                            // Overwrites any file already at the live path, so the whole root ends
                            // up matching the backup.
                            System.IO.File.Copy(backupPath, restorePath, true);
                        }

                        rollbackInfo.Success = true;
                    }
                    catch (Exception exc)
                    {
                        rollbackInfo.Success = false;
                        rollbackInfo.FailedMessage = exc.Message;
                        LogEventInfo eventInfo = new LogEventInfo();
                        // The message names the root folder and the exception message, and UserId
                        // records the Windows account the thread is running as.
                        eventInfo.Message = $"還原發生錯誤，ErrorMessage:{exc.Message}，目錄:{sourceDir}";
                        eventInfo.Properties["UserId"] = WindowsIdentity.GetCurrent().Name;
                        _logger.Error(eventInfo);
                    }
                    // The result is added after the try, so a failed restore is reported too.
                    rollbackInfos.Add(rollbackInfo);
                }
                // 檔案還原
                else
                {
                    // FirstOrDefault yields null when the error's DirPath is missing from
                    // dirInfos; the dereference below then throws outside the try.
                    var dirInfo = dirInfos
                         .Where(y => errorFile.DirPath == y.DirPath)
                         .FirstOrDefault();

                    // 備份檔案根目錄
                    var backupDir = _config.GetValue<string>("BackupDir");

                    // 最後一個\的位置，用來知道原檔的目錄名稱
                    var lastSeparatorIndex = dirInfo.DirPath.LastIndexOf("\\");

                    // Keeps the leading backslash, e.g. "D:\Web" gives "\Web", so moved files land
                    // under errorDirRootPath\Web.
                    var lastDirName = dirInfo.DirPath.Substring(lastSeparatorIndex);

                    // 錯誤檔案原本的路徑
                    var filePath = errorFile.FilePath;

                    // 備份原檔的路徑
                    var backupPath = Path.Combine(backupDir, errorFile.FilePath.Replace(":", ""));

                    // Example: with DirPath "D:\Web" and errorDirRootPath "X:\Err\scan", the file
                    // "D:\Web\sub\a.txt" is moved aside to "X:\Err\scan\Web\sub\a.txt".
                    var rollBackPath = filePath.Replace(dirInfo.DirPath, errorDirRootPath + lastDirName);

                    // The live file's parent folder is recreated if it was removed, so a
                    // FileNotFound copy into a deleted subfolder can still succeed.
                    var fileRootPath = Directory.GetParent(filePath).ToString();

                    var rollBackRootPath = Directory.GetParent(rollBackPath).ToString();

                    try
                    {
                        if (!Directory.Exists(fileRootPath))
                        {
                            Directory.CreateDirectory(fileRootPath);
                        }

                        // Only the three known error types do any work; any other value reaches
                        // the default case and is recorded as a success without changing anything.
                        switch (errorFile.ErrType)
                        {
                            // 檔案不存在，直接還原
                            case ErrTypeEnum.FileNotFound:
                                // overwrite is false, so the copy fails if a file appeared at the
                                // path after the scan.
                                File.Copy(backupPath, filePath, false);
                                break;
                            // 檔案異動，先移動被異動的檔案後還原
                            case ErrTypeEnum.FileModified:
                                if (!Directory.Exists(rollBackRootPath))
                                {
                                    Directory.CreateDirectory(rollBackRootPath);
                                }
                                // The altered file is moved aside before the backup is copied over
                                // its path; the copy with overwrite false relies on this order.
                                File.Move(filePath, rollBackPath);
                                File.Copy(backupPath, filePath, false);
                                break;
                            // 檔案多增，移動多增的檔案
                            case ErrTypeEnum.FileRedundancy:
                                if (!Directory.Exists(rollBackRootPath))
                                {
                                    Directory.CreateDirectory(rollBackRootPath);
                                }
                                // A redundant file has no backup, so it is only moved into the
                                // error folder and nothing is copied back.
                                File.Move(filePath, rollBackPath);
                                break;
                            default:
                                break;
                        }
                        // Success is set only once the chosen file operations have finished
                        // without an exception.
                        rollbackInfo.Success = true;
                    }
                    catch (Exception exc)
                    {
                        rollbackInfo.Success = false;
                        rollbackInfo.FailedMessage = exc.Message;
                        LogEventInfo eventInfo = new LogEventInfo();
                        eventInfo.Message = $"還原發生錯誤，ErrorMessage:{exc.Message}，檔案:{filePath}";
                        eventInfo.Properties["UserId"] = WindowsIdentity.GetCurrent().Name;
                        _logger.Error(eventInfo);
                    }
                    rollbackInfos.Add(rollbackInfo);
                }
            }

            return rollbackInfos;
        }
    }
}
