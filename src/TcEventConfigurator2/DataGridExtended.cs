using System;
using System.Drawing;
using System.Windows.Forms;

namespace TcEventConfigurator2
{
    /// <summary>
    /// Derivation of the standard DataGrid to add event handling on it.
    /// </summary>
    public class DataGridExtended : System.Windows.Forms.DataGrid
    {
        /// <summary>
        /// Set when a column starts editing and cleared on Escape, cancel or a commit;
        /// save_current_cell uses it to skip the commit when nothing is being edited.
        /// </summary>
        public bool IsEditing = false;

        /// <summary>
        /// Checks if any of the event rows is selected
        /// </summary>
        public bool isAnySelected()
        {
            NameList nl= (NameList)this.DataSource;
            if (nl == null) return false;

            // Mono's DataGrid moves the current cell of a refreshed list before it has read the
            // new rows, and its IsSelected throws for a row it does not know yet; a throw out of
            // CurrentCellChanged leaves the grid unable to move its current cell again.
            try
            {
        	    for (int i = 0; i < nl.Count; ++i)
                    if (this.IsSelected(i)) return true;
            }
            catch (IndexOutOfRangeException) { }
			return false;		
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 256 is WM_KEYDOWN, so only key-down messages are intercepted; other messages fall
            // through to the base grid.
            if (msg.Msg == 256)
            {
                if (keyData == Keys.Return)
                {
                    // Enter commits the cell in place and is swallowed, so the grid does not move
                    // to the next row as it would by default.
                    save_current_cell_ex();
                    return true;
                }
                if (keyData == Keys.Escape)
                {
                    this.IsEditing = false;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        protected override void OnLeave(System.EventArgs e)
        {
            base.OnLeave(e);
        }
        protected override void ColumnStartedEditing(Rectangle bounds)
        {
            this.IsEditing = true;
            base.ColumnStartedEditing(bounds);
        }
        protected override void CancelEditing()
        {
            this.IsEditing = false;
            base.CancelEditing();
        }

        /// <summary>
        /// Commits regardless of IsEditing and ignores every failure, so pressing Enter never
        /// raises an error.
        /// </summary>
        public void save_current_cell_ex()
        {
            try
            {
                DataGridCell curcell = this.CurrentCell;
                // The first column style is passed whatever column is current, so at least one
                // table style with one column must exist or the index throws.
                this.EndEdit(this.TableStyles[0].GridColumnStyles[0], this.CurrentRowIndex, false);
                // Moving to column 0, then column 1, then back forces the grid to push the edited
                // value into the data source; with fewer than two columns this throws.
                this.CurrentCell = new DataGridCell(0, curcell.RowNumber);
                this.CurrentCell = new DataGridCell(1, curcell.RowNumber);
                this.CurrentCell = curcell;
                this.IsEditing = false;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns true only when an edit was active and committed; false both when nothing was
        /// being edited and when the commit threw.
        /// </summary>
        public bool save_current_cell()
        {
            try
            {
                if (this.IsEditing == false)
                    return false;
                DataGridCell curcell = this.CurrentCell;
                this.EndEdit(this.TableStyles[0].GridColumnStyles[0], this.CurrentRowIndex, false);
                this.CurrentCell = new DataGridCell(0, curcell.RowNumber);
                this.CurrentCell = new DataGridCell(1, curcell.RowNumber);
                this.CurrentCell = curcell;
                this.IsEditing = false;
            }
            catch (Exception)
            {
                return false;

            }
            return true;
        }
    }
}
