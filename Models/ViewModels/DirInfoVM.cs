/*
 * Pairs a nullable directory path with an IsExclude flag for one directory.
 */
namespace Models.ViewModels
{
    public class DirInfoVM
    {
        public string? DirPath { get; set; }    
        public bool IsExclude { get; set; }
    }
}
