/*
 * One scan record: serial numbers, system name, scan time and its listed error files.
 */
using System;
using System.Collections.Generic;

namespace Models.ViewModels
{
    public class ScanFileRecordVM
    {
        public int WebHostSn { get; set; }
        public int ScanErrMainSn { get; set; }

        public string SystemName { get; set; }

        public string ScanTimeString
        {
            get
            {
                return ScanTime.ToString("yyyyMMdd-HHmmss");
            }
        }

        /// <summary>
        /// Set to local time on construction, so ScanTimeString has a real time even if ScanTime is
        /// never assigned.
        /// </summary>
        public DateTime ScanTime { get; set; } = DateTime.Now;
        public List<ErrorFileInfoVM> ErrorFileInfos { get; set; } = new();
    }
}
