/*
 * A two-column details ListView whose second cell can be edited in place by a control registered
 * per item through AddEditor. A mouse-up on an item, or F2 or Return on the selection, runs
 * RaiseBeginEdit: it accepts any open edit, raises BeginEdit, then lays the item's editor over the
 * value cell and focuses it. The edit ends in AcceptEdit, which raises EndEdit and writes the
 * returned value into the cell, or in CancelEdit, which leaves the cell as it was. Scrolling,
 * resizing, column resizing, losing focus, and Return or Escape in a child editor each trigger one
 * of them; m_NowEditing and m_ActiveControl hold the open edit and are cleared when it ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace DorreTor.eDoc
{
    public class EditableListView: ListView
    {
        private const int WM_HSCROLL = 0x114;
        private const int WM_VSCROLL = 0x115;
        private const int WM_MOUSEWHEEL = 0x20A;

        private ColumnHeader colName;
        private ColumnHeader colValue;
    
        public event EditEventHandler BeginEdit;
        public event EditEventHandler EndEdit;

        private bool m_Editable = true;
        /// <summary>
        /// AcceptEdit and CancelEdit act only while both this item and m_ActiveControl are set.
        /// </summary>
        private ListViewItem m_NowEditing = null;
        private System.Windows.Forms.Control m_ActiveControl = null;
        /// <summary>
        /// Items with no entry here cannot be edited; setting a second control for the same item
        /// replaces the first.
        /// </summary>
        private Dictionary<ListViewItem, System.Windows.Forms.Control> m_Editors =
            new Dictionary<ListViewItem, System.Windows.Forms.Control>();

        public System.Windows.Forms.Control ActiveControl
        {
            get { return m_ActiveControl; }
            set { m_ActiveControl = value; }
        }

        public ListViewItem NowEditing
        {
            get { return m_NowEditing; }
            set { m_NowEditing = value; }
        }

        public bool Editable
        {
            get { return m_Editable; }
            set { m_Editable = value; }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because FixColumns reads the widths of the column
        /// headers it creates.
        /// </summary>
        public EditableListView()
        {
            InitializeComponent();
            FixColumns();
        }

        public void ClearEditors()
        {
            m_Editors.Clear();
        }

        public void AddEditor(ListViewItem item, System.Windows.Forms.Control c)
        {
            // The indexer assignment replaces an existing entry instead of throwing on a duplicate
            // item.
            m_Editors[item] = c;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // The editor is placed at the cell's bounds when the edit starts and would no longer
            // match the cell after a scroll, so any scroll or wheel message ends the edit.
            if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL)
                AcceptEdit();
        }

        public class EditEventArgs: EventArgs
        {
            /// <summary>
            /// Handlers set CancelEdit to veto; in EndEdit they may also replace Value, which
            /// AcceptEdit then writes into the cell.
            /// </summary>
            public ListViewItem EditItem = null;
            public bool CancelEdit = false;
            public System.Windows.Forms.Control EditControl = null;
            public string Value = null;

            public EditEventArgs(ListViewItem item, System.Windows.Forms.Control c, string val)
            {
                this.EditItem = item;
                this.EditControl = c;
                this.Value = val;
            }
        }

        public delegate void EditEventHandler(object source, EditEventArgs args);

        private void EditableListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Only a change to the name column refits the value column; FixColumns resizing column
            // 1 raises this event again with index 1, which does nothing here.
            if (e.ColumnIndex == 0) FixColumns();
        }

        private void EditableListView_Resize(object sender, EventArgs e)
        {
            AcceptEdit();
        }

        /// <summary>
        /// Завершение правки
        /// </summary>
        public void AcceptEdit()
        {
            if (m_NowEditing != null && m_ActiveControl!=null)
            {
                // Уведомляем об окончании правки
                EditEventArgs args = new EditEventArgs(m_NowEditing, m_ActiveControl, m_ActiveControl.Text);
                if (EndEdit != null)
                {
                    try
                    {
                        // Exceptions from EndEdit handlers are swallowed, so the cell update and
                        // the hiding of the editor still happen.
                        EndEdit(this, args);
                    }
                    catch { }
                }
                // Column 1 holds the value; if the editor text is "12" and a handler sets Value to
                // "12.00", the cell shows "12.00".
                if (!args.CancelEdit) m_NowEditing.SubItems[1].Text = args.Value;
                m_NowEditing = null;
                // State is cleared before Hide so that a Leave raised by hiding the focused editor
                // finds nothing to accept and EndEdit is raised once.
                System.Windows.Forms.Control c = m_ActiveControl;
                m_ActiveControl = null;
                c.Hide();
            }
        }

        /// <summary>
        /// Отмена правки
        /// </summary>
        public void CancelEdit()
        {
            if (m_NowEditing != null && m_ActiveControl!=null)
            {
                // Уведомляем об окончании правки
                if (EndEdit != null)
                {
                    // Here the cell's current text is passed instead of the editor's, with
                    // CancelEdit already set; exceptions from the handler propagate to the caller.
                    EditEventArgs args = new EditEventArgs(
                        m_NowEditing, m_ActiveControl, m_NowEditing.SubItems[1].Text);
                    args.CancelEdit = true;
                    EndEdit(this, args);
                }

                m_NowEditing = null;
                // State is cleared before Hide for the same reason as in AcceptEdit.
                System.Windows.Forms.Control c = m_ActiveControl;
                m_ActiveControl = null;
                c.Hide();
            }
        }

        private void FixColumns()
        {
            // With a client width of 325 and colName at 120, delta is 200 and colValue becomes 200
            // wide; if delta is 10 or less, colValue keeps its width.
            int delta = ClientRectangle.Width - 5 - colName.Width;
            if (delta > 10) colValue.Width = delta;
        }

        private void EditableListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            AcceptEdit();
        }

        private void EditableListView_MouseUp(object sender, MouseEventArgs e)
        {
            RaiseBeginEdit(GetItemAt(e.X, e.Y));
        }

        private void RaiseBeginEdit(ListViewItem item)
        {
            // Any open edit is accepted first, so at most one editor is shown at a time.
            AcceptEdit();

            if (!Editable) return;
            if (item == null) return;
            // An editable item needs a value subitem at index 1.
            if (item.SubItems.Count < 2) return;

            m_NowEditing = item;
            // On a miss TryGetValue sets m_ActiveControl to null, so the item stays recorded but
            // AcceptEdit and CancelEdit then do nothing for it.
            if (!m_Editors.TryGetValue(m_NowEditing, out m_ActiveControl)) return;
            ListViewItem.ListViewSubItem subItem = m_NowEditing.SubItems[1];

            EditEventArgs args = new EditEventArgs(m_NowEditing, m_ActiveControl, subItem.Text);

            // Уведомляем о начале редактирования
            if (BeginEdit != null)
            {
                BeginEdit(this, args);
                // A veto runs CancelEdit, which clears m_ActiveControl, so the null check below
                // skips showing the editor.
                if (args.CancelEdit) CancelEdit();
            }

            //
            //  Определим область редактирования
            //
            Rectangle rect = subItem.Bounds;

            // ширина не может вылезать за рамки окна листвью
            if (rect.Right > ClientRectangle.Width)
                rect.Width = ClientRectangle.Width - rect.Left;
            // The editor is clipped to the client area; a cell spanning 120 to 340 in a 325-wide
            // list gets width 205.
            if (rect.Bottom > ClientRectangle.Height)
                rect.Height = ClientRectangle.Height - rect.Top;

            if (m_ActiveControl != null)
            {
                m_ActiveControl.Bounds = rect;
                m_ActiveControl.Text = subItem.Text;
                // A ComboBox editor opens its list at once.
                if (m_ActiveControl is ComboBox) ((ComboBox)m_ActiveControl).DroppedDown = true;
                m_ActiveControl.Visible = true;
                m_ActiveControl.BringToFront();
                // The editor takes focus so that leaving it later raises Leave, which accepts the
                // edit.
                m_ActiveControl.Focus();
            }
        }

        private void EditableListView_KeyUp(object sender, KeyEventArgs e)
        {
            if (SelectedItems.Count == 0) return;

            // F2 and Return edit the first selected item.
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Return)
                RaiseBeginEdit(SelectedItems[0]);
        }

        private void EditableListView_ControlAdded(object sender, ControlEventArgs e)
        {
            // Only controls added as children of this list get these handlers, so an editor ends
            // the edit by key or focus loss only if it sits in Controls.
            e.Control.Leave += new EventHandler(Control_Leave);
            e.Control.KeyUp += new KeyEventHandler(Control_KeyUp);
        }

        private void Control_KeyUp(object sender, KeyEventArgs e)
        {
            // After the edit ends, focus goes back to the list.
            if (e.KeyCode == Keys.Escape) { CancelEdit(); this.Focus(); }
            if (e.KeyCode == Keys.Return) { AcceptEdit(); this.Focus(); }
        }

        private void Control_Leave(object sender, EventArgs e)
        {
            AcceptEdit();
        }

        private void EditableListView_ClientSizeChanged(object sender, EventArgs e)
        {
            FixColumns();
        }

        private void EditableListView_Leave(object sender, EventArgs e)
        {
            AcceptEdit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // colName
            // 
            this.colName.Tag = "colPropName";
            this.colName.Text = "Name";
            this.colName.Width = 120;
            // 
            // colValue
            // 
            this.colValue.Tag = "colPropValue";
            this.colValue.Text = "Value";
            this.colValue.Width = 200;
            // 
            // EditableListView
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colValue});
            this.FullRowSelect = true;
            this.GridLines = true;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.View = System.Windows.Forms.View.Details;
            this.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.EditableListView_ColumnWidthChanged);
            this.ClientSizeChanged += new EventHandler(this.EditableListView_ClientSizeChanged);
            this.Resize += new System.EventHandler(this.EditableListView_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EditableListView_MouseUp);
            this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.EditableListView_ControlAdded);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditableListView_KeyUp);
            this.ColumnWidthChanging += new ColumnWidthChangingEventHandler(EditableListView_ColumnWidthChanging);
            this.Leave += new EventHandler(EditableListView_Leave);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
