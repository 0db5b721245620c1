#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TcEventConfigurator2
{
    /// <summary>
    /// This form is used when the user is prompted for a merge action.
    /// </summary>
    public partial class FrmMergeAction : System.Windows.Forms.Form
    {
        /// <summary>
        /// Specifies the default constructor of the <see cref="FrmMergeAction"/> class.
        /// </summary>
        public FrmMergeAction()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #region Variables

        protected string strMessage = null;
        protected bool bUseAsDefault = false;
        /// <summary>
        /// A flags value. Each set bit enables one button when the form loads, so a zero value
        /// disables all three.
        /// </summary>
        protected MergeAction allowedActions;
        #endregion Variables
        #region buttons

        /// <summary>
        /// This event handler is called when the overwrite method is to be used.
        /// </summary>
        /// <param name="sender">Caller of this event handler.</param>
        /// <param name="e">Event specific parameters.</param>
        private void btnOverwrite_Click(object sender, System.EventArgs e)
        {
            // The choice is stored before Close so that Result holds it once ShowDialog returns.
            this.result = MergeAction.Overwrite;
            this.Close();
        }

        /// <summary>
        /// This event handler is called when the merge method is to be used.
        /// </summary>
        /// <param name="sender">Caller of this event handler.</param>
        /// <param name="e">Event specific parameters.</param>
		private void btnMerge_Click(object sender, System.EventArgs e)
        {
            this.result = MergeAction.Merge;
            this.Close();
        }

        /// <summary>
        /// This event handler is called when the skip method is to be used.
        /// </summary>
        /// <param name="sender">Caller of this event handler.</param>
        /// <param name="e">Event specific parameters.</param>
        private void btnSkip_Click(object sender, System.EventArgs e)
        {
            this.result = MergeAction.Skip;
            this.Close();
        }
        #endregion buttons



        #region Properties

        /// <summary>
        /// Specifies the method that is selected by the user.
        /// </summary>
		/// <seealso cref="MergeAction"/>
        public MergeAction Result
        {
            get
            {
                return result;
            }
        }

        /// <summary>
        /// Specifies the actions that are allowed.
        /// </summary>
        public MergeAction AllowedActions
        {
            set
            {
                this.allowedActions = value;
            }
        }
        /// <summary>
        /// Text that is displayed in the description above the buttons.
        /// </summary>
        public string Message
        {
            set
            {
                strMessage = value;
            }
        }

        /// <summary>
        /// If this is true, the action that is selected is used, until otherwise configured.
        /// </summary>
        public bool UseAsDefault
        {
            get
            {
                return this.bUseAsDefault;
            }
        }
        #endregion Properties




        /// <summary>
        /// Reset by DoModal, so closing the window without a button returns None.
        /// </summary>
        protected MergeAction result;





        /// <summary>
        /// Reads Message and AllowedActions, so both must be set before the form is shown.
        /// </summary>
        private void FrmMergeAction_Load(object sender, System.EventArgs e)
        {
            label1.Text = this.strMessage;
            if ((allowedActions & MergeAction.Merge) == 0)
                btnMerge.Enabled = false;
            else
                btnMerge.Enabled = true;
            if ((allowedActions & MergeAction.Overwrite) == 0)
                btnOverwrite.Enabled = false;
            else
                btnOverwrite.Enabled = true;
            if ((allowedActions & MergeAction.Skip) == 0)
                btnSkip.Enabled = false;
            else
                btnSkip.Enabled = true;
        }
        #region DlgMethods

        /// <summary>
        /// Offers every action.
        /// </summary>
        public MergeAction DoModal(string Message)
        {
            return DoModal(Message, MergeAction.All);
        }

        /// <summary>
        /// Sets the properties before ShowDialog because the Load handler reads them. The result
        /// comes from whichever button closed the form.
        /// </summary>
        public MergeAction DoModal(string Message, MergeAction allowActions)
        {
            this.Message = Message;
            this.AllowedActions = allowActions;
            this.result = MergeAction.None;
            this.ShowDialog();
            return this.Result;
        }
        #endregion DlgMethods

        /// <summary>
        /// The flag lasts as long as the form does, so callers that reuse this instance stop
        /// showing it once the box is checked.
        /// </summary>
        private void checkAlways_CheckedChanged(object sender, EventArgs e)
        {
            this.bUseAsDefault = this.checkAlways.Checked;
        }
    }
}
