/*
 * Declares the library's typed errors for sign-in, registration, licensing, IDs, documents,
 * folders, routing, workflow and retention. Every type derives directly from Exception and adds no
 * state or behavior of its own, only the empty, message and message-plus-inner constructors, each
 * passing its arguments to the base class. None inherits from another here, so a handler only
 * catches related failures if it names each type or falls back to Exception. The type name is
 * therefore the only thing that tells two errors apart, and the message text and InnerException
 * are whatever the code that raises them supplies.
 */
using System;

namespace Cabinet.Portable.Exceptions
{
    /// <summary>
    /// Separate from PasswordExpiredException and PasswordLockedException; catching one never
    /// catches the others.
    /// </summary>
    public class PasswordChangeRequiredException : Exception
    {
        public PasswordChangeRequiredException()
        {
        }

        public PasswordChangeRequiredException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// The inner constructor keeps the original failure available through InnerException; every
        /// type here has the same constructor.
        /// </summary>
        public PasswordChangeRequiredException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Distinct from InvalidUserIDException; a handler for one does not cover the other.
    /// </summary>
    public class InvalidUsernameException : Exception
    {
        public InvalidUsernameException()
        {
        }

        public InvalidUsernameException(String message)
            : base(message)
        {
        }

        public InvalidUsernameException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Unrelated by inheritance to the other password types, so it needs its own catch clause.
    /// </summary>
    public class InvalidPasswordException : Exception
    {
        public InvalidPasswordException()
        {
        }

        public InvalidPasswordException(String message)
            : base(message)
        {
        }

        public InvalidPasswordException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// One of four registration types here; none derives from another, so each must be caught by
    /// name.
    /// </summary>
    public class NotRegisteredException : Exception
    {
        public NotRegisteredException()
        {
        }

        public NotRegisteredException(String message)
            : base(message)
        {
        }

        public NotRegisteredException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Sibling of NotRegisteredException with no shared base other than Exception.
    /// </summary>
    public class InvalidRegistrationException : Exception
    {
        public InvalidRegistrationException()
        {
        }

        public InvalidRegistrationException(String message)
            : base(message)
        {
        }

        public InvalidRegistrationException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Kept apart from LicenseValidationFailedException; the two share only the Exception base.
    /// </summary>
    public class RegistrationValidationFailedException : Exception
    {
        public RegistrationValidationFailedException()
        {
        }

        public RegistrationValidationFailedException(String message)
            : base(message)
        {
        }

        public RegistrationValidationFailedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Sibling of the other registration types; catching it does not catch
    /// InvalidRegistrationException.
    /// </summary>
    public class RegistrationExpiredException : Exception
    {
        public RegistrationExpiredException()
        {
        }

        public RegistrationExpiredException(String message)
            : base(message)
        {
        }

        public RegistrationExpiredException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from RegistrationValidationFailedException, so handlers for license and
    /// registration checks stay distinct.
    /// </summary>
    public class LicenseValidationFailedException : Exception
    {
        public LicenseValidationFailedException()
        {
        }

        public LicenseValidationFailedException(String message)
            : base(message)
        {
        }

        public LicenseValidationFailedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// One of three "license in use" types; none derives from LicenseInUseException, so a catch for
    /// it misses this one.
    /// </summary>
    public class LicenseInUseAutoLogoutNotAllowedException : Exception
    {
        public LicenseInUseAutoLogoutNotAllowedException()
        {
        }

        public LicenseInUseAutoLogoutNotAllowedException(String message)
            : base(message)
        {
        }

        public LicenseInUseAutoLogoutNotAllowedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Another "license in use" variant, also not a subclass of LicenseInUseException.
    /// </summary>
    public class LicenseInUseDocumentsOpenInEditModeException : Exception
    {
        public LicenseInUseDocumentsOpenInEditModeException()
        {
        }

        public LicenseInUseDocumentsOpenInEditModeException(String message)
            : base(message)
        {
        }

        public LicenseInUseDocumentsOpenInEditModeException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Despite its general name, it is not a base type for the two more specific "license in use"
    /// exceptions above.
    /// </summary>
    public class LicenseInUseException : Exception
    {
        public LicenseInUseException()
        {
        }

        public LicenseInUseException(String message)
            : base(message)
        {
        }

        public LicenseInUseException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The spelling "Licences" differs from NoAvailableLicensesException; use the names as written
    /// when catching.
    /// </summary>
    public class NoLicencesRegisteredException : Exception
    {
        public NoLicencesRegisteredException()
        {
        }

