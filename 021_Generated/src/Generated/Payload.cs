/*
 * Names EttnPayloadData as Payload, inheriting everything and adding no members.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Payload : EttnPayloadData
    {
    }
}

#pragma warning restore 1591
