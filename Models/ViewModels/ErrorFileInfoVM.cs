/*
 * Ties a file path and its directory path to one ErrTypeEnum value.
 */
using Models.Enums;

namespace Models.ViewModels
{
    public class ErrorFileInfoVM
    {
        public string DirPath { get; set; }
        public string FilePath { get; set; }
        public ErrTypeEnum ErrType { get; set; }
    }
}
