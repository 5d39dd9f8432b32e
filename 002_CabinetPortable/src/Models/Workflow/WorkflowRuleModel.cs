/*
 * Lists one workflow rule by ID and name. DoNotDisplay is held as text, not a bool, so any value
 * it is given is kept unchanged.
 */
namespace Cabinet.Portable.Models.Workflow
{
    public class WorkflowRuleModel
    {
        /// <summary>
        /// Gets or sets the rule identifier.
        /// </summary>
        /// <value>The rule identifier.</value>
        public int RuleID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the do not display.
        /// </summary>
        /// <value>The do not display.</value>
        public string DoNotDisplay { get; set; }
    }
}
