using System.Collections;
using System.Web.UI;

namespace Fennovia.EXIF
{
	class EXIFextractorEnumerator : IEnumerator
	{
		Hashtable exifTable;
		private IDictionaryEnumerator index = null;

		internal EXIFextractorEnumerator (Hashtable exif)
		{
			this.exifTable = exif;
			Reset();
		}

		public void Reset()
		{
			this.index = exifTable.GetEnumerator();
		}

		public object Current
		{
			get
			{
				// Builds a new Pair on each read. It is valid only after MoveNext has returned
				// true.
				return (new Pair (index.Key, index.Value));
			}
		}

		public bool MoveNext()
		{
			if (index != null && index.MoveNext())
				return true;
			return false;
		}
	}
}
