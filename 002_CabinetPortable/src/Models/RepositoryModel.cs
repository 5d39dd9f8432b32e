/*
 * One repository, the level above the cabinets.
 */
namespace Cabinet.Portable.Models
{
    public class RepositoryModel
    {
        public int RepositoryID { get; set; }
        public string Name { get; set; }
    }
}
