/*
 * A log entry for a refused request; its action label is always DENIED.
 */
using System;

namespace JalteTra
{
  internal class Denied : BaseEntry
  {
    internal Denied(int userIndex, int vendorIndex, int featureIndex, DateTime time)
      : base(userIndex, vendorIndex, featureIndex, time)
    {}

    override internal string actionString()
    {
      return "DENIED";
    }
  }
}
