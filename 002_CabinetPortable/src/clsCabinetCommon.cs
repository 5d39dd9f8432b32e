/*
 * Holds the shared response check that every request in clsCabinet runs before deserializing, a
 * static hub of application-wide events, and a status enum. The check turns HTTP 400, 500 and
 * every other error status into exceptions, except a 500 whose body begins with
 * "InvalidTokenException", which instead raises InvalidTokenEvent so the application can handle an
 * expired session. The other events are raised through GlobalEvent's Fire methods and delivered
 * to every subscriber.
 */
using System.Net.Http;
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Document;
using System.Collections.Generic;
using System;

namespace Cabinet.Portable
{
	public class clsCabinetCommon
	{
        /// <summary>
        /// Returns true only when an invalid token was reported to a subscriber; throws for 400,
        /// for other 500 responses, for any other error status, and for an invalid token with no
        /// subscriber; returns false for a success status.
        /// </summary>
        public static bool CheckResponseForError(HttpResponseMessage response, string responseText)
        {
            // The invalid-token test must come before the generic 500 handling below, otherwise
            // that case would throw with the raw body as its message.
            if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
            {
                if (responseText.StartsWith("InvalidTokenException"))
                {
                    // If nobody subscribed, this call throws and the return below is never
                    // reached.
                    GlobalEvent.FireGlobalInvalidTokenEvent(new EventArgs());
                    return true;
                }
            }

            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                // The response body is not included in this message.
                throw new Exception("Server returned status code 400 BadRequest.");
            }

            if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
            {
                // The body text is the fallback message when no usable cabineterror header is
                // present.
                string CabinetErrorText = responseText;
                foreach (var header in response.Headers)
                {
                    // The key must match "cabineterror" exactly, including case.
                    if (header.Key == "cabineterror")
                    {
                        var cabineterror = ((string[])header.Value)[0].Trim();
                        // A blank or whitespace-only header value keeps the body text as the
                        // message.
                        if (string.IsNullOrWhiteSpace(cabineterror) == false)
                        {
                            CabinetErrorText = cabineterror;
                        }
                        // Only the first cabineterror entry is considered.
                        break;
                    }
                }

                throw new Exception(CabinetErrorText);
            }

            if (!response.IsSuccessStatusCode)
            {
                // Such as 401, 403 or 404; the response body is not included in this message.
                throw new Exception(string.Format("Server returned status code {0} {1}.", (int)response.StatusCode, response.StatusCode));
            }

            return false;
        }

        #region Global Events
        /// <summary>
        /// Static events keep their subscribers referenced until those subscribers unsubscribe.
        /// </summary>
        public static class GlobalEvent
        {
            #region InvalidToken
            public static event EventHandler InvalidTokenEvent;
            #endregion InvalidToken

            #region FolderFavorite
            public static event FolderFavoriteChangedEventHandler FolderFavoriteChangedEvent;
            public delegate void FolderFavoriteChangedEventHandler(FolderModel Folder);
            #endregion FolderFavorite

            #region DocumentFavorite
            public static event DocumentFavoriteChangedEventHandler DocumentFavoriteChangedEvent;
            public delegate void DocumentFavoriteChangedEventHandler(DocumentModel Document);
            #endregion DocumentFavorite

            #region DocumentCheckout
            public static event DocumentCheckoutChangedEventHandler DocumentCheckoutChangedEvent;
            public delegate void DocumentCheckoutChangedEventHandler(DocumentModel Document);
            #endregion DocumentCheckout

            #region DocumentWorkflow
            public static event DocumentWorkflowedEventHandler DocumentWorkflowedEvent;
            public delegate void DocumentWorkflowedEventHandler(List<DocumentModel> Documents);
            #endregion DocumentWorkflow

            #region FolderWorkflow
            public static event FolderWorkflowedEventHandler FolderWorkflowedEvent;
            public delegate void FolderWorkflowedEventHandler(List<FolderModel> Folders);
            #endregion FolderWorkflow

            #region FireEvent
            public static void FireGlobalFolderFavoriteChangedEvent(FolderModel Folder)
            {
                // Copying the event to a local first means a subscriber removing itself between
                // the null check and the call cannot cause a null invocation; the same pattern is
                // used in each Fire method.
                FolderFavoriteChangedEventHandler handler = FolderFavoriteChangedEvent;
                if (handler != null)
                {
                    handler(Folder);
                }
            }

            public static void FireGlobalDocumentFavoriteChangedEvent(DocumentModel Document)
            {
                DocumentFavoriteChangedEventHandler handler = DocumentFavoriteChangedEvent;
                if (handler != null)
                {
                    handler(Document);
                }
            }

            public static void FireGlobalDocumentCheckoutChangedEvent(DocumentModel Document)
            {
                DocumentCheckoutChangedEventHandler handler = DocumentCheckoutChangedEvent;
                if (handler != null)
                {
                    handler(Document);
                }
            }

            public static void FireGlobalDocumentWorkflowedEvent(List<DocumentModel> Documents)
            {
                DocumentWorkflowedEventHandler handler = DocumentWorkflowedEvent;
                if (handler != null)
                {
                    handler(Documents);
                }
            }

            public static void FireGlobalFolderWorkflowedEvent(List<FolderModel> Folders)
            {
                FolderWorkflowedEventHandler handler = FolderWorkflowedEvent;
                if (handler != null)
                {
                    handler(Folders);
                }
            }

            /// <summary>
            /// Unlike the other Fire methods, this one throws when no handler is attached, so an
            /// invalid token either reaches the application or surfaces as an exception. The sender
            /// is null because the event is static.
            /// </summary>
            public static void FireGlobalInvalidTokenEvent(EventArgs args)
            {
                EventHandler handler = InvalidTokenEvent;
                if (handler != null)
                {
                    handler(null, args);
                }
                else
                {
                    throw new Exception("InvalidTokenException");
                }
            }
            #endregion FireEvent
        }
        #endregion //Global Events

        /// <summary>
        /// Underlying integer values follow declaration order, starting at InActive = 0, so
        /// reordering members changes the value each name maps to.
        /// </summary>
        public enum Status
        {
            InActive,
            AccessedView,
            AccessedEdit,
            RoutedPrivateAccess,
            RoutedPublicAccess,
            Locked,
            Distributed,
            IsNew,
            OnHold,
            Rejected,
            InProcess,
            Complete,
            Suspended,
            CheckedOut,
            CheckedIn,
            CheckOutUnDone,
            Recalled,
			ScheduleCreate,
			ScheduleDismissed,
			ScheduleEdit,
            ServerLock
        }
	}
}
