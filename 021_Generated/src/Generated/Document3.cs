/*
 * Names DocumentPayload as Document3, inheriting all its members and adding none.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Document3 : DocumentPayload
    {
    }
}

#pragma warning restore 1591