        public NoLicencesRegisteredException(String message)
            : base(message)
        {
        }

        public NoLicencesRegisteredException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Independent of NoLicencesRegisteredException; each needs its own handler.
    /// </summary>
    public class NoAvailableLicensesException : Exception
    {
        public NoAvailableLicensesException()
        {
        }

        public NoAvailableLicensesException(String message)
            : base(message)
        {
        }

        public NoAvailableLicensesException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Another license type with no shared base beyond Exception.
    /// </summary>
    public class LicenseTypeNotSetException : Exception
    {
        public LicenseTypeNotSetException()
        {
        }

        public LicenseTypeNotSetException(String message)
            : base(message)
        {
        }

        public LicenseTypeNotSetException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Written with a capital S inside "InSufficient"; it is a different type from
    /// InsufficientUserRightsException, InsufficientFolderRightsException and RightsException.
    /// </summary>
    public class InSufficientRightsException : Exception
    {
        public InSufficientRightsException()
        {
        }

        public InSufficientRightsException(String message)
            : base(message)
        {
        }

        public InSufficientRightsException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from PasswordExpiredException and PasswordChangeRequiredException despite the
    /// shared subject.
    /// </summary>
    public class PasswordLockedException : Exception
    {
        public PasswordLockedException()
        {
        }

        public PasswordLockedException(String message)
            : base(message)
        {
        }

        public PasswordLockedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// First of the invalid-ID types; each carries only a message, never the offending ID as a
    /// property.
    /// </summary>
    public class InvalidCabinetIDException : Exception
    {
        public InvalidCabinetIDException()
        {
        }

        public InvalidCabinetIDException(String message)
            : base(message)
        {
        }

        public InvalidCabinetIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Distinct from FolderNotFoundException and FolderIDNotFoundException; none derives from
    /// another.
    /// </summary>
    public class InvalidFolderIDException : Exception
    {
        public InvalidFolderIDException()
        {
        }

        public InvalidFolderIDException(String message)
            : base(message)
        {
        }

        public InvalidFolderIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain ID error type with no extra fields.
    /// </summary>
    public class InvalidTabIDException : Exception
    {
        public InvalidTabIDException()
        {
        }

        public InvalidTabIDException(String message)
            : base(message)
        {
        }

        public InvalidTabIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Carries only message and inner exception, like the other ID types.
    /// </summary>
    public class InvalidRepositoryIDException : Exception
    {
        public InvalidRepositoryIDException()
        {
        }

        public InvalidRepositoryIDException(String message)
            : base(message)
        {
        }

        public InvalidRepositoryIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Different from InvalidExtensionException; catching one does not catch the other.
    /// </summary>
    public class InvalidExtensionIDException : Exception
    {
        public InvalidExtensionIDException()
        {
        }

        public InvalidExtensionIDException(String message)
            : base(message)
        {
        }

        public InvalidExtensionIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Sibling of InvalidExtensionIDException with no shared base beyond Exception.
    /// </summary>
    public class InvalidExtensionException : Exception
    {
        public InvalidExtensionException()
        {
        }

        public InvalidExtensionException(String message)
            : base(message)
        {
        }

        public InvalidExtensionException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain ID error type; any detail must come through the message.
    /// </summary>
    public class InvalidManagerIDException : Exception
    {
        public InvalidManagerIDException()
        {
        }

        public InvalidManagerIDException(String message)
            : base(message)
        {
        }

        public InvalidManagerIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from the other document types such as InvalidDocumentTitleException and
    /// InvalidDocumentFileException.
    /// </summary>
    public class InvalidDocumentIDException : Exception
    {
        public InvalidDocumentIDException()
        {
        }

        public InvalidDocumentIDException(String message)
            : base(message)
        {
        }

        public InvalidDocumentIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// One of four "invalid document" types that share no common base here.
    /// </summary>
    public class InvalidDocumentTitleException : Exception
    {
        public InvalidDocumentTitleException()
        {
        }

        public InvalidDocumentTitleException(String message)
            : base(message)
        {
        }

        public InvalidDocumentTitleException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Distinct from InvalidPathException and DocumentFilePathNotDefinedException.
    /// </summary>
    public class InvalidDocumentPathException : Exception
    {
        public InvalidDocumentPathException()
        {
        }

        public InvalidDocumentPathException(String message)
            : base(message)
        {
        }

