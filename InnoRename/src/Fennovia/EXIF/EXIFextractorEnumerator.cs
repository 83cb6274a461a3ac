/*
 * Walks the extractor's name-to-text table, returning each entry as a new Pair of tag name and
 * value text; Reset restarts from the table's first entry.
 */
using System.Collections;
using System.Web.UI;

namespace Fennovia.EXIF
{
	class EXIFextractorEnumerator : IEnumerator
	{
		Hashtable exifTable;
		private IDictionaryEnumerator tableEnumerator = null;

		internal EXIFextractorEnumerator (Hashtable exif)
		{
			this.exifTable = exif;
			Reset();
		}

		public void Reset()
		{
			this.tableEnumerator = exifTable.GetEnumerator();
		}

		public object Current
		{
			get
			{
				return (new Pair (tableEnumerator.Key, tableEnumerator.Value));
			}
		}

		public bool MoveNext()
		{
			if (tableEnumerator != null && tableEnumerator.MoveNext())
				return true;
			return false;
		}
	}
}
