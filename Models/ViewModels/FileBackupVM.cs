/*
 * Holds a scan time and an optional list of int ScanDirSetSns values.
 */
using System;
using System.Collections.Generic;

namespace Models.ViewModels
{
    public class FileBackupVM
    {
        public List<int>? ScanDirSetSns { get; set; }
        public DateTime ScanTime { get; set; }
        /// <summary>
        /// Read-only; ScanTime as yyyyMMdd-HHmmss on a 24-hour clock.
        /// </summary>
        public string ScanTimeString 
        {
            get
            {
                return ScanTime.ToString("yyyyMMdd-HHmmss");
            }
        }
    }
}
