/*
 * Describes one routing request: the item to route (cabinet, item ID and item type), the target ID
 * and whether it is a group, notes, a private-route flag, a destination type and a rule ID.
 * DestinationTypeID turns the enum into its number, so Group gives 1 and Rule gives 4.
 */
using static Cabinet.Portable.Enumerations;
using System;

namespace Cabinet.Portable.Models.Workflow
{
    /// <summary>
    /// Every member is a plain auto-property with no validation, so unset ints stay 0,
    /// DestinationType stays User, and strings stay null.
    /// </summary>
    public class RouteItemModel
    {
        /// <summary>
        /// Gets or sets the cabinet identifier.
        /// </summary>
        /// <value>The cabinet identifier.</value>
        public int CabinetID { get; set; }

        /// <summary>
        /// Gets or sets the item identifier.
        /// </summary>
        /// <value>The item identifier.</value>
        public int ItemID { get; set; }

        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>The type of the item.</value>
        public string ItemType { get; set; }

        /// <summary>
        /// To identifier.
        /// </summary>
        /// <value>to identifier.</value>
        public int ToID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is group.
        /// </summary>
        /// <value><c>true</c> if this instance is group; otherwise, <c>false</c>.</value>
        public Boolean IsGroup { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>The notes.</value>
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is private route.
        /// </summary>
        /// <value><c>true</c> if this instance is private route; otherwise, <c>false</c>.</value>
        public Boolean IsPrivateRoute { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the type of the destination.
        /// </summary>
        /// <value>The type of the destination.</value>
        public Enumerations.WorkflowDestinationType DestinationType { get; set; }

        /// <summary>
        /// Gets the destination type identifier.
        /// </summary>
        /// <value>The destination type identifier.</value>
        public int DestinationTypeID
        {
            get
            {
                // The cast runs on every read, so it always matches DestinationType; reordering
                // that enum would change the numbers exposed.
                return (int)DestinationType;
            }
        }

        /// <summary>
        /// Gets or sets the rule identifier.
        /// </summary>
        /// <value>The rule identifier.</value>
        public int RuleID { get; set; }

        /// <summary>
        /// A plain string kept exactly as given; nothing in this type parses or checks it.
        /// </summary>
        public string EvaluateCondition { get; set; }
    }
}
