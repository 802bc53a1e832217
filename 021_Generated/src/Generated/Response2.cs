/*
 * Names the Ettn shape as Response2, adding no members of its own.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Response2 : Ettn
    {
    }
}

#pragma warning restore 1591
