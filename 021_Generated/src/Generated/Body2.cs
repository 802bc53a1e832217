/*
 * Gives the EttnRequest shape a second name, Body2, adding nothing.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Body2 : EttnRequest
    {
    }
}

#pragma warning restore 1591
