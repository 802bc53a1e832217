/*
 * Builds constructed ASN.1 values as trees of Token children. A fixed structure decodes and
 * encodes each child in order, and a list made with of(pattern) clones the pattern for each item
 * it reads. Choice picks one child by the tag of the next byte and writes no tag of its own, and
 * HeuristicChoice tries the children in turn where tags cannot tell them apart.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CSPLibNET
{
	/// <summary>
	/// A constructed token: its children in order, or, with of(pattern), any number of items like the pattern.
	/// </summary>
	public class Constructed : Token
	{
		public List<Token> children = new List<Token>();
		protected internal Token pattern = null;

		public Constructed() : base() { @in(BER_CONSTRUCTED | BER_SEQUENCE); }

		public Constructed add(Token t) { children.Add(t); return this; }
		public Constructed of(Token itemPattern) { pattern = itemPattern; return this; }
		public Token at(int i) { return children[i]; }
		public int count() { return children.Count; }
		public void clear() { children.Clear(); }
		public Token newItem() { return (Token)pattern.Clone(); }

		/// <summary>
		/// The skipcount-th child (from 0) whose tag matches, in the form @in takes.
		/// </summary>
		public Token @get(int tag, int skipcount)
		{
			// With bit 16 set, only the masked bits are compared: @get(0x11F81, 0) compares tag
			// bits 0x1F and returns the first child whose tag number is 1. skipcount falls only on
			// matches, so a skipcount of 1 returns the second match.
			int mask = (tag & 0x10000) != 0 ? (tag >> 8) & 0xFF : 0xFF;
			foreach (Token t in children)
			{
				if ((t.hastag & mask) == (tag & mask) && skipcount-- == 0)
					return t;
			}
			return null;
		}

		public override bool isupdated()
		{
			// A list that holds items counts as present even when the list token itself was never
			// marked updated.
			return m_updated || (pattern != null && children.Count > 0) || children.Exists(t => t.isupdated());
		}

		public override object Clone()
		{
			return CloneInto(new Constructed());
		}

		protected internal override void Absent()
		{
			m_updated = false;
			// A missing list loses its items, and a missing fixed structure marks each child
			// absent, so no value from an earlier decode stays present.
			if (pattern != null)
				children.Clear();
			else
				children.ForEach(t => t.Absent());
		}

		/// <summary>
		/// A fresh empty structure: the tag, the pattern and a clone of each child.
		/// </summary>
		protected internal Constructed CloneInto(Constructed c)
		{
			CloneTag(c);
			c.pattern = pattern;
			c.children.Clear();
			foreach (Token t in children)
				c.children.Add(t.CloneTag((Token)t.Clone()));
			return c;
		}

		public override void DecodeBody(bytesource src)
		{
			if (pattern != null)
			{
				children.Clear();
				while (!src.eof())
				{
					Token t = newItem();
					t.Decode(src);
					children.Add(t);
				}
				return;
			}
			foreach (Token t in children)
				t.Decode(src);
			// Absent optional children read nothing, so any bytes left after the last child mean
			// the body does not fit the structure.
			if (!src.eof())
				throw new EDecode(src, "unexpected data at the end of " + GetType().Name);
		}

		public override void EncodeBody(bytesink buf)
		{
			foreach (Token t in children)
				t.Encode(buf);
		}

		public override void PrintBody(StringBuilder buf, string indent)
		{
			foreach (Token t in children)
			{
				if (t.isoptional() && !t.isupdated())
					continue;
				buf.Append(EOL).Append(indent).Append(TAB);
				t.Print(buf, indent + TAB);
			}
		}
	}

	public class Sequence : Constructed
	{
		public Sequence() : base() { @in(BER_CONSTRUCTED | BER_SEQUENCE); }
		public override object Clone() { return CloneInto(new Sequence()); }
	}

	/// <summary>
	/// CHOICE: one of the children, the one whose tag comes (index; -1 for none).
	/// </summary>
	public class Choice : Constructed
	{
		public int index = -1;

		public Choice() : base() { }
		public override object Clone() { return CloneInto(new Choice()); }

		public void select(int i) { index = i; }
		public void select(Token t) { index = children.IndexOf(t); }

		public override bool isupdated() { return index >= 0; }

		public override bool tagExpected(byte trytag)
		{
			return children.Exists(t => t.tagExpected(trytag));
		}

		public override bytesource Decode(bytesource src)
		{
			// On empty input nothing is tried and index becomes -1; among children with
			// overlapping tags, only the first can be chosen here.
			index = src.eof() ? -1 : children.FindIndex(t => t.tagExpected(src.peek()));
			if (index >= 0)
				return children[index].Decode(src);
			if (m_optional)
				return new bytesource();
			throw new EDecode(src, "no choice of " + GetType().Name + " fits");
		}

		protected internal override void Absent()
		{
			index = -1;
		}

		public override void Encode(bytesink buf)
		{
			if (index >= 0)
				children[index].Encode(buf);
			else if (!m_optional)
				throw new EEncode("nothing selected in " + GetType().Name);
		}

		public override void Print(StringBuilder buf, string indent)
		{
			if (index >= 0)
				children[index].Print(buf, indent);
		}
	}

	/// <summary>
	/// CHOICE whose children may share a tag: the first that decodes is taken.
	/// </summary>
	public class HeuristicChoice : Choice
	{
		public HeuristicChoice() : base() { }
		public override object Clone() { return CloneInto(new HeuristicChoice()); }

		public override bytesource Decode(bytesource src)
		{
			for (int i = 0; i < children.Count; i++)
			{
				// Each child decodes from a separate bytesource made from src, and src is assigned
				// from it only when that child succeeds.
				bytesource attempt = new bytesource(src);
				try
				{
					bytesource body = children[i].Decode(attempt);
					// A child that came out absent, such as an optional one whose tag did not
					// come, is passed over so it cannot win without reading data.
					if (!children[i].isupdated())
						continue;
					src.assign(attempt);
					index = i;
					return body;
				}
				catch (EDecode)
				{
				}
				catch (bytesource.ENoData)
				{
				}
			}
			index = -1;
			if (m_optional)
				return new bytesource();
			throw new EDecode(src, "no choice of " + GetType().Name + " decodes");
		}
	}
}
