namespace Fusion.Standard.Common.Models
{
    /// <summary>
    /// The repository and friendly name mapped to a page.
    /// </summary>
    public class RepositoryMapper
    {
        /// <summary>
        /// Gets or sets the repository name.
        /// </summary>
        public string RepositoryName { get; set; }

        /// <summary>
        /// Gets or sets the friendly name.
        /// </summary>
        public string FriendlyName { get; set; }
    }
}
