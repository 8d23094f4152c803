/*
 * Counts open uses per user-feature pair. Increment returns true only when a pair is added.
 * Decrement returns true only when the count drops below 1 and the pair is removed; decrementing
 * an absent pair changes nothing.
 */
using System.Collections.Generic;

namespace JalteTra
{
  internal class UsedUserFeatureDictionary : Dictionary<UserFeature, int>
  {
    // コンストラクタ
    internal UsedUserFeatureDictionary()
      : base(new UserFeatureComparer())
    {
    }

    internal bool Increment(UserFeature feature)
    {
      int num;
      if (this.TryGetValue(feature, out num))
      {
        this[feature] = num + 1;
        return false;
      }

      this[feature] = 1;
      return true;
    }

    internal bool Decrement(UserFeature feature)
    {
      int num;
      if (this.TryGetValue(feature, out num))
      {
        num--;
        if (num < 1)
        {
          this.Remove(feature);
          return true;
        }
        this[feature] = num;
      }
      return false;
    }
  }
}
