/*
 * Gathers a web host serial, a scan time and a non-null error file list for one scan.
 */
using Models.Enums;
using System;
using System.Collections.Generic;

namespace Models.ViewModels
{
    public class ScanFileRecordCreateVM
    {
        public int WebHostSn { get; set; }
        public DateTime ScanTime { get; set; }
        public List<ErrorFileInfoVM> ErrorFileInfos { get; set; } = new();
    }
}
