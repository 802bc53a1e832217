/*
 * Names the Ettn shape as Response, adding no members of its own.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Response : Ettn
    {
    }
}

#pragma warning restore 1591
