/*
 * What a client returns: an id, a status code, signed bytes and an error text.
 */
namespace JRPC.Interface
{
    public interface ICheckResponse
    {
        string Id { get; set; }
        CheckStatusEnum CheckStatus { get; set; }
        byte[] SignedId { get; set; }
        byte[] SignedData { get; set; }
        string ErrorMessage { get; set; }

    }
}
