/*
 * Names Document as Document4, inheriting all its members and adding none.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Document4 : Document
    {
    }
}

#pragma warning restore 1591
