/*
 * Shows a dialog listing one instance of each of seven rename action types, so the user can pick
 * one and edit its settings in a property grid. Clicking a list item makes that item's action the
 * actionSelected field and shows it in the grid. OK closes the dialog with actionSelected as it
 * stands, while Cancel clears it first. Before showing the dialog, a caller can pass an existing
 * action to Assign so that its clone takes the matching list slot and is preselected.
 * SetCultureDependencies relabels the form and every listed action from a ResourceManager.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using Nevron.UI;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Actions;

namespace InnoRename
{
	/// <summary>
	/// Summary description for FEditAction.
	/// </summary>
	public class FEditAction : Nevron.UI.WinForm.Controls.NForm
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private Nevron.UI.WinForm.Controls.NButton nButtonCancel;
        private Nevron.UI.WinForm.Controls.NButton nButtonOK;
        private System.Windows.Forms.Panel panel2;

        private Nevron.UI.WinForm.Controls.NGroupBoxEx nGroupBoxEx1;
        private System.Windows.Forms.PropertyGrid propertyGridAction;

        private Nevron.UI.WinForm.Controls.NGroupBoxEx nGroupBoxEx4;
        private Nevron.UI.WinForm.Controls.NListBox nListBoxActions;

        /// <summary>
        /// The action the dialog hands back. It is null until a list item is clicked or the form is
        /// activated, and Cancel resets it to null.
        /// </summary>
        public BaseAction actionSelected;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEditAction));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.nButtonOK = new Nevron.UI.WinForm.Controls.NButton();
			this.nButtonCancel = new Nevron.UI.WinForm.Controls.NButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.nGroupBoxEx1 = new Nevron.UI.WinForm.Controls.NGroupBoxEx();
			this.propertyGridAction = new System.Windows.Forms.PropertyGrid();
			this.nGroupBoxEx4 = new Nevron.UI.WinForm.Controls.NGroupBoxEx();
			this.nListBoxActions = new Nevron.UI.WinForm.Controls.NListBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nGroupBoxEx1)).BeginInit();
			this.nGroupBoxEx1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nGroupBoxEx4)).BeginInit();
			this.nGroupBoxEx4.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, -1);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(180, 95);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 8;
			this.pictureBox1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.nButtonOK);
			this.panel1.Controls.Add(this.nButtonCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 442);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(654, 45);
			this.panel1.TabIndex = 13;
			// 
			// nButtonOK
			// 
			this.nButtonOK.ButtonProperties.ImageSize = new System.Drawing.Size(30, 30);
			this.nButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nButtonOK.Location = new System.Drawing.Point(204, 12);
			this.nButtonOK.Name = "nButtonOK";
			this.nButtonOK.Size = new System.Drawing.Size(79, 21);
			this.nButtonOK.TabIndex = 11;
			this.nButtonOK.Text = "OK";
			this.nButtonOK.UseVisualStyleBackColor = false;
			this.nButtonOK.Click += new System.EventHandler(this.nButtonOK_Click);
			// 
			// nButtonCancel
			// 
			this.nButtonCancel.ButtonProperties.ImageSize = new System.Drawing.Size(30, 30);
			this.nButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nButtonCancel.Location = new System.Drawing.Point(371, 12);
			this.nButtonCancel.Name = "nButtonCancel";
			this.nButtonCancel.Size = new System.Drawing.Size(79, 21);
			this.nButtonCancel.TabIndex = 12;
			this.nButtonCancel.Text = "Cancel";
			this.nButtonCancel.UseVisualStyleBackColor = false;
			this.nButtonCancel.Click += new System.EventHandler(this.nButtonCancel_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.nGroupBoxEx1);
			this.panel2.Controls.Add(this.nGroupBoxEx4);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 100);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(654, 342);
			this.panel2.TabIndex = 14;
			// 
			// nGroupBoxEx1
			// 
			this.nGroupBoxEx1.Controls.Add(this.propertyGridAction);
			this.nGroupBoxEx1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nGroupBoxEx1.FillInfo.Color = System.Drawing.Color.White;
			this.nGroupBoxEx1.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Color;
			this.nGroupBoxEx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nGroupBoxEx1.HeaderItem.ClipText = true;
			this.nGroupBoxEx1.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(0F, 0F);
			this.nGroupBoxEx1.HeaderItem.ImageSizeMode = Nevron.UI.ImageSizeMode.None;
			this.nGroupBoxEx1.HeaderItem.Padding = new Nevron.UI.NPadding(6, 0, 0, 0);
			this.nGroupBoxEx1.HeaderItem.Text = "Action Parameters";
			this.nGroupBoxEx1.HeaderShadowInfo.Draw = false;
			this.nGroupBoxEx1.HeaderStrokeInfo.Draw = false;
			this.nGroupBoxEx1.HeaderStrokeInfo.Rounding = 4;
			this.nGroupBoxEx1.Location = new System.Drawing.Point(208, 0);
			this.nGroupBoxEx1.Name = "nGroupBoxEx1";
			this.nGroupBoxEx1.ShadowInfo.Draw = false;
			this.nGroupBoxEx1.Size = new System.Drawing.Size(446, 342);
			this.nGroupBoxEx1.TabIndex = 14;
			this.nGroupBoxEx1.Text = "nGroupBoxEx1";
			// 
			// propertyGridAction
			// 
			this.propertyGridAction.BackColor = System.Drawing.Color.White;
			this.propertyGridAction.CommandsBackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(253)), ((System.Byte)(228)));
			this.propertyGridAction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridAction.HelpBackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.propertyGridAction.HelpForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.propertyGridAction.LineColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.propertyGridAction.Location = new System.Drawing.Point(1, 23);
			this.propertyGridAction.Name = "propertyGridAction";
			this.propertyGridAction.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.propertyGridAction.Size = new System.Drawing.Size(444, 318);
			this.propertyGridAction.TabIndex = 11;
			this.propertyGridAction.ToolbarVisible = false;
			this.propertyGridAction.ViewBackColor = System.Drawing.Color.FromArgb(((System.Byte)(245)), ((System.Byte)(245)), ((System.Byte)(245)));
			this.propertyGridAction.ViewForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.propertyGridAction.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridAction_PropertyValueChanged);
			// 
			// nGroupBoxEx4
			// 
			this.nGroupBoxEx4.ClientPadding = new Nevron.UI.NPadding(3);
			this.nGroupBoxEx4.Controls.Add(this.nListBoxActions);
			this.nGroupBoxEx4.Dock = System.Windows.Forms.DockStyle.Left;
			this.nGroupBoxEx4.FillInfo.Color = System.Drawing.Color.White;
			this.nGroupBoxEx4.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Color;
			this.nGroupBoxEx4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nGroupBoxEx4.HeaderItem.ClipText = true;
			this.nGroupBoxEx4.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(0F, 0F);
			this.nGroupBoxEx4.HeaderItem.ImageSizeMode = Nevron.UI.ImageSizeMode.None;
			this.nGroupBoxEx4.HeaderItem.Padding = new Nevron.UI.NPadding(6, 0, 0, 0);
			this.nGroupBoxEx4.HeaderItem.Text = "Action List";
			this.nGroupBoxEx4.HeaderShadowInfo.Draw = false;
			this.nGroupBoxEx4.HeaderStrokeInfo.Draw = false;
			this.nGroupBoxEx4.HeaderStrokeInfo.Rounding = 4;
			this.nGroupBoxEx4.Location = new System.Drawing.Point(0, 0);
			this.nGroupBoxEx4.Name = "nGroupBoxEx4";
			this.nGroupBoxEx4.ShadowInfo.Draw = false;
			this.nGroupBoxEx4.Size = new System.Drawing.Size(208, 342);
			this.nGroupBoxEx4.TabIndex = 8;
			this.nGroupBoxEx4.Text = "nGroupBoxEx4";
			// 
			// nListBoxActions
			// 
			this.nListBoxActions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nListBoxActions.ItemHeight = 18;
			this.nListBoxActions.Location = new System.Drawing.Point(4, 26);
			this.nListBoxActions.Name = "nListBoxActions";
			this.nListBoxActions.ShowFocusRect = true;
			this.nListBoxActions.Size = new System.Drawing.Size(200, 310);
			this.nListBoxActions.TabIndex = 4;
			this.nListBoxActions.UseCustomScrollBars = false;
			this.nListBoxActions.Click += new System.EventHandler(this.nListBoxActions_Click);
			// 
			// FEditAction
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(654, 487);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "FEditAction";
			this.Padding = new System.Windows.Forms.Padding(0, 100, 0, 0);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Action";
			this.Activated += new System.EventHandler(this.FEditAction_Activated);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FEditAction_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nGroupBoxEx1)).EndInit();
			this.nGroupBoxEx1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nGroupBoxEx4)).EndInit();
			this.nGroupBoxEx4.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public FEditAction()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Init();

            actionSelected = null;
            propertyGridAction.SelectedObject = actionSelected;

            // MAKE PICTUREBOX IMAGES TRANSPARENT
            Bitmap bmp = new Bitmap(this.pictureBox1.Image);
            // Whatever colour is at pixel (1,1) of the image becomes transparent throughout the
            // copied bitmap.
            bmp.MakeTransparent(bmp.GetPixel(1,1));
            pictureBox1.Image = bmp;
		}


		private void  Init()
		{
            // List order follows call order. Each type name must resolve to a BaseAction subclass,
            // or the dialog fails to construct.
            CreateActionInstance("Actions.ActionChangeCase");
            CreateActionInstance("Actions.ActionInsert");
            CreateActionInstance("Actions.ActionDelete");
            CreateActionInstance("Actions.ActionRenameFromFile");
            CreateActionInstance("Actions.ActionInsertFromMP3Tag");
            CreateActionInstance("Actions.ActionInsertFromPictureEXIFTag");
            CreateActionInstance("Actions.ActionClean");
        }

		private void  CreateActionInstance(string ClassName)
		{
			System.Runtime.Remoting.ObjectHandle hand;
            // A null assembly name makes Activator search the executing assembly for the type, and
            // it returns an ObjectHandle rather than the object itself.
            hand = Activator.CreateInstance(null, ClassName);
			// Unwrap yields the new instance. The cast throws if the type does not derive from
			// BaseAction.
			BaseAction Act = (BaseAction) hand.Unwrap();

			NListBoxItem item = new NListBoxItem();
			item.Text = Act.propDisplayName;
			item.Tag = Act;
			nListBoxActions.Items.Add(item);
		}

        private void nListBoxActions_Click(object sender, EventArgs e)
        {
            // Reads the tag of whichever item is selected, so the grid edits the same object
            // stored in the list.
            actionSelected = (BaseAction)nListBoxActions.SelectedItemTag;
            propertyGridAction.SelectedObject = actionSelected;
        }
     
		private void nButtonCancel_Click(object sender, System.EventArgs e)
		{
            // Clearing here lets callers tell a cancelled dialog apart from an OK one by
            // actionSelected alone.
            actionSelected = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void nButtonOK_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void propertyGridAction_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Refreshing redraws the whole grid, so other properties that an edit affects show
            // their new values.
            propertyGridAction.Refresh();
        }


        public void Assign(BaseAction action)
        {
            BaseAction act;
            foreach (NListBoxItem item in nListBoxActions.Items)
            {
                act = (BaseAction)item.Tag;
                // Matches by class name, and only the first match is replaced; if no item matches,
                // the list and selection stay unchanged. The action argument must not be null.
                if ( act.GetClassName() == action.GetClassName() )
                {
                    // The list now holds what Clone returns instead of the caller's object, and
                    // grid edits go to that instance.
                    item.Tag = action.Clone();
                    nListBoxActions.SelectedIndex = item.Index;
                    break;
                }
            }
        }

        private void FEditAction_Activated(object sender, System.EventArgs e)
        {
            // Re-runs the click logic on activation, so an item preselected by Assign shows up in
            // the grid without a click.
            nListBoxActions_Click(sender, null);
        }

        private void FEditAction_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set in the designer code, so these keys reach the form even while a
            // child control has focus.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Escape: // esc
                    nButtonCancel_Click(sender, null);
                    break;
                case System.Windows.Forms.Keys.Enter: // enter
                    nButtonOK_Click(sender, null);
                    break;
            }
        }

        public void SetCultureDependencies(ResourceManager rm, CultureInfo cult)
        {
            this.Text = rm.GetString("txtIDFEditAction", cult);
            this.nGroupBoxEx4.HeaderItem.Text = rm.GetString("txtIDFormEditAction.nGroupBoxEx4..HeaderItem", cult);
            this.nGroupBoxEx1.HeaderItem.Text = rm.GetString("txtIDFormEditAction.nGroupBoxEx1.HeaderItem", cult);
            this.nButtonOK.Text = rm.GetString("txtIDFormEditAction.nButtonOK", cult);
            this.nButtonCancel.Text = rm.GetString("txtIDFormEditAction.nButtonCancel", cult);

            BaseAction act;
            foreach (NListBoxItem item in nListBoxActions.Items)
            {
                act = (BaseAction)item.Tag;
                // Each action updates its own texts first, so the item text below picks up the
                // translated display name.
                act.SetCultureDependencies(rm, cult);

                item.Text = act.propDisplayName;
            }

        }
    }
}
