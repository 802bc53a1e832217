/*
 * Kinds of check; Unknown is 0, the enum's default value.
 */
namespace JRPC.Interface
{
    public enum CheckTypeEnum
    {
        Unknown,
        Chk,
        Zreport,
        Servicechk
    }
}
