/*
 * Shared enumerations and one struct, nested in the Enumerations class, so code names them as
 * Enumerations.Status, Enumerations.SortBy and so on. Every member has an explicit integer, mostly
 * counting up from 0; enumProcessMigrationStatus also uses negatives. ProcessModel casts Migration
 * to int, so renumbering a member changes the numbers callers see.
 */
using System;

namespace Cabinet.Portable
{
    public class Enumerations
    {
        public enum DocumentAction
        {
            PreView = 0,
            View = 1,
            Edit = 2,
            Delete = 3,
            Route = 4,
        }

        /// <summary>
        /// A mutable struct: assigning it copies all four fields, so changing a copy read from a
        /// List leaves the stored element unchanged.
        /// </summary>
        public struct DORVOTIAFolderIndexData
        {
            public int IndexID;
            public string IndexName;
            public string IndexValue;
            public DORVOTIAFolderIndexType Type;
        }

        /// <summary>
        /// Starts at 1, so the Type field of a default-initialized struct is 0, which matches no
        /// named member.
        /// </summary>
        public enum DORVOTIAFolderIndexType
        {
            Text = 1,
            Numeric = 2,
            DecimalDORVOTIA = 3,
            Currency = 4,
            DateTime = 5,
            AutoNumber = 6

        }

        /// <summary>
        /// GetDocumentImage sends the text Original in its URL; that matches this enum's Original
        /// member by name only, and nothing converts between them.
        /// </summary>
        public enum ExtractionColorMode
        {
            Original = 0,
            BlackAndWhite = 1,
            Grayscale = 2,
            Color = 3
        }

        public enum ExtractionSizeMode
        {
            sizeOriginal = 0,
            size640x480 = 1,
            size800x600 = 2,
            size1024x768 = 3,
            size1280x1024 = 4,
            size1400x1050 = 5,
            size1600x1200 = 6,

        }

        public enum FolderAction
        {
            View = 0,
            Edit = 1,
            Route = 2,
            Movable = 3,
            Copyable = 4
        }

        public enum ImageFormatMode
        {
            Bmp = 0,
            Emf = 1,
            Exif = 2,
            Gif = 3,
            Icon = 4,
            Jpeg = 5,
            Png = 6,
            Tiff = 7,
            Wmf = 8
        }
        public enum NoteType
        {
            Folder = 0,
            Document = 1
        }

        public enum SearchBy
        {
            Contains = 0,
            StartsWith = 1,
            EndsWith = 2,
            EqualsValue = 3
        }

        public enum SortBy
        {
            Ascending = 0,
            Descending = 1
        }
        /// <summary>
        /// Values run 0 to 20 with no gaps, so casting any int in that range gives a named member;
        /// other ints cast without error but match no name.
        /// </summary>
        public enum Status
        {
            InActive = 0,
            AccessedView = 1,
            AccessedEdit = 2,
            RoutedPrivateAccess = 3,
            RoutedPublicAccess = 4,
            Locked = 5,
            Distributed = 6,
            IsNew = 7,
            OnHold = 8,
            Rejected = 9,
            InProcess = 10,
            Complete = 11,
            Suspended = 12,
            CheckedOut = 13,
            CheckedIn = 14,
            CheckOutUnDone = 15,
            Recalled = 16,
            ScheduleCreate = 17,
            ScheduleDismissed = 18,
            ScheduleEdit = 19,
            ServerLock = 20
        }
        /// <summary>
        /// Runs 0 to 19. CheckedOut, CheckedIn and Recalled appear here and in Status with
        /// different numbers (9 vs 13, 10 vs 14, 12 vs 16), so an int from one enum can't be cast
        /// to the other.
        /// </summary>
        public enum TraceAction
        {
            NotApplicable = 0,
            Initiated = 1,
            Completed = 2,
            Approved = 3,
            Rejected = 4,
            Filed = 5,
            Returned = 6,
            Redirected = 7,
            Claimed = 8,
            CheckedOut = 9,
            CheckedIn = 10,
            CheckOutUndone = 11,
            Recalled = 12,
            ScheduleCreate = 13,
            ScheduleDismissed = 14,
            ScheduleEdit = 15,
            BundleAddition = 16,
            BundleDeletion = 17,
            Forwarded = 18,
            Exception = 19
        }

        /// <summary>
        /// Declared out of numeric order, which doesn't affect values: 0 to 4 and -1 to -5.
        /// Reference is -1, the same number ProcessModel.MigrationID returns for a null Migration.
        /// </summary>
        public enum enumProcessMigrationStatus
        {
            Filed = 0,
            WorkflowIN = 1,
            WorkflowOUT = 2,
            Exported = 3,
            DataTransferred = 4,
            PossibleDuplicate = -2,
            Reference = -1,
            ConfirmedDuplicate = -3,
            ExceptionDeleteAPRecord = -4,
            ExceptionDeleteAPRecordDocument = -5
        }

        /// <summary>
        /// Several names repeat in enumPrimaryDataFields with other numbers, for example
        /// ModifyDateTime is 1 here and 5 there, IsDeleted 2 and 6.
        /// </summary>
        public enum enumLineItemFields
        {
            ProcessItemID = 0,
            ModifyDateTime = 1,
            IsDeleted = 2,
            DeleteUserID = 3,
            DeletDateTime = 4,
            DBMSKey = 5,
            Notes = 6
        }

        public enum enumDuplicateAction
        {
            ConfirmDuplicateFile = 0,
            ConfirmDuplicateDelete = 1,
            DenyDuplicate = 2,
            DenyDuplicateContinueChecks = 3
        }

        public enum enumPrimaryDataFields
        {
            CabinetID = 0,
            DocumentID = 1,
            WorkflowID = 2,
            ProcessTemplateID = 3,
            Migration = 4,
            ModifyDateTime = 5,
            IsDeleted = 6,
            DeleteUserID = 7,
            DeletDateTime = 8,
            DBMSKey = 9,
            ParentID = 10
        }

        public enum enumValidationType
        {
            Duplicate = 0,
            Required = 1,
            Comparison =2,
            ThreeWayMatch = 3

        }

        
    }
}
