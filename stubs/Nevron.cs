// Stand-in for the Nevron User Interface controls, which no registry serves: plain Windows Forms
// controls with only the members that FMain, FEditAction and FOptions use. Looks are not rebuilt.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.GraphicsCore
{
	public struct NSize
	{
		public NSize(float width, float height) { Width = width; Height = height; }
		public float Width, Height;
	}
}

namespace Nevron.UI
{
	public enum ImageSizeMode { None }

	public struct NPadding
	{
		public NPadding(int all) : this(all, all, all, all) { }
		public NPadding(int left, int top, int right, int bottom) { Padding = new System.Windows.Forms.Padding(left, top, right, bottom); }
		public System.Windows.Forms.Padding Padding;
	}
}

namespace Nevron.UI.WinForm
{
	public enum NSystemImages { Error }
}

namespace Nevron.UI.WinForm.Controls
{
	public enum FillStyle { Color }

	public class NForm : Form { }

	public class NTextBox : TextBox { }

	public class NButtonProperties
	{
		public Size ImageSize { get; set; }
		public int BorderOffset { get; set; }
	}

	public class NButton : Button
	{
		public NButtonProperties ButtonProperties { get; } = new NButtonProperties();
	}

	public class NCheckBox : CheckBox
	{
		public NButtonProperties ButtonProperties { get; } = new NButtonProperties();
	}

	public class NFillInfo
	{
		public Color Color { get; set; }
		public FillStyle FillStyle { get; set; }
	}

	public class NDrawInfo
	{
		public bool Draw { get; set; }
		public int Rounding { get; set; }
	}

	public class NHeaderItem
	{
		private readonly Control _Owner;
		private string _Text = "";

		internal NHeaderItem(Control owner) { _Owner = owner; }
		public bool ClipText { get; set; }
		public Nevron.GraphicsCore.NSize ImageSize { get; set; }
		public Nevron.UI.ImageSizeMode ImageSizeMode { get; set; }
		public Nevron.UI.NPadding Padding { get; set; }
		public string Text
		{
			get { return _Text; }
			set { _Text = value; _Owner.Invalidate(); }
		}
	}

	/// <summary>A group box whose caption is HeaderItem.Text; its own Text is not shown.</summary>
	public class NGroupBoxEx : GroupBox, ISupportInitialize
	{
		public NGroupBoxEx() { HeaderItem = new NHeaderItem(this); }
		public NHeaderItem HeaderItem { get; private set; }
		public NFillInfo FillInfo { get; } = new NFillInfo();
		public NDrawInfo HeaderShadowInfo { get; } = new NDrawInfo();
		public NDrawInfo HeaderStrokeInfo { get; } = new NDrawInfo();
		public NDrawInfo ShadowInfo { get; } = new NDrawInfo();
		public Nevron.UI.NPadding ClientPadding { set { Padding = value.Padding; } }
		public override string Text { get { return HeaderItem == null ? "" : HeaderItem.Text; } set { } }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class NListBoxItem
	{
		private string _Text = "";
		internal NListBox Owner;

		public object Tag { get; set; }
		public int Index { get { return Owner == null ? -1 : Owner.Items.IndexOf(this); } }
		public string Text
		{
			get { return _Text; }
			set
			{
				_Text = value;
				int index = Index;
				if (index >= 0)
					Owner.RefreshItemText(index);
			}
		}
		public override string ToString() { return _Text; }
	}

	public class NListBox : ListBox
	{
		public NListBox() { Items = new NListBoxItemCollection(this); }
		public new NListBoxItemCollection Items { get; private set; }
		public object SelectedItemTag { get { return SelectedItem == null ? null : ((NListBoxItem)SelectedItem).Tag; } }
		public bool ShowFocusRect { get; set; }
		public bool UseCustomScrollBars { get; set; }
		internal ObjectCollection BaseItems { get { return base.Items; } }
		internal void RefreshItemText(int index) { RefreshItem(index); }
	}

	public class NListBoxItemCollection : System.Collections.IEnumerable
	{
		private readonly NListBox _Owner;

		internal NListBoxItemCollection(NListBox owner) { _Owner = owner; }
		public void Add(NListBoxItem item) { item.Owner = _Owner; _Owner.BaseItems.Add(item); }
		public void Clear() { _Owner.BaseItems.Clear(); }
		public int IndexOf(NListBoxItem item) { return _Owner.BaseItems.IndexOf(item); }
		public System.Collections.IEnumerator GetEnumerator() { return _Owner.BaseItems.GetEnumerator(); }
	}
}
