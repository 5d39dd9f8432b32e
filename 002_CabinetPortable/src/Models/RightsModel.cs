/*
 * One security class that a document may carry, named as DocumentModel names it.
 */
namespace Cabinet.Portable.Models
{
    public class RightsModel
    {
        public int SecurityID { get; set; }
        public string SecurityName { get; set; }
    }
}
