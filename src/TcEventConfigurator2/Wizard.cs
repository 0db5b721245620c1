/*
 * A wizard dialog that collects a source id, an event id, a list of language ids, and one message
 * per language. For a new source it also collects a source name per language. It returns these
 * values in public result fields. The caller fills SourceList, SourceIDs and MaxEventid before
 * showing the form. Wizard_Load then loads the language entries, hides the inner pages and reads a
 * per-user registry flag. The Next button moves from the welcome view through page2, page3 and
 * page4, checking each page with errorcheck and building the per-language rows with create_fields.
 * On the last page, create copies the input into rLangIds, rMessages and rSourceNames.
 * message_add_LangId_Click runs in two modes: with a bool sender it only validates, and with any
 * other sender it performs a real add.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;
using System.Collections.Specialized;

using System.Text;
using EF;

namespace TcEventConfigurator2
{
	public class Wizard : System.Windows.Forms.Form
    {
        #region Controls, Variables

        /// <summary>
        /// Each result array has 50 slots. Slot i matches the i-th entry of message_language_list,
        /// and create clears all 50 slots before filling them. Because message_add_LangId_Click
        /// caps the list at 15 entries, only the first slots are ever filled.
        /// </summary>
        public int[] rLangIds = new int[50];
        public string[] rMessages = new string[50];
        public string[] rSourceNames = new string[50];
        /// <summary>
        /// errorcheck(0) sets rSourceId and errorcheck(1) sets rEventId. create sets rMessageCount.
        /// </summary>
        public int rSourceId;
        public int rEventId;
        public int rMessageCount;

        /// <summary>
        /// Holds ids of existing sources in the same order as the SourceList items. errorcheck
        /// reads it by SourceList.SelectedIndex and scans it for duplicates when a new source id is
        /// typed.
        /// </summary>
        public System.Collections.ArrayList SourceIDs = new System.Collections.ArrayList();
        /// <summary>
        /// Maps a language id's text (the first word of a language entry) to the third word of that
        /// entry. create_fields uses it to label each row.
        /// </summary>
        private System.Collections.Specialized.NameValueCollection LangNames = new System.Collections.Specialized.NameValueCollection();

        /// <summary>
        /// Controls for the per-language rows that create_fields builds. Only the first
        /// message_language_list.Items.Count slots are used.
        /// </summary>
        private Label[] LangIdArr = new Label[50];
        private Label[] SourceTextArr = new Label[50];
        private TextBox[] SourceNameArr = new TextBox[50];
        private TextBox[] MessageArr = new TextBox[50];
        public string TcPath;
        private ResourceManager LocRM;

        private int MaxIndex = 1;
        /// <summary>
        /// Index of the "other" entry, which Wizard_Load appends last to message_LangId. Selecting
        /// it switches id entry to the free-text box.
        /// </summary>
        private int other_index = 0;
		/// <summary>
		/// Becomes true once a key is pressed in any message box. While it is true, create_fields
		/// keeps the existing rows, and delete_warning asks before any language list change resets
		/// it.
		/// </summary>
		private bool FieldsCreated = false;
		private bool DisableTabEvent = false;
        private int CurrentIndex = 0;
        private int LangId = 0;
		/// <summary>
		/// True in new-source mode. It adds the source-name column in create_fields and makes those
		/// names required in create.
		/// </summary>
		private bool EnableSourcename = false;
        /// <summary>
        /// Set by the caller. It is the starting event id shown when an existing source is chosen.
        /// </summary>
        public int MaxEventid = 0;

        #endregion

        #region WindowsForm Designer
		private System.Windows.Forms.Panel page1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel page2;
		private System.Windows.Forms.Label label6;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label m_subtitleLabel;
		protected System.Windows.Forms.GroupBox m_separator;
		protected System.Windows.Forms.GroupBox m_headerSeparator;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label m_titleLabel;
		protected System.Windows.Forms.Panel m_headerPanel;
		protected System.Windows.Forms.PictureBox m_watermarkPicture;
		protected System.Windows.Forms.Button m_cancelButton;
		protected System.Windows.Forms.Button m_nextButton;
		protected System.Windows.Forms.Button m_backButton;
		private System.Windows.Forms.Panel page3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel page4;
		private System.Windows.Forms.ListBox message_language_list;
		private System.Windows.Forms.Button message_remove_LangId;
		private System.Windows.Forms.Button message_add_LangId;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox eventid;
		private System.Windows.Forms.ComboBox message_LangId;
        private System.Windows.Forms.TextBox message_LangId_other;
		public System.Windows.Forms.ComboBox SourceList;
		private System.Windows.Forms.CheckBox show_on_startup;
		public System.Windows.Forms.TextBox SourceId;
        private Panel panel1;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        protected System.Windows.Forms.GroupBox groupBox1;
        protected System.Windows.Forms.GroupBox groupBox2;
        private GroupBox groupBox3;
        private RadioButton select_source;
        private RadioButton new_source;
        protected Label label12;
        private Label label13;
        protected Label label8;
        protected Label label7;
        protected Panel panel2;
        protected Panel panel3;
        private Label label14;
        private Label warning;
		private System.ComponentModel.Container components;
		public Wizard()
		{
            // Only builds the controls. Data setup waits for Wizard_Load, so the caller can fill
            // the public fields between construction and showing the form.
            InitializeComponent();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.page1 = new System.Windows.Forms.Panel();
            this.page4 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.page3 = new System.Windows.Forms.Panel();
            this.warning = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.message_language_list = new System.Windows.Forms.ListBox();
            this.message_remove_LangId = new System.Windows.Forms.Button();
            this.message_add_LangId = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.eventid = new System.Windows.Forms.TextBox();
            this.message_LangId = new System.Windows.Forms.ComboBox();
            this.message_LangId_other = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.page2 = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_subtitleLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_headerSeparator = new System.Windows.Forms.GroupBox();
            this.m_headerPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SourceId = new System.Windows.Forms.TextBox();
            this.select_source = new System.Windows.Forms.RadioButton();
            this.SourceList = new System.Windows.Forms.ComboBox();
            this.new_source = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_backButton = new System.Windows.Forms.Button();
            this.m_nextButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_separator = new System.Windows.Forms.GroupBox();
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.m_watermarkPicture = new System.Windows.Forms.PictureBox();
            this.show_on_startup = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.page1.SuspendLayout();
            this.page4.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.page3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.page2.SuspendLayout();
            this.m_headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_watermarkPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // page1
            // 
            resources.ApplyResources(this.page1, "page1");
            this.page1.BackColor = System.Drawing.Color.White;
            this.page1.Controls.Add(this.page4);
            this.page1.Controls.Add(this.page3);
            this.page1.Controls.Add(this.page2);
            this.page1.Controls.Add(this.label3);
            this.page1.Controls.Add(this.label1);
            this.page1.Controls.Add(this.panel1);
            this.page1.Controls.Add(this.m_titleLabel);
            this.page1.Controls.Add(this.m_watermarkPicture);
            this.page1.Controls.Add(this.show_on_startup);
            this.page1.Controls.Add(this.label6);
            this.page1.Controls.Add(this.label5);
            this.page1.Name = "page1";
            // 
            // page4
            // 
            resources.ApplyResources(this.page4, "page4");
            this.page4.BackColor = System.Drawing.SystemColors.Control;
            this.page4.Controls.Add(this.groupBox3);
            this.page4.Controls.Add(this.groupBox2);
            this.page4.Controls.Add(this.label12);
            this.page4.Controls.Add(this.label13);
            this.page4.Controls.Add(this.panel3);
            this.page4.Name = "page4";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.BackColor = System.Drawing.Color.White;
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BackColor = System.Drawing.Color.White;
            this.label13.Name = "label13";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.pictureBox3);
            this.panel3.Name = "panel3";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // page3
            // 
            resources.ApplyResources(this.page3, "page3");
            this.page3.BackColor = System.Drawing.SystemColors.Control;
            this.page3.Controls.Add(this.warning);
            this.page3.Controls.Add(this.panel2);
            this.page3.Controls.Add(this.label11);
            this.page3.Controls.Add(this.label9);
            this.page3.Controls.Add(this.message_language_list);
            this.page3.Controls.Add(this.message_remove_LangId);
            this.page3.Controls.Add(this.message_add_LangId);
            this.page3.Controls.Add(this.label10);
            this.page3.Controls.Add(this.eventid);
            this.page3.Controls.Add(this.message_LangId);
            this.page3.Controls.Add(this.message_LangId_other);
            this.page3.Controls.Add(this.groupBox1);
            this.page3.Name = "page3";
            // 
            // warning
            // 
            resources.ApplyResources(this.warning, "warning");
            this.warning.Name = "warning";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Name = "panel2";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Name = "label8";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // message_language_list
            // 
            resources.ApplyResources(this.message_language_list, "message_language_list");
            this.message_language_list.Items.AddRange(new object[] {
            resources.GetString("message_language_list.Items")});
            this.message_language_list.Name = "message_language_list";
            this.message_language_list.SelectedIndexChanged += new System.EventHandler(this.message_language_list_SelectedIndexChanged);
            // 
            // message_remove_LangId
            // 
            resources.ApplyResources(this.message_remove_LangId, "message_remove_LangId");
            this.message_remove_LangId.Name = "message_remove_LangId";
            this.message_remove_LangId.Click += new System.EventHandler(this.message_remove_LangId_Click);
            // 
            // message_add_LangId
            // 
            resources.ApplyResources(this.message_add_LangId, "message_add_LangId");
            this.message_add_LangId.Name = "message_add_LangId";
            this.message_add_LangId.Click += new System.EventHandler(this.message_add_LangId_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // eventid
            // 
            resources.ApplyResources(this.eventid, "eventid");
            this.eventid.Name = "eventid";
            // 
            // message_LangId
            // 
            resources.ApplyResources(this.message_LangId, "message_LangId");
            this.message_LangId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.message_LangId.Name = "message_LangId";
            this.message_LangId.SelectedIndexChanged += new System.EventHandler(this.message_LangId_SelectedIndexChanged);
            // 
            // message_LangId_other
            // 
            resources.ApplyResources(this.message_LangId_other, "message_LangId_other");
            this.message_LangId_other.Name = "message_LangId_other";
            this.message_LangId_other.TabStop = false;
            this.message_LangId_other.KeyUp += new System.Windows.Forms.KeyEventHandler(this.message_LangId_other_KeyUp);
            this.message_LangId_other.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.message_LangId_other_KeyPress);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // page2
            // 
            resources.ApplyResources(this.page2, "page2");
            this.page2.BackColor = System.Drawing.SystemColors.Control;
            this.page2.Controls.Add(this.label14);
            this.page2.Controls.Add(this.label4);
            this.page2.Controls.Add(this.m_subtitleLabel);
            this.page2.Controls.Add(this.label2);
            this.page2.Controls.Add(this.m_headerSeparator);
            this.page2.Controls.Add(this.m_headerPanel);
            this.page2.Controls.Add(this.SourceId);
            this.page2.Controls.Add(this.select_source);
            this.page2.Controls.Add(this.SourceList);
            this.page2.Controls.Add(this.new_source);
            this.page2.Name = "page2";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_subtitleLabel
            // 
            resources.ApplyResources(this.m_subtitleLabel, "m_subtitleLabel");
            this.m_subtitleLabel.BackColor = System.Drawing.Color.White;
            this.m_subtitleLabel.Name = "m_subtitleLabel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            // 
            // m_headerSeparator
            // 
            resources.ApplyResources(this.m_headerSeparator, "m_headerSeparator");
            this.m_headerSeparator.Name = "m_headerSeparator";
            this.m_headerSeparator.TabStop = false;
            // 
            // m_headerPanel
            // 
            resources.ApplyResources(this.m_headerPanel, "m_headerPanel");
            this.m_headerPanel.BackColor = System.Drawing.Color.White;
            this.m_headerPanel.Controls.Add(this.pictureBox1);
            this.m_headerPanel.Name = "m_headerPanel";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SourceId
            // 
            resources.ApplyResources(this.SourceId, "SourceId");
            this.SourceId.Name = "SourceId";
            this.SourceId.TextChanged += new System.EventHandler(this.SourceId_TextChanged);
            // 
            // select_source
            // 
            resources.ApplyResources(this.select_source, "select_source");
            this.select_source.Checked = true;
            this.select_source.Name = "select_source";
            this.select_source.TabStop = true;
            this.select_source.CheckedChanged += new System.EventHandler(this.select_source_CheckedChanged);
            // 
            // SourceList
            // 
            resources.ApplyResources(this.SourceList, "SourceList");
            this.SourceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SourceList.Name = "SourceList";
            // 
            // new_source
            // 
            resources.ApplyResources(this.new_source, "new_source");
            this.new_source.Name = "new_source";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.m_backButton);
            this.panel1.Controls.Add(this.m_nextButton);
            this.panel1.Controls.Add(this.m_cancelButton);
            this.panel1.Controls.Add(this.m_separator);
            this.panel1.Name = "panel1";
            // 
            // m_backButton
            // 
            resources.ApplyResources(this.m_backButton, "m_backButton");
            this.m_backButton.Name = "m_backButton";
            this.m_backButton.Click += new System.EventHandler(this.m_backButton_Click);
            // 
            // m_nextButton
            // 
            resources.ApplyResources(this.m_nextButton, "m_nextButton");
            this.m_nextButton.Name = "m_nextButton";
            this.m_nextButton.Click += new System.EventHandler(this.m_nextButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_separator
            // 
            resources.ApplyResources(this.m_separator, "m_separator");
            this.m_separator.Name = "m_separator";
            this.m_separator.TabStop = false;
            // 
            // m_titleLabel
            // 
            resources.ApplyResources(this.m_titleLabel, "m_titleLabel");
            this.m_titleLabel.BackColor = System.Drawing.Color.White;
            this.m_titleLabel.Name = "m_titleLabel";
            // 
            // m_watermarkPicture
            // 
            resources.ApplyResources(this.m_watermarkPicture, "m_watermarkPicture");
            this.m_watermarkPicture.BackColor = System.Drawing.Color.White;
            this.m_watermarkPicture.Name = "m_watermarkPicture";
            this.m_watermarkPicture.TabStop = false;
            // 
            // show_on_startup
            // 
            resources.ApplyResources(this.show_on_startup, "show_on_startup");
            this.show_on_startup.Checked = true;
            this.show_on_startup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.show_on_startup.Name = "show_on_startup";
            this.show_on_startup.CheckedChanged += new System.EventHandler(this.show_on_startup_CheckedChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // Wizard
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.page1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Wizard";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Wizard_Load);
            this.page1.ResumeLayout(false);
            this.page4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.page3.ResumeLayout(false);
            this.page3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.page2.ResumeLayout(false);
            this.page2.PerformLayout();
            this.m_headerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_watermarkPicture)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
        #endregion

        #region Dialog management
        /// <summary>
        /// page2 to page4 are children of page1 and lie on top of it. Which of them is visible
        /// therefore decides the step, and when none is visible the welcome view is showing. Only
        /// page2 and page3 produce an error string, and it is shown after the branch.
        /// </summary>
        private void m_nextButton_Click(object sender, System.EventArgs e)
        {
            string err = "";
            if (page2.Visible)
            {
                err = errorcheck(0);
                if (err.Length == 0)
                {
                    page2.Hide();
                    page3.Show();
                }
            }
            else if (page3.Visible)
            {
                err = errorcheck(1);
                if (err.Length == 0)
                {
                    page3.Hide();
                    page4.Show();
                    // Runs after page4 is shown. The row controls are built from the language list
                    // confirmed on page3.
                    create_fields();
                    m_nextButton.Text = LocRM.GetString("finish");
                }
            }
            else if (page4.Visible)
            { 
                // create sets DialogResult to OK only when every row is filled in, which closes a
                // modally shown form. Otherwise the wizard stays on page4.
                create();
            }
            else
            {
                m_backButton.Enabled = true;
                page2.Show();
            }
            if (err.Length > 0)
            {
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(err);
            }
            return;
        }

        private void m_backButton_Click(object sender, System.EventArgs e)
        {
            // From page2, going back means hiding it to reveal the welcome view beneath, where
            // there is nothing earlier to go to.
            if (page2.Visible)
            {
                m_backButton.Enabled = false;
                page2.Hide();
            }
            else if (page3.Visible)
            {
                page3.Hide();
                page2.Show();
            }
            else if (page4.Visible)
            {
                m_nextButton.Text = LocRM.GetString("next");
                page4.Hide();
                page3.Show();
            }
            return;
        }

        private void m_cancelButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion

		private void Wizard_Load(object sender, System.EventArgs e)
		{
            // LocRM must be set before the SelectedIndex assignment further down. That assignment
            // fires a handler that reads localized strings.
            LocRM = new System.Resources.ResourceManager("TcEventConfigurator2.MyStrings", typeof(Main1).Assembly);
            //Database with language-ids
            message_LangId.Items.AddRange(TcEventConfigurator2.LangId.GetLangBox().ToArray());

            //read all language-ids in a hashtable
            int i;
            ArrayList templist;
            for (i = 0; i < message_LangId.Items.Count; i++)
            {
                // Splits each entry on spaces and keeps the first word as the id key and the third
                // word as its name. For example, an entry "A - B" stores key "A" with value "B".
                templist = func.explode(" ", message_LangId.Items[i].ToString());
            	LangNames.Add(templist[0].ToString(), templist[2].ToString());
            }
            //"Other" is the last one!
            message_LangId.Items.Add(LocRM.GetString("other"));
            other_index = (message_LangId.Items.Count - 1);
            // When no language entries were loaded, "other" is the only item, so the free-entry
            // box is enabled directly.
            if (other_index == 0)
            {
                message_LangId_other.Enabled = true;
            }
            //set all dockstyles
            page1.Dock = DockStyle.Fill;
            page2.Dock = DockStyle.Fill;
            page3.Dock = DockStyle.Fill;
            page4.Dock = DockStyle.Fill;
			
			m_backButton.Enabled = false;
            page1.Show();
			page2.Hide();
            page3.Hide();
            page4.Hide();
            // With no existing sources, the wizard forces new-source mode. Checking new_source
            // unchecks select_source, which fires select_source_CheckedChanged.
            if (SourceList.Items.Count <= 0)
            {
                SourceList.Enabled = false;
                select_source.Enabled = false;
                SourceId.Enabled = true;
                EnableSourcename = true;
                new_source.Checked = true;
            }
            // Changing the index from -1 to 0 fires message_LangId_SelectedIndexChanged. That runs
            // a validation-only pass of message_add_LangId_Click, so the Add button state is set
            // from the start.
            this.message_LangId.SelectedIndex = 0;
            eventid.Text = MaxEventid.ToString();

            // A stored string "true" unchecks the startup box. The CheckedChanged handler then
            // writes the same value back.
            RegistryKey nKey = Registry.CurrentUser.OpenSubKey("SOFTWARE").OpenSubKey("Privalix").OpenSubKey("TcEventConfig", true);
            if (nKey.GetValue("EventConfiguartor_DisableWizard") != null)
            {
	            if (nKey.GetValue("EventConfiguartor_DisableWizard").ToString() == "true")
                {
	                show_on_startup.Checked = false;
                }
            }
		}

        /// <summary>
        /// Stores the string "true" or "false" under the same value name that Wizard_Load reads.
        /// </summary>
        private void show_on_startup_CheckedChanged(object sender, System.EventArgs e)
        {
            RegistryKey nKey = Registry.CurrentUser.OpenSubKey("SOFTWARE").OpenSubKey("Privalix").OpenSubKey("TcEventConfig", true);
            if (show_on_startup.Checked == false)
            {
                nKey.SetValue("EventConfiguartor_DisableWizard", "true");
            }
            else
            {
                nKey.SetValue("EventConfiguartor_DisableWizard", "false");
            }
        }

        private void message_LangId_other_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter acts as a real Add. A Button is passed as sender, so the bool check in
            // message_add_LangId_Click does not treat this as validation.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                message_add_LangId_Click(new Button(), new System.EventArgs());
            }
        }

        private void message_language_list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (message_language_list.SelectedIndex >= 0)
            {
                message_remove_LangId.Enabled = true;
            }
            // A boxed true as sender selects validation-only mode. This refreshes the Add button
            // and warning text without adding anything.
            message_add_LangId_Click(true, new System.EventArgs());
            //no return!
		}

		private void message_LangId_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			if (message_LangId.SelectedIndex == other_index)
            {
                message_LangId_other.Enabled = true;
            }
            else
            {
                message_LangId_other.Enabled = false;
            }
            message_add_LangId_Click(true, new System.EventArgs());
            //no return!
		}

		/// <summary>
		/// Returns true when the caller must abort. If rows hold typed text and the user confirms,
		/// FieldsCreated is cleared so the next create_fields rebuilds the rows. Because
		/// validation-only calls also pass through here, a plain selection change can raise this
		/// prompt.
		/// </summary>
		private bool delete_warning()
		{
			if (FieldsCreated)
			{
				if (MessageBox.Show(LocRM.GetString("war_wizdel"),LocRM.GetString("warning"),MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				{
					return true;
				}
				FieldsCreated = false;
			}
			return false;
		}
		private void message_remove_LangId_Click(object sender, System.EventArgs e)
		{
			if (delete_warning()) 
				return;
			if (message_language_list.SelectedIndex >= 0)
			{
				// Removes the selected entry, then revalidates so the Add button reflects the
				// shorter list.
				message_language_list.Items.Remove(message_language_list.Items[message_language_list.SelectedIndex]);
				message_remove_LangId.Enabled = false;
			}
            message_add_LangId_Click(true, new System.EventArgs());
		}

		/// <summary>
		/// Checks run in this order: list limit, id parse, duplicate. When sender is a bool, each
		/// failure only disables Add or sets the warning label, and success only enables Add. With
		/// any other sender, failures show an error dialog and success appends the id.
		/// </summary>
		private void message_add_LangId_Click(object sender, System.EventArgs e)
		{
			if (delete_warning())
				return;

			if (message_language_list.Items.Count == 15)
			{
				if (sender is bool)
				{
					message_add_LangId.Enabled = false;
					return;
				}
				Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_languagemax"));
				return;
			}
            try
            {
                if (message_LangId.SelectedIndex == other_index)
                {
                    LangId = Convert.ToInt32(message_LangId_other.Text);
                }
                else
                {
                    // The loop grows a prefix while it parses as a 16-bit integer, and then --k
                    // steps back to the last good length. For example, with "12 ab", k=3 gives "12
                    // " (trailing blanks are allowed). k=4 gives "12 a", which fails, so str
                    // becomes "12 " and the result is 12. If the first character is not a digit, k
                    // ends at 0 and parsing the empty string throws.
                    string str = message_LangId.SelectedItem.ToString();
                    int k;
                    for (k = 1; k < str.Length; k++)
                    {
                        try
                        {
                            //Loop until string is parseble => text behind text-string...
                            Convert.ToInt16(str.Substring(0, k));
                        }
                        catch (Exception)
                        {
                            break;
                        }
                    }
                    str = str.Substring(0, --k);
                    LangId = Convert.ToInt16(str);
                }
            }
            catch (Exception)
            {
                // On a failed parse, click mode trims the free-entry text to its leading digits.
                // For example, "12a3" becomes "12".
                if (sender is bool)
                {
                    message_add_LangId.Enabled = false;
                    warning.Text = LocRM.GetString("err_langnoint");
                }
                else 
                {
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langnoint"));
                    string digits = "";
                    //parse valid numbers
                    for (int k = 0; k < message_LangId_other.Text.Length; k++)
                    {

                        try
                        {
                            Convert.ToInt16(message_LangId_other.Text[k].ToString());
                            digits = digits + message_LangId_other.Text[k];
                        }
                        catch (Exception )
                        {
                            break;
                        }
                    }
                    message_LangId_other.Text = digits;
                }   
                return;
            }

			//check if id is already in list
            for (int k = 0; k < message_language_list.Items.Count; k++)
			{
				// List items are ints added as LangId, so comparing their string forms matches
				// equal ids.
				if (LangId.ToString() == (message_language_list.Items[k].ToString()))
				{
					if (sender is bool)
					{
						message_add_LangId.Enabled = false;
						return;
					}
					Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_alreadyinlist"));
					return;
				}
            }

            if (sender is bool)
            {
                message_add_LangId.Enabled = true;
                warning.Text = "";
                return;
            }
            
			//Add id to the list
			message_language_list.Items.Add(LangId);
            message_LangId_other.Text = "";
            message_LangId_other.Focus();
            message_add_LangId_Click(true, new System.EventArgs());
		}

        /// <summary>
        /// Validates the step at CurrentIndex and records the highest step reached in MaxIndex. It
        /// resizes the form to 480x280 unless CurrentIndex is 2.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!DisableTabEvent)
			{
				string errstr = errorcheck(CurrentIndex);
				if (errstr != "")
				{
					Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(errstr);
					DisableTabEvent = true;
					DisableTabEvent = false;
				}
                else
                {
                    if (MaxIndex < (CurrentIndex + 1))
                    {
                        MaxIndex = CurrentIndex + 1;
                    }
                    if (CurrentIndex == 2)
                    {
                        return;
                    }
                    this.Size = new System.Drawing.Size(480, 280);
                }
            }

		}

        #region Page 3: global messages
        private void create_fields()
        {
			int i, loc;
			// Rows are rebuilt only when nothing has been typed yet or the kind of source has
			// changed. Otherwise the existing rows and their text are kept.
			if (!FieldsCreated)
			{
                groupBox3.Controls.Clear();
				for (i = 0; i < message_language_list.Items.Count; i++) 
				{
					// Rows are 40 pixels apart starting at y=30. The id label sits 3 pixels below
					// the row top and the message box 20 pixels below it. For example, three
					// languages give rows at 30, 70 and 110.
					loc = i * 40 + 30;
					LangIdArr[i] = new Label();
					LangIdArr[i].Location = new System.Drawing.Point(10,loc + 3);
					LangIdArr[i].Size = new System.Drawing.Size(200,14);

					// The source-name label and box are added at x 215 and x 300 only in
					// new-source mode.
					if (EnableSourcename)
					{
						SourceTextArr[i] = new Label();
						SourceTextArr[i].Location = new System.Drawing.Point(215,loc + 3);
						SourceTextArr[i].Size = new System.Drawing.Size(85,14);
						SourceTextArr[i].Text = LocRM.GetString("srcname");
						groupBox3.Controls.Add(SourceTextArr[i]);
						SourceNameArr[i] = new TextBox();
						SourceNameArr[i].Location = new System.Drawing.Point(300,loc);
						SourceNameArr[i].Size = new System.Drawing.Size(140,14);
						SourceNameArr[i].Text = "";
						groupBox3.Controls.Add(SourceNameArr[i]);
					}

					// An id typed through "other" may have no entry in LangNames. In that case the
					// NameValueCollection lookup yields null and the parentheses stay empty.
					LangIdArr[i].Text = LocRM.GetString("langid")+ ": " + message_language_list.Items[i].ToString() + " (" + LangNames[message_language_list.Items[i].ToString()] + ")";
					groupBox3.Controls.Add(LangIdArr[i]);

					MessageArr[i] = new TextBox();
					MessageArr[i].Location = new System.Drawing.Point(10,loc + 20);
					MessageArr[i].Size = new System.Drawing.Size(430,14);
					MessageArr[i].KeyDown += new KeyEventHandler(this.InputBox_KeyDown);
					groupBox3.Controls.Add(MessageArr[i]);
				}
			}
            // Sizes are recomputed even when rows are kept. For example, three languages give a
            // group height of 3*40+60=180 and a form height of 4*40+180=340, which is raised to
            // the 390 minimum. Ten languages give a form height of 11*40+180=620.
            groupBox3.Size = new System.Drawing.Size(460, (message_language_list.Items.Count * 40) + 60);
            int formtall = ((message_language_list.Items.Count + 1) * 40) + 180;
            if (formtall < 390)
            {
                formtall = 390;
            }
            this.Height = formtall;
        }

        private void InputBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            FieldsCreated = true;
        }
        #endregion

        #region Global errorhandling
        /// <summary>
        /// Returns an empty string on success or a localized error message, and stores the parsed
        /// id as a side effect. Any step value other than 0 or 1 passes.
        /// </summary>
        string errorcheck(int step)
        {
            if (step == 0)
            {
                //check source-id
                try
                {
                    //check if source id is already in use
                    if (new_source.Checked)
                    {

                        // A non-numeric SourceId text throws during this comparison. The catch
                        // below turns that into the invalid-source-id message.
                        foreach (int sourceID in SourceIDs)
                        {
                            if (sourceID == Convert.ToInt32(SourceId.Text))
                            {
                                return LocRM.GetString("err_sourceinuse");
                            }
                        }
                        this.rSourceId = Convert.ToInt32(SourceId.Text);
                    }
                    else
                    {
                        // With no selection, SelectedIndex is -1 and indexing the ArrayList
                        // throws. That also ends in the invalid-source-id message.
                        this.rSourceId = Convert.ToInt32(SourceIDs[this.SourceList.SelectedIndex]);
                    }                    
                }
                catch (Exception)
				{
					return LocRM.GetString("err_invalidsourceid");
				}			
			}
            else if (step == 1)
            {
                //check event id
				try
				{
                    this.rEventId = Convert.ToInt32(eventid.Text);
				}

				catch (Exception )
				{
					return LocRM.GetString("err_invalideventid");
				}
                // The event id is parsed first, so a bad id is reported before an empty language
                // list.
                if (message_language_list.Items.Count <= 0)
                {
                    return LocRM.GetString("err_onelangid");
                }
            }

            return "";
        }
        #endregion

        #region Window Management
        /// <summary>
        /// Stops at the first row with an empty message or source name and shows an error. In that
        /// case DialogResult is not set and the dialog stays open. Earlier slots and rMessageCount
        /// already hold the rows copied so far.
        /// </summary>
        void create()
        {
			int i;

            //clear array
            for (i = 0; i < 50; i++)
            {
                this.rLangIds[i] = 0;
                this.rMessages[i] = null;
                this.rSourceNames[i] = null;
            }
			this.rMessageCount = 0;
            for (i = 0; i < message_language_list.Items.Count; i++)
            {
                this.rMessageCount++;
                // Items added through the Add button are ints, while an item loaded from resources
                // is text. Convert.ToInt32 handles both.
                this.rLangIds[i] = Convert.ToInt32(message_language_list.Items[i]);
                if (MessageArr[i].Text.Length <= 0)
                {
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_entermessage"));
                    return;
                }
                else 
                {
                    this.rMessages[i] = MessageArr[i].Text;
                }
                if (EnableSourcename)
                {
                    if (SourceNameArr[i].Text.Length <= 0)
					{
						Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_entersourcename"));
						return;
					}
					else
					{
						this.rSourceNames[i] = SourceNameArr[i].Text;
					}
				}
			}
            this.DialogResult = DialogResult.OK;
        }
        #endregion


        private void select_source_CheckedChanged(object sender, EventArgs e)
        {
            // An existing source starts from MaxEventid and needs no source names. A new source
            // starts at event 1 and needs a source name for each language, so the message page
            // is built again.
            if (select_source.Checked)
            {
                SourceList.Enabled = true;
                SourceId.Enabled = false;
                EnableSourcename = false;
		        eventid.Text = MaxEventid.ToString();

            }
            else
            {
                SourceList.Enabled = false;
                SourceId.Enabled = true;
                EnableSourcename = true;
                eventid.Text = "1";
            }
            // Cleared so that the next create_fields call rebuilds the rows with or without the
            // source-name column. No warning is shown, so any typed messages are discarded.
            FieldsCreated = false;
        }

        private void SourceId_TextChanged(object sender, EventArgs e)
        {

        }

        private void message_LangId_other_KeyUp(object sender, KeyEventArgs e)
        {
            // Runs after every key release to keep Add in step with the typed text. After Enter
            // adds an id and clears the box, this pass parses an empty string. When "other" is
            // selected, that parse fails, so Add is disabled and the warning label shows.
            message_add_LangId_Click(true, new System.EventArgs());
        }
    }
}
