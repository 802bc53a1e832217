/*
 * Names ApiResponse as Response3, inheriting all its members and adding none.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class Response3 : ApiResponse
    {
    }
}

#pragma warning restore 1591
