/*
 * Wraps a list of DirInfoVM entries that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Models.ViewModels
{
    public class FileScanVM
    {
        public List<DirInfoVM> DirInfos { get; set; } = new();
    }
}
