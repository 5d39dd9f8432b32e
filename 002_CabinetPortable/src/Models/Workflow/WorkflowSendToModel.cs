/*
 * Describes one send-to target of a given destination type, with its ID, key, name and
 * description.
 */
using static Cabinet.Portable.Enumerations;
using System;

namespace Cabinet.Portable.Models.Workflow
{
    public class WorkflowSendToModel
    {
        public int ID { get; set; }

        public Enumerations.WorkflowDestinationType Type { get; set; }

        public int TypeID
        {
            get
            {
                return (int)Type;
            }
        }

        public string Key { get; set; }

        public string UserGroupName { get; set; }

        public string Description { get; set; }

        public override string ToString()
        {
            // Yields the enum member name and the name, as in "Group: Reviewers"; UserGroupName
            // must be set, because ToString is called on it.
            return String.Format("{0}: {1}", this.Type.ToString(), this.UserGroupName.ToString());
        }
    }
}
