/*
 * Gives C1DockingTab controls one fixed Office 2007 blue look: the constructor styles each new
 * instance, and the static SetStyle can apply the same look to any existing tab control.
 */
using C1.Win.C1Command;
using System.Windows.Forms;
using System.Drawing;

namespace Base.CustomControls
{
    public class C1DockingTabExtend : C1DockingTab
    {
        public C1DockingTabExtend()
        {
            SetStyle(this);
        }

        public static void SetStyle(C1DockingTab dockingTab)
        {
            // Position, selected page and tab order are overwritten as well, so any layout set on
            // the control before this call is lost.
            dockingTab.Location = new Point(0, 0);
            dockingTab.SelectedIndex = 0;
            dockingTab.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dockingTab.TabIndex = 0;
            dockingTab.TabsSpacing = 5;
            dockingTab.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            dockingTab.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            dockingTab.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
        }
    }
}
