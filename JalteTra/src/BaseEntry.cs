/*
 * Abstract base for one log entry: it holds user, vendor and feature indexes plus a time, all
 * fixed by the constructor and read through properties, while each subclass supplies its action
 * label.
 */
using System;

namespace JalteTra
{
  internal abstract class BaseEntry
  {
    protected int userIndex;
    protected int vendorIndex;
    protected int featureIndex;
    private DateTime time;

    internal abstract string actionString();

    internal int UserIndex { get { return userIndex; } }
    internal int VendorIndex { get { return vendorIndex; } }
    internal int FeatureIndex { get { return featureIndex; } }
    internal DateTime Time { get { return time; } }

    internal BaseEntry(int userIndex, int vendorIndex, int featureIndex, DateTime time)
    {
      this.userIndex = userIndex;

      this.vendorIndex = vendorIndex;
      this.featureIndex = featureIndex;

      this.time = time;
    }
  }
}
