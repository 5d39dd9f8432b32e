/*
 * One document manager known to the server.
 */
namespace Cabinet.Portable.Models
{
    public class ManagerModel
    {
        public int ManagerID { get; set; }
        public string Name { get; set; }
    }
}
