/*
 * Enumerates payment methods; the only member, LiqPay, is fixed at zero.
 */
namespace ClientCommunicationService.Enums
{
    public enum PTCSMethods
    {
        LiqPay = 0
    }
}
