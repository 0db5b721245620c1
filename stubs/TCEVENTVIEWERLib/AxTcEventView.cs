// A plain stand-in for the events viewer of the PLC runtime's event logger (TCEVENTVIEWERLib and
// its control AxTCEVENTVIEWERLib.AxTcEventView), written for this program. The event logger is a
// device this machine does not have, so the viewer shows an empty list of active events.

using System.ComponentModel;
using System.Windows.Forms;

namespace TCEVENTVIEWERLib
{
    /// <summary>
    /// The columns of the events viewer.
    /// </summary>
    public enum TCEVENTVIEW_COLUMNS
    {
        COLUMN_SOURCE = 0,
        COLUMN_ID = 1,
        COLUMN_MESSAGE = 2,
        COLUMN_TIME = 3,
    }
}

namespace AxTCEVENTVIEWERLib
{
    /// <summary>
    /// The list of the active events of the event logger. Without an event logger it stays empty.
    /// </summary>
    public class AxTcEventView : UserControl, ISupportInitialize
    {
        private readonly ListView list;

        public AxTcEventView()
        {
            list = new ListView();
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Columns.Add(ColumnText(TCEVENTVIEWERLib.TCEVENTVIEW_COLUMNS.COLUMN_SOURCE), 80);
            list.Columns.Add(ColumnText(TCEVENTVIEWERLib.TCEVENTVIEW_COLUMNS.COLUMN_ID), 60);
            list.Columns.Add(ColumnText(TCEVENTVIEWERLib.TCEVENTVIEW_COLUMNS.COLUMN_MESSAGE), 300);
            list.Columns.Add(ColumnText(TCEVENTVIEWERLib.TCEVENTVIEW_COLUMNS.COLUMN_TIME), 140);
            Controls.Add(list);
        }

        /// <summary>
        /// The state of the original ActiveX control. Accepted and ignored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private static string ColumnText(TCEVENTVIEWERLib.TCEVENTVIEW_COLUMNS column)
        {
            switch (column)
            {
                case TCEVENTVIEWERLib.TCEVENTVIEW_COLUMNS.COLUMN_SOURCE:
                    return "Source";
                case TCEVENTVIEWERLib.TCEVENTVIEW_COLUMNS.COLUMN_ID:
                    return "Id";
                case TCEVENTVIEWERLib.TCEVENTVIEW_COLUMNS.COLUMN_MESSAGE:
                    return "Message";
                default:
                    return "Time";
            }
        }
    }
}
