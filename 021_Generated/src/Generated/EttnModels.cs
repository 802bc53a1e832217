#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// The e-TTN request: the eCMR document, its payload, who signs it and the status
    /// </summary>
    public class EttnRequest
    {
        [JsonProperty("document", NullValueHandling = NullValueHandling.Ignore)]
        public DocumentPayload Document { get; set; }

        [JsonProperty("payload", NullValueHandling = NullValueHandling.Ignore)]
        public EttnPayloadData Payload { get; set; }

        [JsonProperty("signedBy", NullValueHandling = NullValueHandling.Ignore)]
        public Actor SignedBy { get; set; }

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public EttnStatus Status { get; set; }
    }

    /// <summary>
    /// The eCMR document that the request refers to
    /// </summary>
    public class DocumentPayload
    {
        [JsonProperty("mimeType", NullValueHandling = NullValueHandling.Ignore)]
        public string MimeType { get; set; }

        [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
        public int Size { get; set; }

        [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get; set; }

        [JsonProperty("signature", NullValueHandling = NullValueHandling.Ignore)]
        public byte[] Signature { get; set; }

        [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
        public string Version { get; set; }

        [JsonProperty("origin", NullValueHandling = NullValueHandling.Ignore)]
        public string Origin { get; set; }
    }

    /// <summary>
    /// The consignment data of the request
    /// </summary>
    public class EttnPayloadData
    {
        [JsonProperty("internalId", NullValueHandling = NullValueHandling.Ignore)]
        public string InternalId { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public EttnTypeEnum Type { get; set; }

        [JsonProperty("tonnage", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Tonnage { get; set; }

        [JsonProperty("actors", NullValueHandling = NullValueHandling.Ignore)]
        public List<Actor> Actors { get; set; }

        [JsonProperty("transports", NullValueHandling = NullValueHandling.Ignore)]
        public List<TransportPayload> Transports { get; set; }

        [JsonProperty("places", NullValueHandling = NullValueHandling.Ignore)]
        public List<Place> Places { get; set; }
    }

    /// <summary>
    /// A party of the consignment
    /// </summary>
    public class Actor
    {
        [JsonProperty("edrpou", NullValueHandling = NullValueHandling.Ignore)]
        public string Edrpou { get; set; }

        [JsonProperty("role", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ActorRole Role { get; set; }

        [JsonProperty("representative", NullValueHandling = NullValueHandling.Ignore)]
        public List<ActorRepresentative> Representative { get; set; }
    }

    /// <summary>
    /// The person who acts for a party
    /// </summary>
    public class ActorRepresentative
    {
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("role", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ActorRepresentativeRole Role { get; set; }

        [JsonProperty("signatureRequired", NullValueHandling = NullValueHandling.Ignore)]
        public bool SignatureRequired { get; set; }

        [JsonProperty("identification", NullValueHandling = NullValueHandling.Ignore)]
        public List<IdentificationItem> Identification { get; set; }
    }

    /// <summary>
    /// A document that identifies a representative
    /// </summary>
    public class IdentificationItem
    {
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public IdentificationTypeEnum Type { get; set; }

        [JsonProperty("series", NullValueHandling = NullValueHandling.Ignore)]
        public string Series { get; set; }

        [JsonProperty("seriesNo", NullValueHandling = NullValueHandling.Ignore)]
        public string SeriesNo { get; set; }

        [JsonProperty("expires", NullValueHandling = NullValueHandling.Ignore)]
        public string Expires { get; set; }
    }

    /// <summary>
    /// A vehicle or trailer
    /// </summary>
    public class TransportPayload
    {
        [JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)]
        public string Country { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public TransportTypeEnum Type { get; set; }

        [JsonProperty("tn", NullValueHandling = NullValueHandling.Ignore)]
        public string Tn { get; set; }
    }

    /// <summary>
    /// A place of loading or unloading
    /// </summary>
    public class Place
    {
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PlaceType Type { get; set; }

        [JsonProperty("koatg", NullValueHandling = NullValueHandling.Ignore)]
        public string Koatg { get; set; }
    }

    /// <summary>
    /// An e-TTN as the API returns it
    /// </summary>
    public class Ettn
    {
    }

    /// <summary>
    /// An answer of the API
    /// </summary>
    public class ApiResponse
    {
    }

    /// <summary>
    /// A document referred to by an e-TTN
    /// </summary>
    public class Refdoc
    {
    }

    /// <summary>
    /// A request that adds a referred document
    /// </summary>
    public class RefdocRequest
    {
    }

    /// <summary>
    /// A document of the API
    /// </summary>
    public class Document
    {
    }

    /// <summary>
    /// A request for an inspection
    /// </summary>
    public class InspectionRequestPayload
    {
    }
}

#pragma warning restore 1591
