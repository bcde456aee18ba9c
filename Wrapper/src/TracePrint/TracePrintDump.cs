/*
 * Builds hex dump text. Each row holds a hexadecimal offset, the bytes in hex, and the bytes as
 * characters, with the row width capped at 32. A buffer of at least head plus tail bytes is shown
 * as its head block, a " ... " line, and its tail block.
 */
namespace Wrapper.TracePrint {
	using System;
	using System.Collections.Generic;
	using System.Text;

	public class TracePrintDump {
		private Int32 m_HeadCount;
		private Int32 m_TailCount;
		private Int32 m_RowWidth;

		private Int32 m_AddrOffset;

		private Int32 m_RowPosition;
		private StringBuilder m_Line;
		private StringBuilder m_Nums;
		private StringBuilder m_Chars;
		private Int32 m_MaxNumWidth;

		private IFormatProvider m_Formater;

		public TracePrintDump(IFormatProvider Formater)
			: this(Formater, 64, 64, 16) {
		}

		public TracePrintDump(IFormatProvider Formater, Int32 HeadCount, Int32 TailCount, Int32 RowWidth) {
			m_HeadCount = HeadCount;
			m_TailCount = TailCount;
			m_RowWidth = RowWidth;
			
			if (m_RowWidth > 32) {
				m_RowWidth = 32;
			}

			m_Nums = new StringBuilder(m_RowWidth * 4 + 16);
			m_Chars = new StringBuilder(m_RowWidth + 16);
			m_Line = new StringBuilder(m_Nums.Capacity + m_Chars.Capacity + 16);

			m_Formater = Formater;
		}

		String BlockSeparator {
			get {
				return (" ... ");
			}
		}

		/// <summary>
		/// Writes the offset of the row about to be filled and then advances it by the row width,
		/// so each row's offset is fixed when the row starts.
		/// </summary>
		void PrepareLine() {
			m_Line.Remove(0, m_Line.Length);
			m_Nums.Remove(0, m_Nums.Length);
			m_Chars.Remove(0, m_Chars.Length);
			m_RowPosition = 0;

			m_Line.AppendFormat(m_Formater, "{0:x4} : ", m_AddrOffset);
			m_Chars.Append(" : ");
			m_AddrOffset += m_RowWidth;
		}

		void AddLine(List<String> L) {
			if (m_Nums.Length > m_MaxNumWidth) {
				m_MaxNumWidth = m_Nums.Length;
			}
			m_Line.Append(m_Nums);
			m_Line.Append(m_Chars);
			L.Add(m_Line.ToString());
			PrepareLine();
		}

		/// <summary>
		/// An empty final row is skipped. A partial one is padded to the widest full row in the
		/// block so its character column lines up.
		/// </summary>
		void AddLastLine(List<String> L) {
			if (m_RowPosition == 0) {
				return;
			}
			m_Line.Append(m_Nums);
			if (m_Nums.Length < m_MaxNumWidth) {
				m_Line.Append(' ', m_MaxNumWidth - m_Nums.Length);
			}
			m_Line.Append(m_Chars);
			L.Add(m_Line.ToString());
		}

		List<String> DumpBlock(Byte[] Bytes, Int32 from, Int32 Len) {
			m_MaxNumWidth = 0;
			List<String> DumpStrings = new List<String>();
			PrepareLine();
			for (Int32 i = 0; i < Len; i++) {
				Byte c = Bytes[i + from];
				m_Nums.AppendFormat(m_Formater, "{0:x2} ", c);
				// Control characters are shown as '.'; every other byte is cast straight to a
				// char.
				if (!Char.IsControl((Char) c)) {
					m_Chars.Append((Char) c);
				} else {
					m_Chars.Append('.');
				}
				m_RowPosition++;
				if (m_RowPosition == m_RowWidth) {
					AddLine(DumpStrings);
				}
			}
			AddLastLine(DumpStrings);
			return (DumpStrings);
		}

		/// <summary>
		/// With the defaults of 64, 64 and 16, a Len below 128 is dumped whole. A Len of 200 gives
		/// rows from offset 0 to 63, the separator, and then the tail from byte 136, whose offsets
		/// start at 0x0088.
		/// </summary>
		public List<String> Dump(Byte[] Bytes, Int32 From, Int32 Len, Int32 AddrOffset) {
			if (Len < m_HeadCount + m_TailCount) {
				m_AddrOffset = AddrOffset;
				return DumpBlock(Bytes, From, Len);
			} else {
				List<String> DumpStrings = new List<String>();
				m_AddrOffset = AddrOffset;
				DumpStrings.AddRange(DumpBlock(Bytes, From, m_HeadCount));
				DumpStrings.Add(BlockSeparator);
				Int32 Diff = Len - m_TailCount;
				From += Diff;
				m_AddrOffset = AddrOffset + Diff;
				DumpStrings.AddRange(DumpBlock(Bytes, From, m_TailCount));
				return (DumpStrings);
			}
		}

		public List<String> Dump(Byte[] Bytes) {
			return (Dump(Bytes, 0, Bytes.Length, 0));
		}
	}
}
