/*
 * Holds only the signed byte form of RroFn, the argument that IJrpcClient.Last takes.
 */
namespace JRPC.Interface
{
    public interface ICheckRequest
    {
        byte[] SignedRroFn { get; set; }
    }
}
