/*
 * Ettn subtype used as the get member of ExtendedEttn, adding nothing.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Get : Ettn
    {
    }
}

#pragma warning restore 1591