        public InvalidDocumentPathException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from DocumentFileNotFoundOnDiskException and DocumentFileSizeZeroKBException.
    /// </summary>
    public class InvalidDocumentFileException : Exception
    {
        public InvalidDocumentFileException()
        {
        }

        public InvalidDocumentFileException(String message)
            : base(message)
        {
        }

        public InvalidDocumentFileException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Paired with InvalidIndexValueException, but the two are unrelated types.
    /// </summary>
    public class InvalidIndexIDException : Exception
    {
        public InvalidIndexIDException()
        {
        }

        public InvalidIndexIDException(String message)
            : base(message)
        {
        }

        public InvalidIndexIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Independent of InvalidIndexIDException; each must be caught separately.
    /// </summary>
    public class InvalidIndexValueException : Exception
    {
        public InvalidIndexValueException()
        {
        }

        public InvalidIndexValueException(String message)
            : base(message)
        {
        }

        public InvalidIndexValueException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// General path error, unrelated by inheritance to InvalidDocumentPathException.
    /// </summary>
    public class InvalidPathException : Exception
    {
        public InvalidPathException()
        {
        }

        public InvalidPathException(String message)
            : base(message)
        {
        }

        public InvalidPathException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain exception type; the name part "DORVOTIA" is used as it stands.
    /// </summary>
    public class InvalidDORVOTIAServerException : Exception
    {
        public InvalidDORVOTIAServerException()
        {
        }

        public InvalidDORVOTIAServerException(String message)
            : base(message)
        {
        }

        public InvalidDORVOTIAServerException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Carries no session data, only message and inner exception.
    /// </summary>
    public class InvalidSessionIDException : Exception
    {
        public InvalidSessionIDException()
        {
        }

        public InvalidSessionIDException(String message)
            : base(message)
        {
        }

        public InvalidSessionIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain exception type with the standard three constructors.
    /// </summary>
    public class InvalidConnectToException : Exception
    {
        public InvalidConnectToException()
        {
        }

        public InvalidConnectToException(String message)
            : base(message)
        {
        }

        public InvalidConnectToException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from the license-in-use types; a handler for those does not cover it.
    /// </summary>
    public class MultipleLoginException : Exception
    {
        public MultipleLoginException()
        {
        }

        public MultipleLoginException(String message)
            : base(message)
        {
        }

        public MultipleLoginException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain exception type; the key itself is not stored on the exception.
    /// </summary>
    public class InvalidDBMSKeyException : Exception
    {
        public InvalidDBMSKeyException()
        {
        }

        public InvalidDBMSKeyException(String message)
            : base(message)
        {
        }

        public InvalidDBMSKeyException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Distinct from InvalidUsernameException.
    /// </summary>
    public class InvalidUserIDException : Exception
    {
        public InvalidUserIDException()
        {
        }

        public InvalidUserIDException(String message)
            : base(message)
        {
        }

        public InvalidUserIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from ItemAlreadyInWorkflowException and the routing types.
    /// </summary>
    public class InvalidWorkflowIDException : Exception
    {
        public InvalidWorkflowIDException()
        {
        }

        public InvalidWorkflowIDException(String message)
            : base(message)
        {
        }

        public InvalidWorkflowIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Inside Cabinet.Portable.Exceptions this name hides System.NotSupportedException; the two are
    /// unrelated, so catch (System.NotSupportedException) misses it, and a file importing both
    /// System and this namespace must qualify the name to avoid an ambiguous reference.
    /// </summary>
    public class NotSupportedException : Exception
    {
        public NotSupportedException()
        {
        }

        public NotSupportedException(String message)
            : base(message)
        {
        }

        public NotSupportedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain ID error type with no extra state.
    /// </summary>
    public class InvalidSendToIDException : Exception
    {
        public InvalidSendToIDException()
        {
        }

        public InvalidSendToIDException(String message)
            : base(message)
        {
        }

        public InvalidSendToIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Another ID error type; only the type name distinguishes it.
    /// </summary>
    public class InvalidRuleIDException : Exception
    {
        public InvalidRuleIDException()
        {
        }

        public InvalidRuleIDException(String message)
            : base(message)
        {
        }

        public InvalidRuleIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Written with "InEligible" as shown; it is unrelated to the folder and document route types
    /// below.
    /// </summary>
    public class InEligibleForRouteException : Exception
    {
        public InEligibleForRouteException()
        {
        }

        public InEligibleForRouteException(String message)
            : base(message)
        {
        }

