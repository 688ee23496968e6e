/*
 * Client-side entity for one document, carrying its file name, file type, timestamps, two flags
 * and a double score, serialized through DataContract and DataMember. Each non-key setter returns
 * early when the value is unchanged; otherwise it raises the data-member changing notification,
 * validates, stores the value and raises the changed notification, so the base Entity sees every
 * real change. Guid is the key: GetIdentity returns it, and the IDomainService callbacks hand back
 * collections of these entities.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Client;

namespace MySemanticSearch.Web.Model
{
    /// <summary>
    /// The 'Document' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/MySemanticSearch.Web.Model")]
    public sealed class Document : Entity
    {
        /// <summary>
        /// Accessed, Created and Modified are kept as strings, so no date parsing or formatting
        /// happens in this class.
        /// </summary>
        private string _accessed;

        private string _created;

        private string _fileName;

        private string _fileType;

        private string _guid;

        /// <summary>
        /// Bool fields start false, so setting Hidden or ReadOnly to false on a new Document takes
        /// the early-return path and raises nothing.
        /// </summary>
        private bool _hidden;

        private string _modified;

        private bool _readOnly;

        /// <summary>
        /// No range or validation attribute is declared on Score, so its setter accepts any double,
        /// negative included.
        /// </summary>
        private double _score;

        /// <summary>
        /// Initializes a new instance of the <see cref="Document"/> class.
        /// </summary>
        public Document()
        {
        }

        /// <summary>
        /// Gets or sets the 'Accessed' value.
        /// </summary>
        [DataMember()]
        public string Accessed
        {
            get
            {
                return this._accessed;
            }
            set
            {
                // For strings, != compares contents, so assigning an equal but distinct string is
                // also a no-op with no notifications.
                if ((this._accessed != value))
                {
                    // The changing notification comes first and ValidateProperty runs before the
                    // field is written, so validation is given the incoming value while the old
                    // one is still stored.
                    this.RaiseDataMemberChanging("Accessed");
                    this.ValidateProperty("Accessed", value);
                    this._accessed = value;
                    this.RaiseDataMemberChanged("Accessed");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Created' value.
        /// </summary>
        [DataMember()]
        public string Created
        {
            get
            {
                return this._created;
            }
            set
            {
                if ((this._created != value))
                {
                    this.RaiseDataMemberChanging("Created");
                    this.ValidateProperty("Created", value);
                    this._created = value;
                    this.RaiseDataMemberChanged("Created");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'FileName' value.
        /// </summary>
        [DataMember()]
        public string FileName
        {
            get
            {
                return this._fileName;
            }
            set
            {
                if ((this._fileName != value))
                {
                    this.RaiseDataMemberChanging("FileName");
                    this.ValidateProperty("FileName", value);
                    this._fileName = value;
                    this.RaiseDataMemberChanged("FileName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'FileType' value.
        /// </summary>
        [DataMember()]
        public string FileType
        {
            get
            {
                return this._fileType;
            }
            set
            {
                if ((this._fileType != value))
                {
                    this.RaiseDataMemberChanging("FileType");
                    this.ValidateProperty("FileType", value);
                    this._fileType = value;
                    this.RaiseDataMemberChanged("FileType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Guid' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public string Guid
        {
            get
            {
                return this._guid;
            }
            set
            {
                if ((this._guid != value))
                {
                    // Unlike the other setters, the key raises only RaisePropertyChanged, with no
                    // data-member changing or changed calls; the Editable attribute allows it to
                    // be set only as an initial value, and RoundtripOriginal marks its original
                    // value to travel back with the entity.
                    this.ValidateProperty("Guid", value);
                    this._guid = value;
                    this.RaisePropertyChanged("Guid");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Hidden' value.
        /// </summary>
        [DataMember()]
        public bool Hidden
        {
            get
            {
                return this._hidden;
            }
            set
            {
                if ((this._hidden != value))
                {
                    this.RaiseDataMemberChanging("Hidden");
                    this.ValidateProperty("Hidden", value);
                    this._hidden = value;
                    this.RaiseDataMemberChanged("Hidden");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Modified' value.
        /// </summary>
        [DataMember()]
        public string Modified
        {
            get
            {
                return this._modified;
            }
            set
            {
                if ((this._modified != value))
                {
                    this.RaiseDataMemberChanging("Modified");
                    this.ValidateProperty("Modified", value);
                    this._modified = value;
                    this.RaiseDataMemberChanged("Modified");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'ReadOnly' value.
        /// </summary>
        [DataMember()]
        public bool ReadOnly
        {
            get
            {
                return this._readOnly;
            }
            set
            {
                if ((this._readOnly != value))
                {
                    this.RaiseDataMemberChanging("ReadOnly");
                    this.ValidateProperty("ReadOnly", value);
                    this._readOnly = value;
                    this.RaiseDataMemberChanged("ReadOnly");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Score' value.
        /// </summary>
        [DataMember()]
        public double Score
        {
            get
            {
                return this._score;
            }
            set
            {
                if ((this._score != value))
                {
                    this.RaiseDataMemberChanging("Score");
                    this.ValidateProperty("Score", value);
                    this._score = value;
                    this.RaiseDataMemberChanged("Score");
                }
            }
        }

        /// <summary>
        /// Computes a value from the key fields that uniquely identifies this entity instance.
        /// </summary>
        /// <returns>An object instance that uniquely identifies this entity instance.</returns>
        public override object GetIdentity()
        {
            // Returns the raw key field, so a Document whose Guid was never set has a null
            // identity.
            return this._guid;
        }
    }
}
