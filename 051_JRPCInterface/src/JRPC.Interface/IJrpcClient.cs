/*
 * CreateCheck and CreateCheckRequest build the argument objects that Send, Ping and Last take.
 */
namespace JRPC.Interface
{
    public interface IJrpcClient
    {
        ICheckResponse Send(ICheck check);

        ICheckResponse Last(ICheckRequest check);

        ICheckResponse Ping(ICheck check);

        ICheck CreateCheck();

        ICheckRequest CreateCheckRequest();
    }
}
