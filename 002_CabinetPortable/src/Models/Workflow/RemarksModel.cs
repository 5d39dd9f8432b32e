/*
 * Carries a single free-text remarks value and nothing else.
 */
namespace Cabinet.Portable.Models.Workflow
{
    public class RemarksModel
    {
        public string Remarks { get; set; }
    }
}
