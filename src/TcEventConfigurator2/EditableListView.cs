/*
 * Turns a details-mode ListView into a grid editor for event texts, with one row per event id and
 * one column per language. A single TextBox is laid over the chosen cell. It works in two modes:
 * read-only navigation, where arrow keys move the box from cell to cell, and editing, where the
 * text can be typed. The mode is toggled with Enter, and leaving a cell commits the text and
 * raises TextChange. WndProc intercepts mouse, keyboard, paint and scroll messages so that the
 * list's own selection handling does not fight the box. The lists rows and columns run parallel to
 * Items and Columns by index and must be changed together.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.Security;
using System.Resources;

namespace TcEventConfigurator2
{
    public class EditableListView : ListView, IMessageFilter
    {
        [DllImport("User32.dll", EntryPoint = "HideCaret")]
        extern static int HideCaret(IntPtr hWnd);

        [DllImport("User32.dll", EntryPoint = "ShowCaret")]
        extern static int ShowCaret(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "CreateCaret")]
        public static extern int CreateCaret(IntPtr hwnd, IntPtr hbm, int cx, int cy);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, uint uMsg, uint wParam, uint lParam);

        /// <summary>
        /// Scroll-bar command codes and SCROLLINFO mask bits from the Win32 API. Only SB_LEFT,
        /// SB_PAGERIGHT and the SIF_ALL mask are used, by edit_item's horizontal scrolling.
        /// </summary>
        const int WM_HSCROLL = 0x114;
        const int WM_VSCROLL = 0x115;
        const int SB_LINELEFT = 0;
        const int SB_LINERIGHT = 1;
        const int SB_PAGELEFT = 2;
        const int SB_PAGERIGHT = 3;
        const int SB_THUMBPOSITION = 4;
        const int SB_THUMBTRACK = 5;
        const int SB_LEFT = 6;
        const int SB_RIGHT = 7;
        const int SB_ENDSCROLL = 8;
        const int SIF_TRACKPOS = 0x10;

        const int SIF_RANGE = 0x1;
        const int SIF_POS = 0x4;
        const int SIF_PAGE = 0x2;
        const int SIF_ALL = (SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS);

        /// <summary>
        /// Mirrors the Win32 SCROLLINFO layout field for field. cbSize must be set to
        /// Marshal.SizeOf before each GetScrollInfo call.
        /// </summary>
        public struct SCROLLINFO
        {
            public int cbSize;
            public int fMask;
            public int nMin;
            public int nMax;
            public int nPage;
            public int nPos;
            public int nTrackPos;
        }

        [DllImport("user32")]
        public static extern int GetScrollInfo(IntPtr hwnd, int n, ref SCROLLINFO lpScrollInfo);

        /// <summary>
        /// rowname is the item's Name (the event id string), and columnnam is the column key kept
        /// in columns, not the header text.
        /// </summary>
        public delegate void TextChangeHandler(string rowname, string columnnam, string text);
        public delegate void RowDeleteHandler(string rowname);
        public delegate void RowAddHandler();

		[System.ComponentModel.Description("Fires when the text has changed.")]
		[System.ComponentModel.Category("Action")]
        public event TextChangeHandler TextChange;
		[System.ComponentModel.Description("Fires when a row got deleted.")]
		[System.ComponentModel.Category("Action")]	
		public event RowDeleteHandler RowDelete;
		[System.ComponentModel.Description("Fires when a row add button clicked.")]
		[System.ComponentModel.Category("Action")]
        public event RowAddHandler RowAdd;

        /// <summary>
        /// Time of the last left press seen by WndProc, which editBox_Click compares against to
        /// ignore the click that arrives with that same press.
        /// </summary>
        DateTime dt = new DateTime();

        /// <summary>
        /// Supplies the "evt" header text and the "err_alreadyadded" message used below.
        /// </summary>
        ResourceManager LocRM = new ResourceManager("TcEventConfigurator2.MyStrings", typeof(Main1).Assembly);

        protected virtual void OnTextChange(string rowname, string columnname, string text)
        {
            if (TextChange != null)
                TextChange(rowname, columnname, text);
        }

        protected virtual void OnRowAdd()
        {
            if (RowAdd != null)
                RowAdd();
        }

        /// <summary>
        /// False means navigation mode, with the box read-only and highlighted. True means the box
        /// accepts typing. edit_item reads this flag to style the box.
        /// </summary>
        private bool IsEditing;

        /// <summary>
        /// Clears selection and focus on every item except li, so the row being edited keeps its
        /// state. Any exception from an item is swallowed, so one item that fails does not stop the
        /// loop.
        /// </summary>
        public void deselectAll(ListViewItem li)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i] != li)
                {
                    try
                    {
                        Items[i].Selected = false;
                        Items[i].Focused = false;
                    }
                    catch (Exception ef)
                    {
                    }
                }
            }
        }

        public void deselectAll()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                try
                {
                    Items[i].Selected = false;
                    Items[i].Focused = false;
                }
                catch (Exception ef)
                {
                }
            }
        }

        protected virtual void OnRowDelete(string rowname)
        {
            if (RowDelete != null)
                RowDelete(rowname);
        }

        /// <summary>
        /// Does nothing when an item with this Name already exists, so names stay unique and
        /// getRow's first match is the right one. Each new row is also appended to rows, so both
        /// lists keep the same index.
        /// </summary>
        public void addRow(string rowname)
        {
            if (!Items.ContainsKey(rowname))
            {
                ListViewItem li = new ListViewItem();
                li.Name = rowname;
                li.Text = rowname;
                // A new item already holds one subitem, its text, so the loop starts at 0. With 3
                // columns it adds three empty subitems, giving every column a cell to write into.
                for (int i = li.SubItems.Count - 1; i < Columns.Count; i++)
                {
                    li.SubItems.Add("");
                }
                // Needed so that the per-cell colours set by WM_PAINT, select and deselect take
                // effect instead of the item's style.
                li.UseItemStyleForSubItems = false;
                Items.Add(li);
                rows.Add(rowname);
            }
        }

        /// <summary>
        /// Same as the overload above, but the cells are filled from messages. The first entry is
        /// then replaced by rowname, since Text is subitem 0.
        /// </summary>
        public void addRow(string[] messages, string rowname)
        {
            if (!Items.ContainsKey(rowname))
            {
                ListViewItem li = new ListViewItem(messages);
                li.Name = rowname;
                li.Text = rowname;
                for (int i = li.SubItems.Count - 1; i < Columns.Count; i++)
                {
                    li.SubItems.Add("");
                }
                li.UseItemStyleForSubItems = false;
                Items.Add(li);
                rows.Add(rowname);
            }
        }

        /// <summary>
        /// The column key is columnname, which Columns.ContainsKey and updateRow's Name scan rely
        /// on. Only the header text gets the description: name "x" with description "y" shows as "x
        /// (y)". After the new column is added, existing rows are padded so that each still has a
        /// cell for it.
        /// </summary>
        public void addColumn(string columnname, string description)
        {
            if (description != "" && description != null)
                description = " (" + description + ")";
            Columns.Add(columnname, columnname + description);
            columns.Add(columnname);
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].SubItems.Count < Columns.Count)
                {
                    for (int j = Items[i].SubItems.Count - 1; j < Columns.Count; j++)
                    {
                        Items[i].SubItems.Add("");
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the default English captions of the context menu entries. They are read again
        /// on every popup, so a change shows the next time the menu opens.
        /// </summary>
        public void setConTexts(string newrow, string newcol, string delrow, string selall, string invsel)
        {
            this.newrow = newrow;
            this.newcol = newcol;
            this.delrow = delrow;
            this.selall = selall;
            this.invsel = invsel;
        }

        /// <summary>
        /// TcPath is static, so this value is shared by every instance.
        /// </summary>
        public void setTcPath(string text)
        {
            TcPath = text;
        }

        /// <summary>
        /// Row names in Items order. delete, removeRow and updateRow remove from both at the same
        /// index.
        /// </summary>
        private ArrayList rows;
        /// <summary>
        /// Column keys in Columns order. Index 0 is the empty key added by init for the id column,
        /// and leave_editbox and getColumn index it the same way as Columns.
        /// </summary>
        public ArrayList columns;

        public EditableListView()
        {
            rows = new ArrayList();
            columns = new ArrayList();

            currentColumn = -1;
            currentRow = -1;

            IdS = -1;
            IdE = -1;

            // Selection is drawn per row, but clicks are handled per cell by WndProc.
            FullRowSelect = false;
            // Mono's list starts its own label editor on a press on a selected row's id, a press
            // that WndProc keeps from the list on Windows.
            LabelEdit = false;
            View = View.Details;
            MultiSelect = true;

            this.ClientSizeChanged += new EventHandler(EditableListView_ClientSizeChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(EditableListView_KeyUp);
            this.GotFocus += new System.EventHandler(EditableListView_GotFocus);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(EditableListView_MouseDown);
            this.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.EditableListView_ColumnWidthChanged);

            this.Scrollable = true;

            // Keeps the selected row highlighted while focus sits in the edit box.
            this.HideSelection = false;
            this.editBox = new System.Windows.Forms.TextBox();
            this.editBox.Name = "eBox";
            this.editBox.Click += new System.EventHandler(this.editBox_Click);
            this.editBox.LostFocus += new System.EventHandler(this.editBox_LostFocus);
            this.editBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editBox_KeyDown);
            this.editBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.editBox_KeyUp);
           
                this.editBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.editBox.GotFocus += new System.EventHandler(this.editBox_GotFocus);

            this.editBox.BackColor = System.Drawing.SystemColors.Control;
            this.editBox.TabStop = true;


            this.newrow = "Add Row";
            this.newcol = "Add Column";
            this.delrow = "Delete Selected";
            this.selall = "Select All";
            this.invsel = "Invert Selection";

            // The menu starts empty. Its entries are built by EditableListView_ContextMenuPopup
            // each time it opens.
            this.ContextMenu = new ContextMenu();

            this.ContextMenu.Popup += new EventHandler(EditableListView_ContextMenuPopup);

            this.disable_scroll = false;

            // Adds the id column before any language column, so language columns start at index 1.
            init();

            // Mono's ListView draws its rows in an inner control that it keeps above every control
            // added to the list, so there the box goes into that control, which lies at the list's
            // origin.
            this.rowsControl = this;
            if (Type.GetType("Mono.Runtime") != null)
            {
                this.rowsControl = (Control)typeof(ListView).GetField("item_control", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
                this.VisibleChanged += new EventHandler(EditableListView_VisibleChanged);
                Application.AddMessageFilter(this);
            }
        }

        /// <summary>
        /// In navigation mode the box is read-only, so no caret is shown when it gets focus.
        /// </summary>
        private void editBox_GotFocus(object sender, EventArgs e)
        {
            if (!this.IsEditing)
            {
                HideCaret(this.editBox.Handle);
            }
        }

        /// <summary>
        /// 2,000,000 ticks are 0.2 s. A click within that time after the list's own press on the
        /// same cell comes from that press and is ignored. A later click on the box switches it
        /// into editing mode.
        /// </summary>
        private void editBox_Click(object sender, EventArgs e)
        {
            if (this.dt.Ticks + 2000000L < DateTime.Now.Ticks)
            {
                this.IsEditing = true;
                this.edit_item();
            }
        }

        /// <summary>
        /// A width change leaves the box with the wrong size and position. Editing is left, the box
        /// is restyled and then hidden until the next cell is chosen.
        /// </summary>
        private void EditableListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            this.IsEditing = false;
            this.edit_item();
            this.editBox.Hide();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Scrolls not started by edit_item (disable_scroll false) would move the cell away
            // from the box, so editing ends and the box is hidden. The message still goes to the
            // base so the list scrolls.
            if (m.Msg == WM_VSCROLL
                || m.Msg == WM_HSCROLL
                || m.Msg == 0x020A)
            {
                if (!disable_scroll)
                {
                    this.IsEditing = false;
                    this.editBox.Hide();
                    this.Focus();
                }
                base.WndProc(ref m);
                return;
            }

            // On 0x0100 with WParam 13 (marked ENTER), the box opens on a cell of the selected
            // row, or of the first row when nothing is selected.
            if (m.Msg == 0x0100)
            {
                if ((int)m.WParam == 13)//ENTER
                {
                    try
                    {
                        this.sItem = this.SelectedItems[0];
                    }
                    catch (Exception e)
                    {
                        if (this.Items.Count > 0)
                        {
                            this.sItem = this.Items[0];
                        }
                    }
                    //testen ob eine existierende subItem-Zelle ausgewaehlt ist,
                    //damit nicht immer die erste Zelle in der Zeile ausgewahelt
                    //wird, wenn der Benutzer keine Zelle gewaehlt hat; aber langsam!!!
                    int i1 = 0;
                    if (this.sItemSub != null)
                    {
                        i1 = 0;
                        while (i1 < this.sItem.SubItems.Count)
                        {
                            if (this.sItemSub == this.sItem.SubItems[i1])
                            {
                                break;
                            }
                            i1++;
                        }
                    }

                    // With no cell chosen, or a cell of another row, the first language column
                    // (subitem 1) is used. There must be at least one language column, or
                    // SubItems[1] throws.
                    if ((this.sItem != null
                        && this.sItemSub == null)
                        || (this.sItemSub != null && i1 == this.sItem.SubItems.Count))
                    {
                        // Example: with no cell chosen and a row whose subitems are id, text and
                        // text, subitem 1 gets the box. The scan above leaves i1 equal to
                        // SubItems.Count when the remembered cell belongs to another row.
                        this.sItemSub = this.sItem.SubItems[1];
                    }
                    this.deselectAll();
                    this.edit_item();
                    return;
                }
            }
            // Shows the context menu at the press point and returns without calling the base, so
            // the list does not change the selection before the menu shows. The low 16 bits of
            // LParam are x and the high 16 bits are y. The short casts keep negative coordinates
            // negative.
            if (m.Msg == 0x0204)
            {
                short x = (short)((int)m.LParam);
                short y = (short)((int)m.LParam >> 16);

                this.ContextMenu.Show(this, new Point(x, y));
                return;
            }


            if (m.Msg == 0x000F) // WM_PAINT
            {
                // Greys the id column's text before each paint. This works because
                // UseItemStyleForSubItems is false on each row.
                foreach (ListViewItem li in Items)
                {
                    li.SubItems[0].ForeColor = System.Drawing.SystemColors.ControlDark;
                }
            }
            if (m.Msg == 0x0201)// WM_LBUTTONDOWN
            {
                this.dt = DateTime.Now;

                short x = (short)((int)m.LParam);
                short y = (short)((int)m.LParam >> 16);

                System.Windows.Forms.ListViewHitTestInfo info = this.HitTest(x, y);
                // A press outside any row leaves editing and hides the box.
                if (info.Item == null)
                {
                    this.IsEditing = false;
                    this.edit_item();
                    this.editBox.Hide();
                }
                else
                {
                    // A press that only gives the list focus is sent once more, so it is handled
                    // as a normal press with the list focused.
                    if (!this.Focused)
                    {
                        this.Focus();

                        SendMessage(this.Handle, 0x0201, (uint)((int)m.WParam), (uint)((int)m.LParam));
                        return;
                    }
                    // A second press on the cell that already has the box switches it into
                    // editing. A press on any other cell moves the box there in navigation mode.
                    if (info.Item == this.sItem
                        && info.SubItem == this.sItemSub)
                    {
                        this.IsEditing = true;
                    }
                    else
                    {
                        this.IsEditing = false;
                        this.sItem = info.Item;
                        if (this.sItem == null)
                        {
                            return;
                        }
                        this.sItemSub = info.SubItem;
                        if (this.sItemSub == null)
                        {
                            return;
                        }
                        // The id column cannot be edited: a press there selects the whole row and
                        // hides the box.
                        if (this.sItemSub == this.sItem.SubItems[0])
                        {
                            this.editBox.Hide();
                            this.deselectAll();
                            this.sItem.Selected = true;
                            this.sItem.Focused = true;
                            return;
                        }
                    }

                    // The base WndProc is not called, so the list's own press handling does not
                    // change the selection that was set here.
                    this.deselectAll(this.sItem);
                    this.edit_item();
                    this.editBox.Focus();
                    return;
                }

            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Mono's ListView takes mouse presses in an inner control and only raises MouseDown, so
        /// WndProc never sees WM_LBUTTONDOWN, and the stand-in SendMessage cannot send the press
        /// again. Under Mono the list takes focus and the press is handed to WndProc here;
        /// monoPress keeps WndProc's base call from raising MouseDown into it again.
        /// </summary>
        private void EditableListView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && !this.monoPress && Type.GetType("Mono.Runtime") != null)
            {
                this.monoPress = true;
                this.Focus();
                // Packs y into the high 16 bits and x into the low 16 bits, the layout WndProc
                // unpacks.
                System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(this.Handle, 0x0201, IntPtr.Zero, (IntPtr)((e.Y << 16) | (e.X & 0xFFFF)));
                this.WndProc(ref m);
                this.monoPress = false;
            }
        }

        private bool monoPress;

        /// <summary>
        /// Mono orders the header and rows controls of its ListView only when it lays them out
        /// while shown. Laid out while hidden, as the list is filled before its panel shows, the
        /// rows cover the header, so the list is laid out again when it shows.
        /// </summary>
        private void EditableListView_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.BeginUpdate();
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Under Mono the right press on the rows reaches Mono's list, which changes the selection
        /// and clears it on the release, after the menu. It is taken here before the list gets it
        /// and handed to WndProc, which shows the menu as it does on Windows.
        /// </summary>
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            // Returning true stops the message, so Mono's list never sees the right press that
            // WndProc has already handled.
            if (m.Msg == 0x0204 && Control.FromHandle(m.HWnd) == this.rowsControl)
            {
                this.WndProc(ref m);
                return true;
            }
            return false;
        }

        private void EditableListView_GotFocus(object sender, EventArgs e)
        {
            if (this.rows.Count > 0 && this.columns.Count > 1 && this.editBox == null)
            {
                this.currentColumn = 1;
                this.currentRow = 0;
                this.sItem = this.Items[this.currentRow];
                this.sItemSub = this.sItem.SubItems[this.currentColumn];
                if (this.sItemSub == null)
                {
                    return;
                }

                this.deselectAll();

                this.sItem.Selected = true;
                this.edit_item();
            }
        }

        /// <summary>
        /// Header text is the localized "evt" string plus " Id". The matching empty key keeps
        /// columns aligned with Columns.
        /// </summary>
        private void init()
        {
            this.Columns.Add(LocRM.GetString("evt") + " Id");
            this.columns.Add("");
        }

        /// <summary>
        /// The menu is cleared and rebuilt on each popup, so handlers from earlier popups go away
        /// with the old entries. Index 4 is the separator, so Delete is at index 5. Delete is
        /// enabled only when rows are selected, and every entry is disabled while a cell is being
        /// edited.
        /// </summary>
        private void EditableListView_ContextMenuPopup(object sender, EventArgs e)
        {
            this.ContextMenu.MenuItems.Clear();
            this.ContextMenu.MenuItems.Add(newrow);
            this.ContextMenu.MenuItems.Add(newcol);
            this.ContextMenu.MenuItems.Add(selall);
            this.ContextMenu.MenuItems.Add(invsel);
            this.ContextMenu.MenuItems.Add("-");
            this.ContextMenu.MenuItems.Add(delrow);

            this.ContextMenu.MenuItems[0].Click += new EventHandler(EditableListViewRow_Click);
            this.ContextMenu.MenuItems[1].Click += new EventHandler(EditableListViewCol_Click);
            this.ContextMenu.MenuItems[2].Click += new EventHandler(EditableListViewSel_Click);
            this.ContextMenu.MenuItems[3].Click += new EventHandler(EditableListViewInv_Click);
            this.ContextMenu.MenuItems[5].Click += new EventHandler(EditableListViewDel_Click);

            if (this.SelectedIndices.Count == 0)
            {
                this.ContextMenu.MenuItems[5].Enabled = false;
            }
            else
            {
                this.ContextMenu.MenuItems[5].Enabled = true;
            }
            if (this.IsEditing)
            {
                for (int i = 0; i < 6; i++)
                {
                    this.ContextMenu.MenuItems[i].Enabled = false;
                }
            }
        }

        private void EditableListViewInv_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].Selected = !this.Items[i].Selected;
            }
        }

        private void EditableListViewSel_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].Selected = true;
            }
        }

        private void EditableListViewDel_Click(object sender, EventArgs e)
        {
            this.delete();
        }

        private void EditableListViewRow_Click(object sender, EventArgs e)
        {
            OnRowAdd();
        }

        /// <summary>
        /// Asks for a language id and adds a column keyed by its string form. An id already present
        /// in columns gets an error message instead of a duplicate column. The dialog is disposed
        /// whichever button closed it.
        /// </summary>
        private void EditableListViewCol_Click(object sender, EventArgs e)
        {
            LangId lid = new LangId(true);
            if (lid.ShowDialog() == DialogResult.OK)
            {
                if (this.columns.Contains(lid.sLangId.ToString()) == false)
                {
                    this.addColumn(lid.sLangId.ToString(), LangId.GetLangName(lid.sLangId.ToString()));
                }
				else {
					Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_alreadyadded"));
				}
            }
            lid.Dispose();
        }

        /// <summary>
        /// Keys reaching the list itself, not the box. Delete removes the selected rows, Enter
        /// moves focus into the box, and an arrow key leaves editing and hides the box.
        /// </summary>
        private void EditableListView_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    this.delete();
                    return;
                case Keys.Enter:
                    this.editBox.Focus();
                    return;
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    this.IsEditing = false;
                    this.edit_item();
                    this.editBox.Hide();
                    return;
            }

        }

        /// <summary>
        /// Marks the current cell red, or the whole row when no cell is chosen. deselect puts back
        /// the window colour in the same way.
        /// </summary>
        public void select()
        {
            if (this.sItem != null)
            {
                if (this.sItemSub != null)
                {
                    this.sItemSub.BackColor = System.Drawing.Color.Red;
                    return;
                }
                this.sItem.BackColor = System.Drawing.Color.Red;
            }
        }

        public void deselect()
        {
            if (this.sItem != null)
            {
                if (this.sItemSub != null)
                {
                    this.sItemSub.BackColor = System.Drawing.SystemColors.Window;
                    return;
                }
                this.sItem.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        /// <summary>
        /// Empties both the view and the parallel lists, then re-adds the id column so language
        /// columns again start at index 1.
        /// </summary>
        public void ClearAll()
        {
            this.Items.Clear();
            this.Columns.Clear();
            this.rows.Clear();
            this.columns.Clear();
            this.init();
        }
        /// <summary>
        /// Selection flags are taken first, then rows are removed from the last index down, so
        /// indices still to be visited do not shift. Example: flags [true, false, true] remove
        /// index 2 and then index 0. RowDelete is raised with each removed row's name.
        /// </summary>
        private void delete()
        {
            ArrayList cb = new ArrayList();
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].Selected)
                {
                    cb.Add(true);
                }
                else
                {
                    cb.Add(false);
                }
            }
            for (int i = 0; i < cb.Count; i++)
            {
                if ((bool)cb[cb.Count-1-i])
                {
                    string s = rows[cb.Count-1-i].ToString();
                    this.Items.Remove(this.Items[cb.Count-1-i]);
                    this.rows.RemoveAt(cb.Count-1-i);
                    this.OnRowDelete(s);
                }
            }
        }

        /// <summary>
        /// Arrow keys move the box only in navigation mode. While editing, they stay with the text
        /// box to move its caret.
        /// </summary>
        private void editBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                    if (!IsEditing)
                    {
                        this.move_back(this.IsEditing);
                        e.SuppressKeyPress = false;
                        return;
                    }
                    break;
                case Keys.Right:
                    if (!IsEditing)
                    {
                        this.move_forward(this.IsEditing);
                        e.SuppressKeyPress = false;
                        return;
                    }
                    break;
                case Keys.Up:
                    if (!IsEditing)
                    {
                        // Up and Down clamp at the first and last row and keep the current column.
                        this.currentRow--;
                        if (this.currentRow < 0)
                        {
                            this.currentRow = 0;
                        }
                        this.deselectAll();
                        this.Items[this.currentRow].Selected = true;
                        this.sItem = this.Items[this.currentRow];
                        this.sItemSub = this.sItem.SubItems[this.currentColumn];
                        this.edit_item();
                        e.SuppressKeyPress = false;
                        return;
                    }
                    break;
                case Keys.Down:
                    if (!IsEditing)
                    {
                        this.currentRow++;
                        if (this.currentRow >= this.Items.Count)
                        {
                            this.currentRow = this.Items.Count - 1;
                        }
                        this.deselectAll();
                        this.Items[this.currentRow].Selected = true;
                        this.sItem = this.Items[this.currentRow];
                        this.sItemSub = this.sItem.SubItems[this.currentColumn];
                        this.edit_item();
                        e.SuppressKeyPress = false;
                        return;
                    }
                    break;
            }
        }

        private void editBox_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    this.IsEditing = false;
                    this.edit_item();
                    return;
                case Keys.Enter:
                    if (this.IsEditing)
                    {
                        this.leave_editbox();
                    }
                    this.IsEditing = !this.IsEditing;
                    this.edit_item();
                    return;
            }
        }

        private void move_forward()
        {
            this.move_forward(true);
        }

        /// <summary>
        /// With edit true, the current text is committed before moving. From the last column the
        /// box wraps to column 1 of the next row, and on the last cell of the last row nothing
        /// changes. Example: with the id column and two language columns, column 2 of row 0 moves
        /// to column 1 of row 1.
        /// </summary>
        private void move_forward(bool edit)
        {
            Console.WriteLine("move_forward");
            if (edit)
            {
                this.leave_editbox();
            }

            if (this.currentColumn == this.columns.Count - 1)
            {
                if (this.currentRow != this.rows.Count - 1)
                {
                    this.currentColumn = 1;
                    this.currentRow++;
                    this.sItem = this.Items[this.currentRow];
                    this.deselectAll();
                    this.Items[this.currentRow].Selected = true;
                }
                else
                {
                    return;
                }
            }
            else
            {
                this.currentColumn++;
            }

            this.sItemSub = this.sItem.SubItems[this.currentColumn];

            // Zero-width (hidden) columns are skipped by moving again. all_columns_zero stops this
            // when every language column is hidden.
            if (this.Columns[this.currentColumn].Width == 0 && !this.all_columns_zero())
            {
                this.move_forward(edit);
                return;
            }

            this.edit_item();
        }

        private void move_back()
        {
            this.move_back(true);
        }

        /// <summary>
        /// The mirror of move_forward. From column 1 it wraps to the last column of the previous
        /// row, and column 0, the id, is never entered.
        /// </summary>
        private void move_back(bool edit)
        {
            Console.WriteLine("move_back");
            if (edit)
            {
                this.leave_editbox();
            }

            if (this.currentColumn == 1)
            {
                if (this.currentRow > 0)
                {
                    this.currentColumn = this.columns.Count - 1;
                    this.currentRow--;
                    this.sItem = this.Items[this.currentRow];
                    this.deselectAll();
                    this.Items[this.currentRow].Selected = true;
                }
                else
                {
                    return;
                }
            }
            else
            {
                this.currentColumn--;
            }

            this.sItemSub = this.sItem.SubItems[this.currentColumn];

            if (this.Columns[this.currentColumn].Width == 0 && !this.all_columns_zero())
            {
                this.move_back(edit);
                return;
            }

            this.edit_item();
        }

        /// <summary>
        /// Checks only the language columns, from index 1, since the id column is never edited.
        /// </summary>
        private bool all_columns_zero()
        {
            for (int i = 1; i < this.Columns.Count; i++)
            {
                if (this.Columns[i].Width > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A resize may leave the box out of place, so its text is committed while the box is in
        /// the list.
        /// </summary>
        private void EditableListView_ClientSizeChanged(object sender, EventArgs e)
        {
            if (this.rowsControl.Controls.Contains(this.editBox))
            {
                this.editBox_LostFocus(new object(), new EventArgs());
            }
        }

        private void editBox_LostFocus(object sender, EventArgs e)
        {
            this.leave_editbox();
        }

        /// <summary>
        /// Commits only when the text differs from the cell. TextChange gets the row and column
        /// keys at currentRow and currentColumn, or empty strings when those indices are past the
        /// lists. Any exception, such as no cell being chosen, is swallowed.
        /// </summary>
        private void leave_editbox()
        {
            try
            {
                if (this.sItemSub.Text != this.editBox.Text)
                {
                    Console.WriteLine("leave_editbox::" + this.sItemSub.Text);
                    this.sItemSub.Text = this.editBox.Text;
                    if (this.rows.Count > this.currentRow && this.columns.Count > this.currentColumn)
                    {
                        this.OnTextChange(this.rows[this.currentRow].ToString(), this.columns[this.currentColumn].ToString(), this.editBox.Text);
                    }
                    else
                    {
                        this.OnTextChange("", "", this.editBox.Text);
                    }
                }
            }
            catch (Exception e1)
            {
            }
        }

        private string newrow, newcol, delrow, selall, invsel;
        public static string TcPath;
        /// <summary>
        /// Places the box over sItemSub of sItem and styles it for the mode in IsEditing. It also
        /// updates currentRow and currentColumn, which move_forward, move_back and leave_editbox
        /// then use. The cell is searched from subitem 1, so the id cell is never boxed. When the
        /// cell is not found, i equals SubItems.Count.
        /// </summary>
        private void edit_item()
        {
            if (this.Items.Count > 0 && this.sItem != null)
            {
                int i = 1;
                while (i < this.sItem.SubItems.Count)
                {
                    if (this.sItem.SubItems[i] == this.sItemSub)
                    {
                        break;
                    }
                    i++;
                }
                if (i == 255)
                {
                    return;
                }
                if (this.Columns.Count <= i)
                {
                    return;
                }

                this.sItem.EnsureVisible();

                // p is the centre of the target column in scrolled content coordinates. Example:
                // widths 100, 150 and 120 with i = 2 give p = 100 + 150 + 60 = 310.
                int p = 0;
                for (int i1 = 0; i1 < i; i1++)
                {
                    p += this.Columns[i1].Width;
                }
                p += this.Columns[i].Width / 2;

                SCROLLINFO si = new SCROLLINFO();
                si.cbSize = Marshal.SizeOf(si);
                si.fMask = SIF_ALL;
                GetScrollInfo(this.Handle, 0, ref si);//scrolling

                // When that centre lies outside the visible range nPos to nPos + nPage, the list
                // is scrolled fully left and then a page right at a time until the centre shows.
                // disable_scroll keeps WndProc from hiding the box during these scrolls.
                if (p < si.nPos || p > si.nPos + si.nPage)
                {
                    this.disable_scroll = true;
                    SendMessage(this.Handle, WM_HSCROLL, SB_LEFT, 0);
                    for (int a = 0; a < si.nMax / si.nPage; a++)
                    {
                        si.cbSize = Marshal.SizeOf(si);
                        si.fMask = SIF_ALL;
                        GetScrollInfo(this.Handle, 0, ref si);
                        if (p > si.nPos && p < si.nPos + si.nPage)
                        {
                            break;
                        }
                        SendMessage(this.Handle, WM_HSCROLL, SB_PAGERIGHT, 0);
                    }
                    this.disable_scroll = false;
                }
                this.currentColumn = i;
                this.currentRow = 0;
                while (this.currentRow < this.Items.Count)
                {
                    if (this.Items[this.currentRow] == this.sItem)
                    {
                        break;
                    }
                    this.currentRow++;
                }
                // The box takes the column's width and the row's height and sits at the cell's
                // top-left corner, so it covers exactly that cell.
                this.editBox.Width = this.Columns[i].Width;
                this.editBox.Height = this.sItem.Bounds.Height;
                if (this.editBox.Font.Size != 8)
                    this.editBox.Font = new System.Drawing.Font(this.editBox.Font.Name, 8);
                this.editBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                this.editBox.Location = new System.Drawing.Point(this.sItemSub.Bounds.X, this.sItemSub.Bounds.Y);
                this.editBox.Text = this.sItemSub.Text;
                // The box must be a child of the list, or of its rows control, so that Bounds
                // coordinates, which are client-relative, place it over the cell.
                this.rowsControl.Controls.Add(this.editBox);
                this.editBox.BringToFront();
                this.editBox.Focus();
                this.editBox.Show();
                // Navigation mode shows a read-only, highlighted box with no caret. Editing mode
                // shows a normal writable box with a 1-pixel caret as tall as the box.
                if (!this.IsEditing)
                {
                    this.editBox.ReadOnly = true;
                    this.editBox.BackColor = System.Drawing.SystemColors.Highlight;
                    this.editBox.ForeColor = System.Drawing.SystemColors.HighlightText;
                    this.editBox.DeselectAll();
                    HideCaret(this.editBox.Handle);
                }
                else
                {
                    this.editBox.ReadOnly = false;
                    this.editBox.BackColor = System.Drawing.SystemColors.Window;
                    this.editBox.ForeColor = System.Drawing.SystemColors.WindowText;

                    CreateCaret(this.editBox.Handle, IntPtr.Zero, 1, this.editBox.Size.Height);
                    
                    ShowCaret(this.editBox.Handle);
                }



            }
        }

        /// <summary>
        /// Sizes each language column to its content, but never below 100 px. The id column keeps
        /// its width.
        /// </summary>
        public void autoResizeC()
        {
            for (int i = 1; i < this.Columns.Count; i++)
            {
                this.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                if (this.Columns[i].Width < 100)
                {
                    this.Columns[i].Width = 100;
                }
            }
        }

        public int IdS, IdE;

        /// <summary>
        /// Removes the row from both parallel lists. Unlike delete, it raises no RowDelete.
        /// </summary>
        public void removeRow(string row)
        {
            int r = this.getRow(row);
            if (r != -1)
            {
                this.Items.RemoveAt(r);
                this.rows.RemoveAt(r);
            }
        }

        /// <summary>
        /// Rebuilds the row for evt from its messages. The row is created when missing, or has its
        /// language cells cleared when present. A column is added for each language id not yet
        /// shown.
        /// </summary>
        public void updateRow(TCEVENTCONFIGLib.EvtCfgEvent evt)
        {
            int ri = this.getRow(evt.Id.ToString());

            if (ri == -1)
            {
                ListViewItem li = new ListViewItem();
                for (int i = 1; i < this.Columns.Count; i++)
                {
                    li.SubItems.Add("");
                }
                li.Name = evt.Id.ToString();
                li.UseItemStyleForSubItems = false;
                this.Items.Add(li);
                this.rows.Add(li.Name);
                // The new row is the appended one, the last item.
                ri = this.Items.Count - 1;
            }
            else
            {
                for (int i = 1; i < this.Columns.Count; i++)
                {
                    this.Items[ri].SubItems[i].Text = "";
                }
            }
            string s;
            string[] sli = new string[255];
            int langId = -1;
            try
            {
                // An exception here ends the update at once, leaving the row empty or cleared.
                langId = evt.GetFirstMessage(out s);
            }
            catch (Exception ef)
            {
                return;
            }
            int k = 0;
            for (int j = 0; j < 255; j++)
            {
                sli[j] = "";
            }
            // Messages are read while the returned language id is positive. An exception from
            // GetNextMessage sets it to -1, which ends the loop.
            while (langId > 0)
            {
                if (!this.Columns.ContainsKey(langId.ToString()))
                {
                    this.addColumn(langId.ToString(), LangId.GetLangName(langId.ToString()));
                }
                while (this.Columns[k].Name != langId.ToString())
                {
                    k++;
                }
                try
                {
                    this.setText(evt.Id.ToString(), langId.ToString(), s);
                    sli[k] = s;
                }
                catch (Exception ef)
                {
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(ef);
                }
                try
                {
                    langId = evt.GetNextMessage(ref s);
                }
                catch (Exception ef)
                {
                    langId = -1;
                }
                k = 0;
            }

            // A row whose text and cells are all empty is removed again. A new row always has
            // empty Text, so an event with no messages leaves no row behind.
            bool delit = true;
            for (int i = 0; i < this.Items[ri].SubItems.Count; i++)
            {
                if (this.Items[ri].SubItems[i].Text != "")
                {
                    delit = false;
                    break;
                }
            }

            if (this.Items[ri].Text == "")
            {
                if (delit)
                {
                    this.Items.RemoveAt(ri);
                    this.rows.RemoveAt(ri);
                }
            }
        }

        /// <summary>
        /// An empty column name is ignored here, while setText uses it to mean the row's own text.
        /// </summary>
        public void removeText(string row, string column)
        {
            int r = this.getRow(row);
            if (r != -1)
            {
                if (column != "")
                {
                    int c = this.getColumn(column);
                    if (c != -1)
                    {
                        this.Items[r].SubItems[c].Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Writes a cell by row name and column key. The empty column name writes the item text,
        /// which is the id column. Rows with fewer cells than columns are padded first. An unknown
        /// column yields index -1, and the resulting exception is shown through the error handler.
        /// </summary>
        public void setText(string row, string column, string text)
        {
            int r = this.getRow(row);
            if (r != -1)
            {
                if (column == "")
                {
                    this.Items[r].Text = text;
                    return;
                }
                int c = this.getColumn(column);


                if (this.Items[r].SubItems.Count < this.columns.Count)
                {
                    for (int i = this.Items[r].SubItems.Count - 1; i < this.Columns.Count; i++)
                    {
                        this.Items[r].SubItems.Add("");
                    }
                }
                try
                {
                    this.Items[r].SubItems[c].Text = text;
                }
                catch (Exception ef)
                {
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(ef.Message);
                }
            }
        }

        /// <summary>
        /// Finds the first item whose Name matches, or returns -1.
        /// </summary>
        private int getRow(string row)
        {
            if (this.Items.Count == 0)
            {
                return -1;
            }

            for (int i = 0; i < this.Items.Count; i++)
            {
                if (this.Items[i].Name == row)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Looks up the key in columns, not in the Columns headers, and returns -1 when it is
        /// absent.
        /// </summary>
        private int getColumn(string column)
        {
            if (this.columns.Count == 0)
            {
                return -1;
            }
            for (int i = 0; i < this.columns.Count; i++)
            {
                if (this.columns[i].ToString() == column)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Index of the boxed cell, set by edit_item and stepped by the key handlers. Column 0 is
        /// never used for editing.
        /// </summary>
        private int currentColumn;
        private int currentRow;

        /// <summary>
        /// True only while edit_item scrolls the list itself.
        /// </summary>
        private bool disable_scroll;

        private System.ComponentModel.Container components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                // Removes the filter that the constructor adds under Mono.
                Application.RemoveMessageFilter(this);
            }
            base.Dispose(disposing);
        }

        private TextBox editBox;
        /// <summary>The list itself, or under Mono the inner control that draws its rows.</summary>
        private Control rowsControl;
        /// <summary>
        /// The row and the cell that the box currently covers, or null before any cell is chosen.
        /// </summary>
        private ListViewItem sItem;
        private ListViewItem.ListViewSubItem sItemSub;
    }
}
