/*
 * A DataGridView that turns on double buffering and all-painting-in-WM_PAINT when it is built, so
 * redrawing the download list flickers less.
 */
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.LiveUpdate
{
    class DoubleBufferedDataGridView : DataGridView
    {
        public DoubleBufferedDataGridView()
        {
            SetStyle(
            ControlStyles.AllPaintingInWmPaint
            | ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.DoubleBuffer, true);

            UpdateStyles();

            DoubleBuffered = true;
        }
    }
}
