using System;

namespace Fusion.Shared.Standard.Contracts
{
    /// <summary>
    /// Input to IToastManager.CreateToast. The XML payload carries the visible content, and the
    /// other fields identify or time the toast.
    /// </summary>
    public class ToastInformation
    {
        /// <summary>
        /// Gets and Sets the toast name(Group)
        /// </summary>
        public string ToastName { get; set; }

        /// <summary>
        /// Gets and Sets the xml string of the toast
        /// </summary>
        public string XmlPayload { get; set; }

        /// <summary>
        /// Gets and Sets a guid to uniquely identify the notification within the application
        /// </summary>
        public string ToastGuid { get; set; }

        /// <summary>
        /// Gets and Sets the toast expiration time after which the toast will be removed
        /// </summary>
        public double? ToastExpirationTime { get; set; }

        /// <summary>
        /// Gets and Sets the App Id
        /// </summary>
        public string ApplicationId { get; set; }
    }
}
