/*
 * Shows a fixed-size modal About box whose texts and layout come from the form's resources, with
 * the running assembly's version put into the version label; its one button closes it with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TcEventConfigurator2
{
	/// <summary>
	/// Modal dialog that shows the product name and the version of the running program.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label product;
		private System.Windows.Forms.Label version;
		private System.Windows.Forms.Button ok;

		public About()
		{
			// Has to come first: it creates the labels and loads the version label's text from the
			// resources, which the format call below reads.
			InitializeComponent();
			// The version label holds a format string with {0} for the assembly version.
			this.version.Text = string.Format(this.version.Text, typeof(About).Assembly.GetName().Version);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form-Designer generated code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.product = new System.Windows.Forms.Label();
            this.version = new System.Windows.Forms.Label();
            this.ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // product
            // 
            resources.ApplyResources(this.product, "product");
            this.product.Name = "product";
            // 
            // version
            // 
            resources.ApplyResources(this.version, "version");
            this.version.Name = "version";
            // 
            // ok
            // 
            resources.ApplyResources(this.ok, "ok");
            this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok.Name = "ok";
            this.ok.UseVisualStyleBackColor = true;
            // 
            // About
            // 
            this.AcceptButton = this.ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ok;
            this.Controls.Add(this.ok);
            this.Controls.Add(this.version);
            this.Controls.Add(this.product);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

		}

		#endregion
	}
}
