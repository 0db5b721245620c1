/*
 * Dialog that asks for a message text and a language ID picked from a combo box of "id - name"
 * entries, and returns them in sMessage and sLangId. The four languages sit in a static
 * NameValueCollection that all instances share, built by init on first use. Minimal mode hides the
 * message box and moves the remaining controls up to the top row.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using EF;

namespace TcEventConfigurator2
{
	public class LangId : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox text;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.ComboBox langbox;
		private ResourceManager LocRM;

		public string  sMessage;
		public int     sLangId;
		public int     id;
		private static NameValueCollection nv=null;
		private static  bool init_done=false;
		private bool   minimal=false;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LangId));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.text = new System.Windows.Forms.TextBox();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.langbox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // text
            // 
            resources.ApplyResources(this.text, "text");
            this.text.Name = "text";
            this.text.KeyDown += new System.Windows.Forms.KeyEventHandler(this.text_KeyDown);
            // 
            // ok
            // 
            resources.ApplyResources(this.ok, "ok");
            this.ok.Name = "ok";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            resources.ApplyResources(this.cancel, "cancel");
            this.cancel.Name = "cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // langbox
            // 
            resources.ApplyResources(this.langbox, "langbox");
            this.langbox.FormattingEnabled = true;
            this.langbox.Name = "langbox";
            this.langbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.langbox_KeyDown);
            // 
            // LangId
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.langbox);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.text);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LangId";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LangId_KeyDown);
            this.Load += new System.EventHandler(this.LangId_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		public LangId()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Reads the language ID from a list-view column key such as "1033". A key that is not a
		/// number gives id 0.
		/// </summary>
		public LangId(string columnname)
		{
			// This constructor skips InitializeComponent, so the instance only carries id and has
			// no controls.
			try
			{
				id=Convert.ToInt32(columnname);
			}
			catch(Exception){id=0;}
		}
		public LangId(bool minimal)
		{
			this.minimal=minimal;
			InitializeComponent();
		}

		private void LangId_Load(object sender, System.EventArgs e)
		{
			LocRM = new ResourceManager("TcEventConfigurator2.MyStrings", typeof(Main1).Assembly);
			langbox.Items.AddRange(LangId.GetLangBox().ToArray());
			langbox.SelectedIndex=(langbox.Items.Count>0)?0:-1;
			LangId.init();
			if (minimal)
			{
				label1.Hide();
				text.Hide();

				// Shrinks the form and moves the label, combo box and buttons up to the top row at
				// y = 9.
				this.Height=57;
				label2.Location=new System.Drawing.Point(label2.Location.X,9);

				langbox.Location=new System.Drawing.Point(langbox.Location.X,9);
				ok.Location=new System.Drawing.Point(ok.Location.X,9);
				cancel.Location=new System.Drawing.Point(cancel.Location.X,9);
			}
		}
		public static void init()
		{
			nv=new NameValueCollection();
			// NameValueCollection keeps insertion order, so the combo box lists the languages in
			// this order.
			nv.Add("1031","German");
			nv.Add("1033","English");
			nv.Add("1036","French");
			nv.Add("1040","Italian");
			init_done=true;
		}
		public static string GetLangName(string LangId)
		{
			if (!init_done){init();}
			try
			{
				// For a key not in the table the indexer returns null rather than throwing, so
				// callers can receive null as well as an empty string.
				return nv[LangId];
			}
			catch(Exception){return "";}
		}
		public static ArrayList GetLangBox()
		{
			if (!init_done){init();}
			ArrayList ret=new ArrayList();
			for(int i=0;i<nv.Count;i++)
			{
				// Builds entries such as "1033 - English"; ok_Click reads the number back from the
				// first word.
				ret.Add(nv.Keys[i]+" - "+nv[i]);
			}
			return ret;
		}
		
		private void ok_Click(object sender, System.EventArgs e)
		{
			sMessage=text.Text;
			string lang=langbox.Text;
			// The first space-separated word is parsed, so "1033 - English" and a typed "1033"
			// both give 1033; empty text leaves no word, tmp[0] throws and the error message is
			// shown.
			ArrayList tmp=EF.func.explode(" ",lang);
			bool ok=true;
			try
			{
				sLangId=Convert.ToInt32(tmp[0]);
			}
			catch(Exception){ok=false;}
			if(!ok)
			{Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langnoint"));return;}

			// Setting DialogResult closes the modal dialog; after a parse error the method returns
			// before this point and the dialog stays open.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void LangId_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Pressing Enter in the form, the text box or the combo box runs the same OK path.
			if (e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				ok_Click(this,new System.EventArgs());
			}
		}
		private void text_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				ok_Click(this,new System.EventArgs());
			}
		}
		private void langbox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Enter)
			{
				ok_Click(this,new System.EventArgs());
			}
		}
	}
}
