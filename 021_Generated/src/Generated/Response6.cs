/*
 * Names Refdoc as Response6, inheriting all its members and adding none.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Response6 : Refdoc
    {
    }
}

#pragma warning restore 1591
