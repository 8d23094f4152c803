/*
 * A combo box that lists Feature objects ordered by a ProductSortKey built from each feature's
 * vendor name and name, and returns the chosen one.
 */
using System.Linq;
using System.Windows.Forms;

namespace FennoDex
{
    internal class NWFeatureComboBox : ComboBox
    {
        internal void SetFeatures(Feature[] features)
        {
            // Clearing first means each call replaces the whole list. A null array throws when
            // OrderBy runs.
            Items.Clear();
            foreach (var item in features.OrderBy(f => new ProductSortKey(f.VendorName, f.Name)))
            {
                Items.Add(item);
            }
        }

        internal Feature SelectedFeature
        {
            // Null when nothing is selected or the selected item is not a Feature.
            get { return this.SelectedItem as Feature; }
        }
    }
}
