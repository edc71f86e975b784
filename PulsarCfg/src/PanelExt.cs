/*
 * The panel that hosts the stage: it keeps its child (the Flash control) centred while the panel
 * is larger than the child, and scrolls it from the top left corner when the panel is smaller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PulsarCfg
{
    public class PanelExt : Panel
    {
        public Control child;

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (child != null)
            {
                Point scroll = AutoScrollPosition;
                child.Location = new Point(Math.Max(0, (ClientSize.Width - child.Width) / 2) + scroll.X,
                                           Math.Max(0, (ClientSize.Height - child.Height) / 2) + scroll.Y);
            }
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            PerformLayout();
        }
    }
}
