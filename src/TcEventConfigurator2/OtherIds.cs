/*
 * Dialog that edits the list of extra integer IDs of a COM event source. The combo box holds the
 * IDs, and each add or remove writes the whole list back to Source.OtherIDs. If Source throws, the
 * change to the combo box is undone and an "in use" message is shown. Source must be set before
 * the buttons are used, and update keeps the list and the Remove button disabled while the list is
 * empty.
 */
using System;
using System.Collections;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Privalix.TwinCAT.VS.Editors.EventConfigurationEditor;

namespace TcEventConfigurator2
{
	public class OtherIds : System.Windows.Forms.Form
	{
		public TCEVENTCONFIGLib.EvtCfgSource Source;
		private ResourceManager LocRM;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ComboBox otherlist;
        private System.Windows.Forms.Button rem;
		public  System.Windows.Forms.TextBox addtext;
		private System.Windows.Forms.Button add;
		private System.Windows.Forms.Button okay;

		public OtherIds()
		{
			InitializeComponent();
			LocRM = new ResourceManager("TcEventConfigurator2.MyStrings", typeof(Main1).Assembly);
		}

		private void add_Click(object sender, System.EventArgs e)
		{
			int id=0;
			try
			{
				id=Convert.ToInt32(addtext.Text);
			}
			catch(Exception)
			{
				ErrorMessageHandler.Show(LocRM.GetString("err_onlyint"));
				return;
			}
			// Rejects an ID already in the list: with 5 and 7 listed, "7" is refused, while "9" is
			// added and Source.OtherIDs becomes {5, 7, 9}.
			for(int i=0;i<otherlist.Items.Count;i++)
			{
				if(Convert.ToInt32(otherlist.Items[i])==id)
				{
					ErrorMessageHandler.Show(LocRM.GetString("err_alreadyadded"));
					return;
				}
			}
			otherlist.Items.Add(id);
			ArrayList al=new ArrayList();
			for (int i=0;i<otherlist.Items.Count;i++)
			{
				al.Add(otherlist.Items[i]);
			}
			try
			{
				Source.OtherIDs = (int[])al.ToArray(typeof(int));
				otherlist.SelectedIndex=otherlist.Items.Count-1;
				addtext.Text="";
			}
			catch(Exception)
			{
				// The item added above is the last one, so removing the last item undoes the add.
				otherlist.Items.RemoveAt(otherlist.Items.Count-1);
				otherlist.SelectedIndex=otherlist.Items.Count-1;
				ErrorMessageHandler.Show(LocRM.GetString("err_sourceinuse"));
			}
			update();
		}

		private void rem_Click(object sender, System.EventArgs e)
		{
			if (otherlist.SelectedIndex>=0)
			{
				int index=otherlist.SelectedIndex;
				// The removed item and its index are kept so that a rejected write can put it back
				// in the same place.
				object removed=otherlist.SelectedItem;
				otherlist.Items.RemoveAt(index);
				ArrayList al=new ArrayList();
				for (int i=0;i<otherlist.Items.Count;i++)
				{
					al.Add(otherlist.Items[i]);
				}
				try
				{
					Source.OtherIDs = (int[])al.ToArray(typeof(int));
				}
				catch(Exception)
				{
					// Puts the id back when Source rejects the new array, as add_Click does.
					otherlist.Items.Insert(index,removed);
					ErrorMessageHandler.Show(LocRM.GetString("err_sourceinuse"));
				}
				// The first item is selected afterwards, whether or not the write succeeded.
				if (otherlist.Items.Count>0)
				{
					otherlist.SelectedIndex=0;
				}
				update();
			}
		}

		private void okay_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void OtherIds_Load(object sender, System.EventArgs e)
		{
			update();
		}
		private void update()
		{
			// An empty list has nothing to pick or remove, so both controls are disabled.
			if ( otherlist.Items.Count==0)
			{
				otherlist.Enabled=false;
				rem.Enabled=false;
			}
			else
			{
				otherlist.Enabled=true;
				rem.Enabled=true;
			}
		}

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

		#region Windows Form-Designer generated code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OtherIds));
            this.otherlist = new System.Windows.Forms.ComboBox();
            this.rem = new System.Windows.Forms.Button();
            this.addtext = new System.Windows.Forms.TextBox();
            this.add = new System.Windows.Forms.Button();
            this.okay = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // otherlist
            // 
            resources.ApplyResources(this.otherlist, "otherlist");
            this.otherlist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.otherlist.FormattingEnabled = true;
            this.otherlist.Name = "otherlist";
            // 
            // rem
            // 
            resources.ApplyResources(this.rem, "rem");
            this.rem.Name = "rem";
            this.rem.UseVisualStyleBackColor = true;
            this.rem.Click += new System.EventHandler(this.rem_Click);
            // 
            // addtext
            // 
            resources.ApplyResources(this.addtext, "addtext");
            this.addtext.Name = "addtext";
            // 
            // add
            // 
            resources.ApplyResources(this.add, "add");
            this.add.Name = "add";
            this.add.UseVisualStyleBackColor = true;
            this.add.Click += new System.EventHandler(this.add_Click);
            // 
            // okay
            // 
            resources.ApplyResources(this.okay, "okay");
            this.okay.Name = "okay";
            this.okay.UseVisualStyleBackColor = true;
            this.okay.Click += new System.EventHandler(this.okay_Click);
            // 
            // OtherIds
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.okay);
            this.Controls.Add(this.add);
            this.Controls.Add(this.addtext);
            this.Controls.Add(this.rem);
            this.Controls.Add(this.otherlist);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OtherIds";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OtherIds_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

	}
}
