/*
 * Defines Json.NET data objects for a document event, an event subscription and the extended ETTN
 * and Refdoc results, each a set of field-backed properties. The attributes on each property
 * decide what deserialization demands: DisallowNull properties may be absent from the JSON but not
 * null, Always properties must be present and non-null, and the DataAnnotations Required attribute
 * adds a separate validation check. All four classes gather unmapped JSON members into a lazily
 * created extension dictionary, so unknown data survives a read-then-write round trip.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    /// <summary>
    /// Dokumentend&#xE4;ring
    /// </summary>
    public class DocumentEvent 
    {
        /// <summary>
        /// Guid is a value type, so EntityId is never null and is always written despite
        /// NullValueHandling.Ignore; when entityId is absent from the JSON it stays Guid.Empty.
        /// </summary>
        private System.Guid _entityId;

        /// <summary>
        /// StringEnumConverter on the property writes this value as its enum member name rather
        /// than a number.
        /// </summary>
        private DocumentEventEntityType _entityType;

        /// <summary>
        /// A null EttnId is left out of the output; on input the key may be missing, but an
        /// explicit null is rejected by DisallowNull.
        /// </summary>
        private string _ettnId;

        private EttnStatus _entityStatus;

        /// <summary>
        /// Held as raw text, so no date parsing or format check happens here, unlike the
        /// DateTimeOffset timestamps in the extended result classes.
        /// </summary>
        private string _timestamp;

        /// <summary>
        /// Like EntityId, this Guid is always written and defaults to Guid.Empty when documentId is
        /// absent.
        /// </summary>
        private System.Guid _documentId;

        private string _actorIdentifier;

        /// <summary>
        /// Backing store for AdditionalProperties; stays null until first read.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        /// <summary>
        /// Konsekvent anv&#xE4;nt inom API:et f&#xF6;r att referera till ett annat dokument. Inneh&#xE5;ller UUID f&#xF6;r dokumentet.
        /// </summary>
        [JsonProperty("entityId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid EntityId
        {
            get { return _entityId; }
            set { _entityId = value; }
        }
    
        /// <summary>
        /// Typ av h&#xE4;ndelse
        /// </summary>
        [JsonProperty("entityType", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DocumentEventEntityType EntityType
        {
            get { return _entityType; }
            set { _entityType = value; }
        }
    
        /// <summary>
        /// Att det r&#xF6;r sig en ETTN.
        /// </summary>
        [JsonProperty("ettnId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string EttnId
        {
            get { return _ettnId; }
            set { _ettnId = value; }
        }
    
        /// <summary>
        /// Tillst&#xE5;ndskod
        /// </summary>
        [JsonProperty("entityStatus", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public EttnStatus EntityStatus
        {
            get { return _entityStatus; }
            set { _entityStatus = value; }
        }
    
        /// <summary>
        /// N&#xE4;r h&#xE4;ndelsen intr&#xE4;ffade.
        /// </summary>
        [JsonProperty("timestamp", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
    
        /// <summary>
        /// Dokumentens ID. Samma som entityId i fallet die entityType &#xE4;r CMR.
        /// </summary>
        [JsonProperty("documentId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid DocumentId
        {
            get { return _documentId; }
            set { _documentId = value; }
        }
    
        /// <summary>
        /// Den person som aktuell handling kan relateras till
        /// </summary>
        [JsonProperty("actorIdentifier", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ActorIdentifier
        {
            get { return _actorIdentifier; }
            set { _actorIdentifier = value; }
        }
    
        /// <summary>
        /// Incoming JSON members with no matching property are collected here and written back as
        /// top-level members on serialization.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, object> AdditionalProperties
        {
            // Creating the dictionary on first read means callers never get null; assigning null
            // only makes the next read create a fresh empty one.
            get { return _additionalProperties ?? (_additionalProperties = new Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }
    
    /// <summary>
    /// Objekt som beskriver den p&#xE4;satta Konsumentens inst&#xE4;llningar f&#xF6;r en ny prenumeration, och bifogad inst&#xE4;llning. 
    /// </summary>
    public class EventSubscription 
    {
        /// <summary>
        /// Json.NET carries byte arrays as base64 strings; Required.Always makes a missing or null
        /// signedConsent fail deserialization with an exception.
        /// </summary>
        private byte[] _signedConsent;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        /// <summary>
        /// Den bifogade signerade inst&#xE4;llningen/Utkastet.  OBS! Ska vara CMS-format!
        /// </summary>
        [JsonProperty("signedConsent", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public byte[] SignedConsent
        {
            get { return _signedConsent; }
            set { _signedConsent = value; }
        }
    
        [JsonExtensionData]
        public IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }
    
    /// <summary>
    /// Extended ettnobjektet som returneras.
    /// </summary>
    public class ExtendedEttn 
    {
        /// <summary>
        /// Must be present and non-null in the JSON; the DataAnnotations Required also fails
        /// validation when Get is left null by code that builds the object directly.
        /// </summary>
        private Get _get;

        /// <summary>
        /// Required.Always makes a missing timestamp throw during deserialization; the
        /// DataAnnotations Required on this value type can never fail, because it is never null.
        /// </summary>
        private System.DateTimeOffset _timestamp;

        /// <summary>
        /// Same rule as the timestamp: the key must be present, while validation always passes for
        /// the non-nullable Guid.
        /// </summary>
        private System.Guid _consumerId;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [JsonProperty("get", Required = Required.Always)]
        [Required]
        public Get Get
        {
            get { return _get; }
            set { _get = value; }
        }
    
        [JsonProperty("timestamp", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
    
        [JsonProperty("consumerId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.Guid ConsumerId
        {
            get { return _consumerId; }
            set { _consumerId = value; }
        }
    
        [JsonExtensionData]
        public IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }
    
    /// <summary>
    /// Extended Refdoc som returneras.
    /// </summary>
    public class ExtendedRefdoc 
    {
        /// <summary>
        /// Same shape as ExtendedEttn plus a required ettnId.
        /// </summary>
        private Get2 _get;

        /// <summary>
        /// Typed as Guid here but as string in DocumentEvent, so an ettnId that is not a valid GUID
        /// fails to deserialize into this class.
        /// </summary>
        private System.Guid _ettnId;

        private System.DateTimeOffset _timestamp;

        private System.Guid _consumerId;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [Required]
        [JsonProperty("get", Required = Required.Always)]
        public Get2 Get
        {
            get { return _get; }
            set { _get = value; }
        }
    
        [JsonProperty("ettnId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.Guid EttnId
        {
            get { return _ettnId; }
            set { _ettnId = value; }
        }
    
        [JsonProperty("timestamp", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
    
        [Required(AllowEmptyStrings = true)]
        [JsonProperty("consumerId", Required = Required.Always)]
        public System.Guid ConsumerId
        {
            get { return _consumerId; }
            set { _consumerId = value; }
        }
    
        [JsonExtensionData]
        public IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }

}

#pragma warning restore 1591
