/*
 * Names RefdocRequest as Response4, inheriting all its members and adding no new properties.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    public class Response4 : RefdocRequest
    {
    }
}

#pragma warning restore 1591