        public InEligibleForRouteException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Distinct from FolderIDNotFoundException and InvalidFolderIDException; three separate catch
    /// clauses are needed to cover all of them.
    /// </summary>
    public class FolderNotFoundException : Exception
    {
        public FolderNotFoundException()
        {
        }

        public FolderNotFoundException(String message)
            : base(message)
        {
        }

        public FolderNotFoundException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain exception type; the rejected value is not kept on it.
    /// </summary>
    public class InvalidSearchValueException : Exception
    {
        public InvalidSearchValueException()
        {
        }

        public InvalidSearchValueException(String message)
            : base(message)
        {
        }

        public InvalidSearchValueException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Another ID error type with only message and inner exception.
    /// </summary>
    public class InvalidNoteIDException : Exception
    {
        public InvalidNoteIDException()
        {
        }

        public InvalidNoteIDException(String message)
            : base(message)
        {
        }

        public InvalidNoteIDException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from InSufficientRightsException and InsufficientFolderRightsException, whose names
    /// use different capitals.
    /// </summary>
    public class InSufficientDocumentRightsException : Exception
    {
        public InSufficientDocumentRightsException()
        {
        }

        public InSufficientDocumentRightsException(String message)
            : base(message)
        {
        }

        public InSufficientDocumentRightsException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Independent of InvalidWorkflowIDException.
    /// </summary>
    public class ItemAlreadyInWorkflowException : Exception
    {
        public ItemAlreadyInWorkflowException()
        {
        }

        public ItemAlreadyInWorkflowException(String message)
            : base(message)
        {
        }

        public ItemAlreadyInWorkflowException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// One of three lock types along with DocumentLockedException and FolderLockedException; none
    /// derives from another.
    /// </summary>
    public class ItemLockedException : Exception
    {
        public ItemLockedException()
        {
        }

        public ItemLockedException(String message)
            : base(message)
        {
        }

        public ItemLockedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Not a subclass of ItemLockedException, so a handler for that type misses this one.
    /// </summary>
    public class DocumentLockedException : Exception
    {
        public DocumentLockedException()
        {
        }

        public DocumentLockedException(String message)
            : base(message)
        {
        }

        public DocumentLockedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain exception type with no state of its own.
    /// </summary>
    public class NoDatabasesAvailableException : Exception
    {
        public NoDatabasesAvailableException()
        {
        }

        public NoDatabasesAvailableException(String message)
            : base(message)
        {
        }

        public NoDatabasesAvailableException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Sibling of FolderNotFoundException rather than a subtype.
    /// </summary>
    public class FolderIDNotFoundException : Exception
    {
        public FolderIDNotFoundException()
        {
        }

        public FolderIDNotFoundException(String message)
            : base(message)
        {
        }

        public FolderIDNotFoundException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from ItemLockedException and DocumentLockedException.
    /// </summary>
    public class FolderLockedException : Exception
    {
        public FolderLockedException()
        {
        }

        public FolderLockedException(String message)
            : base(message)
        {
        }

        public FolderLockedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Paired with FolderPublicRouteException and the document route types; all four are unrelated
    /// types.
    /// </summary>
    public class FolderPrivateRouteException : Exception
    {
        public FolderPrivateRouteException()
        {
        }

        public FolderPrivateRouteException(String message)
            : base(message)
        {
        }

        public FolderPrivateRouteException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Counterpart of FolderPrivateRouteException with no shared base.
    /// </summary>
    public class FolderPublicRouteException : Exception
    {
        public FolderPublicRouteException()
        {
        }

        public FolderPublicRouteException(String message)
            : base(message)
        {
        }

        public FolderPublicRouteException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain folder error type.
    /// </summary>
    public class FolderIsActiveException : Exception
    {
        public FolderIsActiveException()
        {
        }

        public FolderIsActiveException(String message)
            : base(message)
        {
        }

        public FolderIsActiveException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Differs from InSufficientRightsException in both type and capitalization.
    /// </summary>
    public class InsufficientFolderRightsException : Exception
    {
        public InsufficientFolderRightsException()
        {
        }

        public InsufficientFolderRightsException(String message)
            : base(message)
        {
        }

        public InsufficientFolderRightsException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Distinct from InSufficientRightsException even though the names are close.
    /// </summary>
    public class InsufficientUserRightsException : Exception
    {
        public InsufficientUserRightsException()
        {
        }

        public InsufficientUserRightsException(String message)
            : base(message)
        {
        }

        public InsufficientUserRightsException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from the document file types that follow.
    /// </summary>
    public class DocumentCreationException : Exception
    {
        public DocumentCreationException()
        {
        }

