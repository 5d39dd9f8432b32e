/*
 * One retention setting that a document may carry, named as DocumentModel names it.
 */
namespace Cabinet.Portable.Models
{
    public class RetentionModel
    {
        public int RetentionID { get; set; }
        public string RetentionName { get; set; }
    }
}
