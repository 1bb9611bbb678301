/*
 * Describes one list view column by its name and integer width.
 */
namespace Models.ViewModels
{
    public class ListViewColumnVM
    {
        public string Name { get; set; }

        public int Width { get; set; }
    }
}
