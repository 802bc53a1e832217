/*
 * Gives the EttnRequest shape the name Body, adding no members.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Body : EttnRequest
    {
    }
}

#pragma warning restore 1591
