/*
 * Status codes a check response can carry; every error member is a distinct negative number from
 * -1 to -16.
 */
namespace JRPC.Interface
{
    public enum CheckStatusEnum
    {
        Unknown=0,
        /// <summary>
        /// Implicitly 1, because it follows Unknown=0, so only errors are below zero.
        /// </summary>
        Ok,
        ErrorVerefy = -1,
        ErrorCheck = -2,
        ErrorSave = -3,
        ErrorUnknown = -4,
        ErrorType = -5,
        ErrorNotPrevZreport = -6,
        ErrorXml = -7,
        ErrorXmlDate = -8,
        ErrorXmlChk = -9,
        ErrorXmlZreport = -10,
        ErrorOffline168 = -11,
        ErrorBadHashPrev = -12,
        ErrorNotRegisteredRro = -13,
        ErrorNotRegisteredSigner = -14,
        ErrorNotOpenShift = -15, 
        ErrorOfflineId = -16
    }
}
