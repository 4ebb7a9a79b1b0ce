/*
 * A ListView with double buffering turned on, which cuts down flicker during frequent redraws.
 */
using System.Windows.Forms;

namespace IxveTec.Controls
{
    public class FlickerFreeListView : ListView
    {
        public FlickerFreeListView()
        {
            DoubleBuffered = true;
        }
    }
}
