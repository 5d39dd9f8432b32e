/*
 * Holds the yes-or-no answers for which actions, from preview through routing, are allowed on one
 * document.
 */
namespace Cabinet.Portable.Models.Document
{
    public class AllDocumentActionsCheck
    {
        public bool Previewable { get; set; }
        public bool Viewable { get; set; }
        public bool Editable { get; set; }
        public bool Deletable { get; set; }
        public bool Routable { get; set; }
    }
}
