/*
 * A check passed to a client: identifiers, a long timestamp, type and signed bytes.
 */
namespace JRPC.Interface
{
    public interface ICheck
    {
        string RroFn { get; set; }
        long DateTime { get; set; }
        int LocalNumber { get; set; }
        string IdOffline { get; set; }
        byte[] SignedCheck { get; set; }
        CheckTypeEnum TypeCheck { get; set; }
    }
}
