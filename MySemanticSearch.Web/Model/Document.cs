using System;
using System.ComponentModel.DataAnnotations;

namespace MySemanticSearch.Web.Model
{
    /// <summary>
    /// Domain object for Document.
    /// </summary>
    public class Document
    {
        /// <summary>
        /// Gets or sets GUID.
        /// </summary>
        [Key]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets Document type.
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// Gets or sets Document name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets Document creation.
        /// </summary>
        public string Created { get; set; }

        /// <summary>
        /// Gets or sets Document last modification.
        /// </summary>
        public string Modified { get; set; }

        /// <summary>
        /// Gets or sets Document last access.
        /// </summary>
        public string Accessed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether file is read only or not.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether file is hidden or not.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// Gets or sets Document search score.
        /// </summary>
        public double Score { get; set; }
    }
}
