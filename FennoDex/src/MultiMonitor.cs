/*
 * Keeps a window rectangle inside a monitor's working area. DenkiUIM_AdjustRectMM reads a level
 * from the flags, picks the primary screen's area or, with more than one monitor, the area of the
 * screen Screen.FromRectangle returns for the window, and hands both to MoveWindowIfOverArea,
 * which shifts the window back inside without resizing it.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace FennoDex
{
    internal class MultiMonitor
    {
        private static bool MoveWindowIfOverArea(Rectangle pArea, ref Rectangle crWnd, int nLevel)
        {
            Rectangle rect, wnd;
            bool changed = false;

            wnd = crWnd;
            rect = pArea;
            // Level 1 tolerates a window up to 6 px off any edge before moving it. Width and
            // Height grow by 12, 6 on each side.
            if (nLevel == 1)
            {
                // 外側に拡大
                // (粗い設定と見る方が妥当)
                rect.X -= 6;
                rect.Y -= 6;
                rect.Width += 12;
                rect.Height += 12;
            }

            // Edges are tested against the widened area but moved to the real one; e.g. in a 0 to
            // 1920 area at level 1, a window at X = -4 stays and one at X = -10 moves to 0.
            if (wnd.Left < rect.Left)
            {
                wnd.X = pArea.Left;
                wnd.Width = crWnd.Width;
                changed = true;
            }
            if (wnd.Top < rect.Top)
            {
                wnd.Y = pArea.Top;
                wnd.Height = crWnd.Height;
                changed = true;
            }
            // Right overflow aligns the right edge with the area, e.g. X = 1900 and width 400 in a
            // 0 to 1920 area move to X = 1520; a window wider than the area is pinned to the left
            // edge instead.
            if (rect.Right < wnd.Right)
            {
                wnd.X = pArea.Right - crWnd.Width;
                if (wnd.Left < pArea.Left)
                {
                    wnd.X = pArea.Left;
                }
                changed = true;
            }
            if (rect.Bottom < wnd.Bottom)
            {
                wnd.Y = pArea.Bottom - crWnd.Height;
                if (wnd.Top < pArea.Top)
                {
                    wnd.Y = pArea.Top;
                }
                changed = true;
            }

            if (changed)
            {
                crWnd = wnd;
                return true;
            }
            return false;
        }

        internal static bool DenkiUIM_AdjustRectMM(ref Rectangle crWnd, uint dwFlags)
        {
            int nLevel;

            // The low four bits hold the level plus one: 0 means no adjustment, 1 the strict level
            // 0, 2 the level with the 6 px margin.
            nLevel = (int)dwFlags & 15;
            if (nLevel == 0)
                return false;
            nLevel--;

            // 位置調整
            Rectangle crArea = Screen.PrimaryScreen.WorkingArea;
            int nMonitors = Screen.AllScreens.Count();
            // Runs at most once; it only replaces the primary area when more than one monitor
            // exists.
            while (nMonitors > 1)
            {
                // 移動ウィンドウと交差がある最初のモニタ
                Screen sc = Screen.FromRectangle(crWnd);
                if (sc == null)
                    break;
                crArea = sc.WorkingArea;
                break;
            }
            return MoveWindowIfOverArea(crArea, ref crWnd, nLevel);
        }
    }
}
