/*
 * Pairs a file path with its hash, both as plain settable strings.
 */
namespace Models.ViewModels
{
    public class FileInfoVM
    {
        public string FilePath { get; set; }
        public string FileHash { get; set; }
    }
}
