/*
 * A combo box that fills itself with common font point sizes from 8 to 72 when created with no
 * items; items added before then, such as in the designer, are left as they are.
 */
using System.Windows.Forms;

namespace FennoDex
{
    internal class FontSizeComboBox : ComboBox
    {
        public FontSizeComboBox() : base()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (Items.Count == 0)   // Designcで外部設定すると崩れるので止め
            {
                InitItems();
            }
        }

        private void InitItems()
        {
            float[] sizes = new float[] { 8.0f, 9.0f, 10.0f, 11.0f, 12.0f, 14.0f, 16.0f, 18.0f, 20.0f, 22.0f, 24.0f, 26.0f, 28.0f, 36.0f, 48.0f, 72.0f };
            foreach (var size in sizes)
            {
                Items.Add(size.ToString());
            }
        }
    }
}
