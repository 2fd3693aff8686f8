/*
 * Turns an XML toast payload into a Windows toast notification and shows it. CreateToast picks a
 * GUID, and GetToastNotification parses the payload with DTDs and external resolution disabled.
 * UpdateArgumentsAndParameters appends that GUID to each non-Protocol action's arguments and to
 * the toast's launch attribute, and CreateToast then sets the same GUID as the notification Tag.
 * Failures while parsing or rewriting are logged and surface as a null notification, which
 * CreateToast logs instead of showing.
 */
using System;
using Fusion.Shared.Standard.Contracts;
using Fusion.Shared.Standard.LogManager;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace Fusion.Shared.Standard.Utilities
{
    /// <summary>
    /// Toast Manager class
    /// </summary>
    public class ToastManager : IToastManager
    {
        /// <summary>
        /// The type name is passed as the source to every log call in this class.
        /// </summary>
        private static readonly string className = typeof(ToastManager).Name;

        private readonly ISerilogManager serilogManager;

        /// <summary>
        /// Toast Manager constructor
        /// </summary>
        /// <param name="serilogManager">Log Manager</param>
        public ToastManager(ISerilogManager serilogManager)
        {
            this.serilogManager = serilogManager;
        }

        /// <summary>
        /// Invoking toast notification
        /// </summary>
        /// <param name="toastInfo">Toast Information</param>
        public void CreateToast(ToastInformation toastInfo)
        {
            var toastNotifier = ToastNotificationManager.CreateToastNotifier(toastInfo?.ApplicationId);
            // A caller-supplied ToastGuid is reused when it is non-empty. Otherwise a fresh GUID
            // is generated, which includes the case of a null toastInfo.
            var toastGuid = !string.IsNullOrEmpty(toastInfo?.ToastGuid) ? toastInfo?.ToastGuid : Guid.NewGuid().ToString();

            var toastNotification = GetToastNotification(toastInfo?.XmlPayload, toastGuid);
            if (toastNotification != null)
            {
                toastNotification.Tag = toastGuid;
                // Expiry is counted in days from now, so a ToastExpirationTime of 7 expires seven
                // days after sending. The expression falls back to 3 days when it yields no value,
                // for example when toastInfo is null.
                toastNotification.ExpirationTime = DateTime.UtcNow.AddDays(toastInfo?.ToastExpirationTime ?? 3);
                toastNotifier?.Show(toastNotification);
                serilogManager.Debug(className, "Toast Notification Sent Successfully");
                serilogManager.Info(className, "State of the toast notification Active " + toastInfo?.ToastName);
            }
            else
            {
                serilogManager.Debug(className, "Failed to show toast Notification.");
            }
        }

        /// <summary>
        /// Update the Arguments and parameters
        /// </summary>
        /// <param name="document">XML document</param>
        /// <param name="guid">Toast guid</param>
        /// <returns>XML document</returns>
        private XmlDocument UpdateArgumentsAndParameters(XmlDocument document, string guid)
        {
            try
            {
                // Each action element without Protocol activation has its arguments rewritten to
                // arguments_friendlyname_guid. For example, "snooze", "Later" and "abc" give
                // "snooze_Later_abc", and a missing friendlyname leaves an empty segment,
                // "snooze__abc".
                foreach (var node in document.GetElementsByTagName("action"))
                {
                    // An action without the optional activationType counts as non-Protocol.
                    if (node != null && !"Protocol".Equals(node.Attributes.GetNamedItem("activationType")?.NodeValue))
                    {
                        var button = node.Attributes.GetNamedItem("friendlyname")?.NodeValue?.ToString();
                        var argument = node.Attributes.GetNamedItem("arguments")?.NodeValue?.ToString();
                        // If the action has no arguments attribute, GetNamedItem returns null here
                        // and the assignment throws NullReferenceException. The general catch
                        // below turns that into a null result.
                        node.Attributes.GetNamedItem("arguments").NodeValue = argument + "_" + button + "_" + guid;
                    }
                }
                foreach (var node in document.GetElementsByTagName("toast"))
                {
                    // A toast element without the optional launch attribute is left as it is.
                    if (node != null && node.Attributes.GetNamedItem("launch") != null)
                    {
                        var launch = node.Attributes.GetNamedItem("launch")?.NodeValue?.ToString();
                        // The launch attribute gets "_<guid>" appended.
                        node.Attributes.GetNamedItem("launch").NodeValue = launch + "_" + guid;
                    }
                }
                // The same document instance is returned after being edited in place.
                return document;
            }
            catch (InvalidOperationException exception)
            {
                // Both handlers log the message, inner exception and stack trace and then fall
                // through to return null.
                serilogManager.Exception(className, "InvalidOperationException in Exception in Toast manager.");
                serilogManager.Debug(className, string.Format("{0}:{1} \n {2}:{3} \n {4}:{5}", "Exception and stack trace", exception.Message, "Inner Exception:", exception.InnerException, "Stacktrace", exception.StackTrace));
            }
            catch (Exception exception)
            {
                serilogManager.Exception(className, "Exception in Toast manager.");
                serilogManager.Debug(className, string.Format("{0}:{1} \n {2}:{3} \n {4}:{5}", "Exception and stack trace", exception.Message, "Inner Exception:", exception.InnerException, "Stacktrace", exception.StackTrace));
            }
            // Null tells GetToastNotification that the rewrite failed, and it passes the value
            // straight to the ToastNotification constructor inside its own try block.
            return null;
        }

        /// <summary>
        /// Get the toast Notification.
        /// </summary>
        /// <param name="notificationXML">Notification XML</param>
        /// <param name="guid">Toast guid</param>
        /// <returns>Notification Content</returns>
        private ToastNotification GetToastNotification(string notificationXML, string guid)
        {
            try
            {
                var xmlDocument = new XmlDocument();

                // The payload is parsed without a DTD and without resolving external resources. A
                // payload that declares a DTD fails to load and is handled by the catch below.
                var xmlLoadSettings = new XmlLoadSettings
                {
                    ResolveExternals = false,
                    ProhibitDtd = true
                };

                // A null or empty payload yields no notification and is only logged at debug
                // level.
                if (!string.IsNullOrEmpty(notificationXML))
                {
                    xmlDocument.LoadXml(notificationXML, xmlLoadSettings);

                    // The GUID is written into the document before the notification is constructed
                    // from it.
                    xmlDocument = UpdateArgumentsAndParameters(xmlDocument, guid);
                    var toast = new ToastNotification(xmlDocument);
                    return toast;
                }
                else
                {
                    serilogManager.Debug(className,"Toast xml is null or empty.");

                }
            }
            catch (Exception exception)
            {
                serilogManager.Exception(className, "Exception while parsing toast xml.");
                serilogManager.Debug(className, string.Format("{0}:{1} \n {2}:{3} \n {4}:{5}", "Exception and stack trace", exception.Message, "Inner Exception:", exception.InnerException, "Stacktrace", exception.StackTrace));
            }
            return null;
        }             
    }
}
