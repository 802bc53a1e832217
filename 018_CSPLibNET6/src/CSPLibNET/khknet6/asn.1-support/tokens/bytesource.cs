/*
 * Reads from the window [pos, end) of an array that copies share. Each copy and sub-window keeps
 * its own position, so reading one never moves another. get(int) returns the next bytes as a new
 * window and skips past them, letting a decoder parse a nested value without copying.
 */
using System;

namespace CSPLibNET
{
public class bytesource
{
	protected internal byte[] data;
	protected internal int pos;
	protected internal int end;

	public bytesource() {}
	public bytesource(byte[] basedata) { data = basedata; pos = 0; end = basedata.Length; }
	public bytesource(bytesource src) { data = src.data; pos = src.pos; end = src.end; }
	/// <summary>
	/// start is relative to src's current position, and end is clipped to src's end. With pos 10,
	/// end 20, start 2 and len 15, the window is pos 12 to end 20.
	/// </summary>
	public bytesource(bytesource src, int start, int len) {
		data = src.data;
		pos = src.pos + start;
		end = pos + len;
		if (end > src.end) end = src.end;
	}

	public void assign(bytesource src) { data = src.data; pos = src.pos; end = src.end; }
	public bytesource substr(int _start, int _len) { return new bytesource(this, _start, _len); }

	public byte[] getBytes() {
		if (data == null) return data;
		byte[] ret = new byte[length()];
		for (int i = 0; i < ret.Length; i++)
			ret[i] = data[pos + i];
		return ret;
	}

	public int length() { return pos < end ? end - pos : 0; }
	public int offset() { return pos; }
	public bool eof() { return data == null || !(pos < end); }
	public bool eof(int try_read_bytes) { return data == null || pos + try_read_bytes > end; }

	/// <summary>
	/// Reads relative to pos without advancing.
	/// </summary>
	public byte at(int i) {
		i += pos;
		if (i >= end) throw new ENoData(this, i);
		return data[i];
	}

	public byte peek() {
		if (eof()) throw new ENoData(this, pos);
		return data[pos];
	}

	public byte @get() {
		if (eof()) throw new ENoData(this, pos);
		return data[pos++];
	}

	public bytesource @get(int bytes) {
		if (eof(bytes)) throw new ENoData(this, pos);
		bytesource ret = new bytesource(this, 0, bytes);
		pos += bytes;
		return ret;
	}

	public void @get(byte[] dest) {
		if (eof(dest.Length)) throw new ENoData(this, pos);
		for (int i = 0; i < dest.Length; i++)
			dest[i] = data[pos + i];
		pos += dest.Length;
	}

	public class ENoData : Exception
	{
		private readonly bytesource outerInstance;
		internal const long serialVersionUID = -3936054650252314066L;
		public ENoData(bytesource outerInstance) : base("bytesource: end of data") { this.outerInstance = outerInstance; }
		public ENoData(bytesource outerInstance, int errpos) : base("bytesource: end of data at pos:" + Convert.ToString(errpos)) { this.outerInstance = outerInstance; }
	}
}
}