        public DocumentCreationException(String message)
            : base(message)
        {
        }

        public DocumentCreationException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Independent of DocumentFileNotFoundOnDiskException and InvalidDocumentFileException.
    /// </summary>
    public class DocumentFileSizeZeroKBException : Exception
    {
        public DocumentFileSizeZeroKBException()
        {
        }

        public DocumentFileSizeZeroKBException(String message)
            : base(message)
        {
        }

        public DocumentFileSizeZeroKBException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Another document file type with no shared base.
    /// </summary>
    public class DocumentFileNotFoundOnDiskException : Exception
    {
        public DocumentFileNotFoundOnDiskException()
        {
        }

        public DocumentFileNotFoundOnDiskException(String message)
            : base(message)
        {
        }

        public DocumentFileNotFoundOnDiskException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Unrelated to InvalidDocumentPathException and InvalidPathException.
    /// </summary>
    public class DocumentFilePathNotDefinedException : Exception
    {
        public DocumentFilePathNotDefinedException()
        {
        }

        public DocumentFilePathNotDefinedException(String message)
            : base(message)
        {
        }

        public DocumentFilePathNotDefinedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Document counterpart of FolderPrivateRouteException; the two are not related by inheritance.
    /// </summary>
    public class DocumentPrivateRouteException : Exception
    {
        public DocumentPrivateRouteException()
        {
        }

        public DocumentPrivateRouteException(String message)
            : base(message)
        {
        }

        public DocumentPrivateRouteException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Document counterpart of FolderPublicRouteException.
    /// </summary>
    public class DocumentPublicRouteException : Exception
    {
        public DocumentPublicRouteException()
        {
        }

        public DocumentPublicRouteException(String message)
            : base(message)
        {
        }

        public DocumentPublicRouteException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Separate from LicenseInUseDocumentsOpenInEditModeException and DocumentInViewModeException.
    /// </summary>
    public class DocumentInEditModeException : Exception
    {
        public DocumentInEditModeException()
        {
        }

        public DocumentInEditModeException(String message)
            : base(message)
        {
        }

        public DocumentInEditModeException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Counterpart of DocumentInEditModeException with no shared base.
    /// </summary>
    public class DocumentInViewModeException : Exception
    {
        public DocumentInViewModeException()
        {
        }

        public DocumentInViewModeException(String message)
            : base(message)
        {
        }

        public DocumentInViewModeException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain document state type.
    /// </summary>
    public class DocumentSuspendedException : Exception
    {
        public DocumentSuspendedException()
        {
        }

        public DocumentSuspendedException(String message)
            : base(message)
        {
        }

        public DocumentSuspendedException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Despite its broad name, none of the other rights types here derive from it, so catching it
    /// does not cover them.
    /// </summary>
    public class RightsException : Exception
    {
        public RightsException()
        {
        }

        public RightsException(String message)
            : base(message)
        {
        }

        public RightsException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Another document state type with only the standard constructors.
    /// </summary>
    public class DocumentInRecycleBinException : Exception
    {
        public DocumentInRecycleBinException()
        {
        }

        public DocumentInRecycleBinException(String message)
            : base(message)
        {
        }

        public DocumentInRecycleBinException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A plain document error type.
    /// </summary>
    public class DocumentHasAttachmentsException : Exception
    {
        public DocumentHasAttachmentsException()
        {
        }

        public DocumentHasAttachmentsException(String message)
            : base(message)
        {
        }

        public DocumentHasAttachmentsException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Paired with RetentionHasNotExpiredException; the two are separate types.
    /// </summary>
    public class RetentionIsIndefiniteException : Exception
    {
        public RetentionIsIndefiniteException()
        {
        }

        public RetentionIsIndefiniteException(String message)
            : base(message)
        {
        }

        public RetentionIsIndefiniteException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Independent of RetentionIsIndefiniteException.
    /// </summary>
    public class RetentionHasNotExpiredException : Exception
    {
        public RetentionHasNotExpiredException()
        {
        }

        public RetentionHasNotExpiredException(String message)
            : base(message)
        {
        }

        public RetentionHasNotExpiredException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// The last type here; like the rest it adds nothing beyond the base Exception.
    /// </summary>
    public class CabinetIsReadOnlyException : Exception
    {
        public CabinetIsReadOnlyException()
        {
        }

        public CabinetIsReadOnlyException(String message)
            : base(message)
        {
        }

        public CabinetIsReadOnlyException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
