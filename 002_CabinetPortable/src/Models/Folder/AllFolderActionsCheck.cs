/*
 * Holds the yes-or-no answers for viewing, editing and routing one folder.
 */
namespace Cabinet.Portable.Models.Folder
{
    public class AllFolderActionsCheck
    {
        public bool Viewable { get; set; }
        public bool Editable { get; set; }
        public bool Routable { get; set; }
    }
}
