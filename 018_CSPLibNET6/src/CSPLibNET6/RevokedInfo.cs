/*
 * Revocation entry: a time plus an optional, explicitly tagged reason; Clone returns an empty
 * instance.
 */
namespace CSPLibNET {
public class RevokedInfo: Sequence
{
public Time time = new Time(true);
public EnumeratedOrInteger reason = new EnumeratedOrInteger();
public RevokedInfo() {
add(time);
add(Token.EXPLICIT(123040, reason.optional()));
}
public override object Clone() {
return new RevokedInfo();
}

}
}
