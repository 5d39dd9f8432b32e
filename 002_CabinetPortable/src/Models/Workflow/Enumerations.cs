/*
 * Numbered enums for workflow type, action, destination, rule-step type and variable type, nested
 * in one class so other types reach them as Enumerations.X. The explicit values are what the
 * various ID properties expose by casting, so changing or reordering a member changes the number
 * exposed.
 */
using System;

namespace Cabinet.Portable.Models.Workflow
{
    public class Enumerations
    {
        /// <summary>
        /// Category Type DB Enumerations
        /// </summary>
        public enum WorkFlowType
        {
            /// <summary>
            /// The zero members (Folder, RejectBack, User, Fixed and Varchar) are what an unset
            /// property of each enum holds.
            /// </summary>
            Folder = 0,
            Document = 1,
            Bundle = 2,
            Distribution = 3,
            DistributionWithReply = 4,
            ExternalDocument = 5,
            Process = 6
        }

        /// <summary>
        /// Workflow Action Type Enumerations
        /// </summary>
        public enum WorkflowActionType
        {
            RejectBack = 0,
            RejectForward = 1,
            RejectFile = 2,
            RejectFileLock = 3,
            RejectFileSetSensititvity = 4,
            ApproveForward = 5,
            ApproveFile = 6,
            ApproveFileLock = 7,
            ApproveFileSetSensititvity = 8,
            ReturnToSender = 9,
            SendToCabinet = 10,
            SendToOriginator = 11,
            RejectFileAPProcessAndFile = 12,
            RejectFileAPDelete = 13,
            RejectFileAPAndFileDelete = 14,
            RejectToSender = 15,
            RejectToOriginator = 16
        }

        /// <summary>
        /// Workflow Destination Type Enumerations
        /// </summary>
        public enum WorkflowDestinationType
        {
            User = 0,
            Group = 1,
            Originator = 2,
            Cabinet = 3,
            Rule = 4,
            /// <summary>
            /// Null is an ordinary member with the value 5, not C# null, and it is not the default;
            /// an unset destination is User.
            /// </summary>
            Null = 5
        }

        /// <summary>
        /// Worflow Rule Step Types
        /// </summary>
        public enum WorkflowStepType
        {
            Fixed = 0,
            User = 1,
            Variable = 2,
            EndOfRule = 3
        }

        /// <summary>
        /// Workflow Rule Variables Types
        /// </summary>
        public enum WorkflowVariableType
        {
            Varchar = 0,
            Numeric = 1,
            Currency = 2,
            DateType = 3
        }
    }
}
