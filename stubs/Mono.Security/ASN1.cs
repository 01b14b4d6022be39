// Stand-in for Mono.Security's ASN1 class as RSA reaches it by reflection: a DER reader that takes
// one encoded value, gives its content bytes as Value and, for a constructed value, its n-th element.
using System.Collections.Generic;

namespace Mono.Security {
	public class ASN1 {
		byte[] content;
		List<ASN1> elements = new List<ASN1>();

		public ASN1 (byte[] data) {
			int end;
			Read(data, 0, out end);
		}
		ASN1 (byte[] data, int offset, out int end) {
			Read(data, offset, out end);
		}

		void Read (byte[] data, int offset, out int end) {
			byte tag = data[offset];
			int length = data[offset + 1], at = offset + 2;
			if (length > 0x7f) {
				int count = length & 0x7f;
				length = 0;
				for (int i = 0; i < count; i++) {
					length = (length << 8) | data[at++];
				}
			}
			content = new byte[length];
			System.Array.Copy(data, at, content, 0, length);
			end = at + length;
			if ((tag & 0x20) != 0) {
				for (int next = 0; next < length; ) {
					elements.Add(new ASN1(content, next, out next));
				}
			}
		}

		public byte[] Value { get { return content; } }
		public ASN1 this[int index] { get { return elements[index]; } }
	}
}
