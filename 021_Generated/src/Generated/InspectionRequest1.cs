/*
 * Names InspectionRequestPayload as InspectionRequest1, inheriting everything and adding no
 * members.
 */
#pragma warning disable 1591

namespace eCmrXmlLibrary
{
    public class InspectionRequest1 : InspectionRequestPayload
    {
    }
}

#pragma warning restore 1591
