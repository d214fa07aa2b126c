using System.Windows.Forms;

namespace DorreTor.eDoc
{

// Represents a  ListView control which automatically adjusts the column widths such that 
// the final (right-most) column is as wide as possible
//
// To use:
//  dim tLV As New FullColumnListView()
//  dim h as ColumnHeader
//  h = tLV.Columns.Add(...)
//  h = tLV.Columns.Add(...)
//  h = tLV.Columns.Add(...)
//
//  You don't have to set the width of the headers with this method, they'll change automatically

public class FullColumnListView : ListView
{
    public FullColumnListView() : base()
    {
        // Add the ClientSizeChanged event handler
        ClientSizeChanged += new System.EventHandler(FullColumnListView_ClientSizeChanged);
    }

    private void FullColumnListView_ClientSizeChanged(object sender, System.EventArgs e)
    {
        // Call AdjustColumns for the current client size of the ListView control
        // without autoSize
        AdjustColumns(this.ClientSize.Width, false);
    }

    /// <summary>
    /// This hides ListView.View, so the column refit runs only when the property is set through a
    /// FullColumnListView reference.
    /// </summary>
    public new View View
    {
        set
        {
            base.View = value;
            AdjustColumns(this.ClientSize.Width, true);

            // Force a paint
            Invalidate();
        }
        get { return base.View; }
    }

    /// <summary>
    /// Represents the WINDOWPOS Win32 structure.
    /// </summary>
    public  struct WINDOWPOS
    {
        public System.IntPtr hwnd;
        public System.IntPtr hwndInsertAfter;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public int flags;
    }

    /// <summary>
    /// Only WM_WINDOWPOSCHANGING is handled here; it is then passed on to the base like every
    /// other message.
    /// </summary>
    protected override void WndProc (ref Message m)
    {
        // if a WM_WINDOWPOSCHANGING message we need to adjust columns
        //
        // the reason we don't catch WM_SIZE is that we may need to handle
        // horizontal scrolling, which in this implementation we  do;
        // in this case the x window position can be set as low as -2400
				
        const int WM_WINDOWPOSCHANGING = 0x0046;
        if (m.Msg == WM_WINDOWPOSCHANGING)
        {
            const int SWP_NOSIZE = 0x0001;
            WINDOWPOS w = (WINDOWPOS)m.GetLParam(typeof(WINDOWPOS));
				
            if ( (w.flags & SWP_NOSIZE) == 0)
            {
                // if the new width is smaller than the current width, use the new width.
                // This prevents the extra width of the command button being used
                // and forcing horizontal scrolling to appear.
                if (w.cx < this.Bounds.Width)
                {
                    // The new outer width minus the border and scrollbar allowance gives the
                    // client width to share out; for example cx 400, bounds 420 and client 400
                    // give 380.
                    AdjustColumns(w.cx -  (this.Bounds.Width - this.ClientSize.Width), false);
                }
            }
            base.WndProc (ref m);
        }
        else
        {
            base.WndProc (ref m);
        }
    }

    /// <summary>
    /// Adjusts the column headings so that full width is covered
    /// </summary>
    private void AdjustColumns(int width, bool autoSize)
    {
        // In the designer nothing is resized, so designer-set widths are kept as they stand.
        for (int i=0; i < Columns.Count && !this.DesignMode; i++)
        {
            // The fill-remaining width is used only when autoSize is set, which happens only
            // through the View setter.
            if (i == Columns.Count-1 && autoSize)
            {
                // specifying -2 causes the column to resize to fit the remaining space (see MSDN)
                Columns[i].Width = -2;
            }
            else
            {
                // Integer division leaves the remainder unused; 3 columns across 100 pixels get 33
                // each, covering 99.
                Columns[i].Width = width / Columns.Count;
            }
        }
    }
}
}
