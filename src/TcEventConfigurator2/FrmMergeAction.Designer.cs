#pragma warning disable 1591

namespace TcEventConfigurator2
{
    partial class FrmMergeAction
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMergeAction));
            this.label1 = new System.Windows.Forms.Label();
            this.btnOverwrite = new System.Windows.Forms.Button();
            this.btnMerge = new System.Windows.Forms.Button();
            this.btnSkip = new System.Windows.Forms.Button();
            this.checkAlways = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // btnOverwrite
            // 
            this.btnOverwrite.AccessibleDescription = null;
            this.btnOverwrite.AccessibleName = null;
            resources.ApplyResources(this.btnOverwrite, "btnOverwrite");
            this.btnOverwrite.BackgroundImage = null;
            this.btnOverwrite.Font = null;
            this.btnOverwrite.Name = "btnOverwrite";
            this.btnOverwrite.UseVisualStyleBackColor = true;
            this.btnOverwrite.Click += new System.EventHandler(this.btnOverwrite_Click);
            // 
            // btnMerge
            // 
            this.btnMerge.AccessibleDescription = null;
            this.btnMerge.AccessibleName = null;
            resources.ApplyResources(this.btnMerge, "btnMerge");
            this.btnMerge.BackgroundImage = null;
            this.btnMerge.Font = null;
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.UseVisualStyleBackColor = true;
            this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
            // 
            // btnSkip
            // 
            this.btnSkip.AccessibleDescription = null;
            this.btnSkip.AccessibleName = null;
            resources.ApplyResources(this.btnSkip, "btnSkip");
            this.btnSkip.BackgroundImage = null;
            this.btnSkip.Font = null;
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // 
            // checkAlways
            // 
            this.checkAlways.AccessibleDescription = null;
            this.checkAlways.AccessibleName = null;
            resources.ApplyResources(this.checkAlways, "checkAlways");
            this.checkAlways.BackgroundImage = null;
            this.checkAlways.Font = null;
            this.checkAlways.Name = "checkAlways";
            this.checkAlways.UseVisualStyleBackColor = true;
            this.checkAlways.CheckedChanged += new System.EventHandler(this.checkAlways_CheckedChanged);
            // 
            // FrmMergeAction
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.checkAlways);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnMerge);
            this.Controls.Add(this.btnOverwrite);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.Icon = null;
            this.Name = "FrmMergeAction";
            this.Load += new System.EventHandler(this.FrmMergeAction_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOverwrite;
        private System.Windows.Forms.Button btnMerge;
        private System.Windows.Forms.Button btnSkip;
        private System.Windows.Forms.CheckBox checkAlways;
    }
}
