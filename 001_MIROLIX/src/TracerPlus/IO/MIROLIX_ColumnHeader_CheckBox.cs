/*
 * Draws a check box glyph near the left edge of a grid column header, on top of the normal header
 * painting, and flips a flag when a click lands inside it. Paint stores the glyph's rectangle
 * relative to the cell, which matches the cell-relative click location. A click before the first
 * paint therefore hits an empty rectangle and changes nothing. A hit repaints the cell so the new
 * state shows.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// A column header that draws a "check all" box; a click on the box toggles CheckAll.
    /// </summary>
    public class MIROLIX_ColumnHeader_CheckBox : DataGridViewColumnHeaderCell
    {
        private bool m_bCheckAll = false;
        private Rectangle m_rcCheckBox = Rectangle.Empty;

        public bool CheckAll
        {
            get { return m_bCheckAll; }
        }

        protected override void Paint(Graphics pGraphics, Rectangle rcClip, Rectangle rcCell, int nRowIndex, DataGridViewElementStates eState, object pValue, object pFormattedValue, string sErrorText, DataGridViewCellStyle pStyle, DataGridViewAdvancedBorderStyle pBorderStyle, DataGridViewPaintParts eParts)
        {
            base.Paint(pGraphics, rcClip, rcCell, nRowIndex, eState, pValue, pFormattedValue, sErrorText, pStyle, pBorderStyle, eParts);
            Size szBox = CheckBoxRenderer.GetGlyphSize(pGraphics, CheckBoxState.UncheckedNormal);
            // Centers the glyph vertically: a 24-pixel cell and a 13-pixel glyph give (24 - 13) /
            // 2 = 5.
            Point ptBox = new Point(rcCell.X + 4, rcCell.Y + (rcCell.Height - szBox.Height) / 2);
            m_rcCheckBox = new Rectangle(ptBox.X - rcCell.X, ptBox.Y - rcCell.Y, szBox.Width, szBox.Height);
            CheckBoxRenderer.DrawCheckBox(pGraphics, ptBox, m_bCheckAll ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (m_rcCheckBox.Contains(e.Location))
            {
                m_bCheckAll = !m_bCheckAll;
                if (this.DataGridView != null)
                {
                    this.DataGridView.InvalidateCell(this);
                }
            }
            base.OnMouseClick(e);
        }
    }
}
