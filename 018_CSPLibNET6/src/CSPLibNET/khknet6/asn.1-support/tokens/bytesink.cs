/*
 * Collects encoded output as a list of byte arrays and nested sinks, keeping references instead of
 * copying. It flattens them on demand: getBytes sizes one array with length, which recurses into
 * nested sinks, and storeBytes fills it in list order. Bytes added to a nested sink after it was
 * appended still appear.
 */
using System;

namespace CSPLibNET
{
public class bytesink
{
	internal System.Collections.Generic.List<Object> elems = new System.Collections.Generic.List<Object>();
	public bytesink() {}
	public bytesink append(bytesink o) {return appendObject(o);}
	public bytesink append(byte[] o) {return appendObject(o);}
	public bytesink append(byte b) {return appendObject(new byte[]{b});}
	public byte[] getBytes() {
		byte[] ret = new byte[length()];
		storeBytes(ret, 0);
		return ret;
	}

	public int length() {
		int tot = 0;
		for (System.Collections.Generic.IEnumerator<Object> e = (System.Collections.Generic.IEnumerator<Object>) elems.GetEnumerator();
			e.MoveNext();) 
			tot += getObjectByteLength(e.Current);
		return tot;
	}
	
	public int storeBytes(byte[] storage, int offset) {
		int now = 0;
		for (System.Collections.Generic.IEnumerator<Object> e = (System.Collections.Generic.IEnumerator<Object>) elems.GetEnumerator();
			e.MoveNext();)
			now += storeObjectBytes(e.Current, storage, offset + now);
		return now;
	}

	/// <summary>
	/// A null is dropped, so appending it changes nothing.
	/// </summary>
	protected internal bytesink appendObject(Object o) {
		if (o != null) elems.Add(o);
		return this;
	}

	protected internal static int getObjectByteLength(Object o) {
		if (o == null) return 0;
		if (o is bytesink) return ((bytesink)o).length();
		else if (o is byte[]) return ((byte[])o).Length;
		return 0;
	}

	/// <summary>
	/// Returns the count written so storeBytes can advance its offset; storage must already have
	/// room.
	/// </summary>
	protected internal static int storeObjectBytes(Object o, byte[] storage, int offset) {
		// include code for appending all subclasses
		if (o == null) return 0;
		if (o is bytesink) return ((bytesink)o).storeBytes(storage, offset);
		else if (o is byte[]) {
			byte[] oo = (byte[])o;
			for (int i = 0; i < oo.Length; i++)
				storage[offset + i] = oo[i];
			return oo.Length;
		}
		return 0;
	}
}
}
