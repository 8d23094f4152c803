/*
 * A log entry for a license change, tagged with one of four change kinds; actionString maps the
 * kind to the upper-case label shown for it.
 */
using System;

namespace JalteTra
{
  internal class ChangeLicense : BaseEntry
  {
    internal enum ChangeType
    {
      In,
      Out,
      AllIn,
      Shutdown
    };

    private ChangeType type;

    internal ChangeType Type { get { return type; } }

    internal ChangeLicense(int userIndex, int vendorIndex, int featureIndex, DateTime time, ChangeType type)
      : base(userIndex, vendorIndex, featureIndex, time)
    {
      this.type = type;
    }

    override internal string actionString()
    {
      switch (type)
      {
        case ChangeType.In: return "IN";
        case ChangeType.Out: return "OUT";
        case ChangeType.AllIn: return "RESET";
        case ChangeType.Shutdown: return "SHUTDOWN";
        // Any value outside the four declared kinds yields an empty label.
        default: return "";
      }
    }
  }
}
