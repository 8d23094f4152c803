/*
 * Buckets license change entries into one list per user and feature, so that usage time can be
 * summed for each user and feature. The constructor fills a users-by-features grid with empty
 * lists. Add then puts each entry into its cell, and puts a vendor-wide reset entry into every
 * cell whose feature belongs to that vendor. GetListPerFeature returns the grid's own list object,
 * not a new list.
 */
using System;
using System.Collections.Generic;

namespace JalteTra
{
    class ChangeLicenseListPerUserFeature
    {
        private Symbols symbols;
        // [userIndex][featureIndex]=>List<ChangeLicense>
        private List<List<List<ChangeLicense>>> data;

        internal ChangeLicenseListPerUserFeature(int userCount, int featureCount, Symbols symbols)
        {
            this.symbols = symbols;
            this.data = new List<List<List<ChangeLicense>>>(userCount);
            for (int ui = 0; ui < userCount; ui++)
            {
                List<List<ChangeLicense>> perFeature = new List<List<ChangeLicense>>(featureCount);
                for (int fi = 0; fi < featureCount; fi++)
                {
                    perFeature.Add(new List<ChangeLicense>());
                }
                this.data.Add(perFeature);
            }
        }

        private void Add(int userIndex, int featureIndex, ChangeLicense entry)
        {
            // A reset carries -1 for user and feature, so it cannot be used as an index. Instead
            // it is added to every user's list for each feature whose vendor index from Symbols
            // matches, so each list sees the reset among its other entries.
            if (entry.Type == ChangeLicense.ChangeType.AllIn)
            {
                for (int ui = 0; ui < data.Count; ui++)
                {
                    for (int fi = 0; fi < data[ui].Count; fi++)
                    {
                        if (entry.VendorIndex == symbols.GetVendorIndex(fi))
                        {
                            data[ui][fi].Add(entry);
                        }
                    }
                }
                return;
            }
            data[userIndex][featureIndex].Add(entry);
        }
        internal void Add(List<ChangeLicense> changeLicenseList, Parameters parameters)
        {
            foreach (ChangeLicense entry in changeLicenseList)
            {
                // Stops at the first entry dated after EndDay, so no later entry is added,
                // whatever its own date. Entries before StartDay are still added and are clipped
                // when spans are measured.
                if (entry.Time.Date > parameters.EndDay)
                {
                    return;
                }
                Add(entry.UserIndex, entry.FeatureIndex, entry);
            }
        }
        internal List<ChangeLicense> GetListPerFeature(int userIndex, int featureIndex)
        {
            return data[userIndex][featureIndex];
        }

    }
}
