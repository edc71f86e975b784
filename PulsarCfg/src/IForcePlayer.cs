/*
 * The stage control. A right click is handed to buttondel (with the client point in LParam) in
 * place of the player's own menu, and the keys typed while the stage has the focus go to
 * backFocusDel, so that the editor's shortcuts keep working.
 */
using System.Windows.Forms;
using AxShockwaveFlashObjects;

namespace PulsarCfg
{
    public class IForcePlayer : AxShockwaveFlash
    {
        public delegate void NotifyButtonRightButtonDel(Message m);
        public delegate void SetBackFocusDel(Message m);

        public NotifyButtonRightButtonDel buttondel;
        public SetBackFocusDel backFocusDel;

        const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_RBUTTONDOWN = 0x204, WM_RBUTTONUP = 0x205;

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_RBUTTONDOWN:
                    if (buttondel != null)
                        buttondel(m);
                    return;
                case WM_RBUTTONUP:
                    return;
                case WM_KEYDOWN:
                case WM_KEYUP:
                    if (backFocusDel != null)
                    {
                        backFocusDel(m);
                        return;
                    }
                    break;
            }
            base.WndProc(ref m);
        }
    }
}
