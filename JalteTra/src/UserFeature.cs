/*
 * A user-feature key compared on both indexes; the hash shifts the user index left by 8 bits and
 * adds the feature index, so user 1, feature 2 hashes to 258.
 */
using System.Collections.Generic;

namespace JalteTra
{
  internal struct UserFeature
  {
    internal int UserIndex;
    internal int FeatureIndex;

    // コンストラクタ
    internal UserFeature(int userIndex, int featureIndex)
    {
      UserIndex = userIndex;
      FeatureIndex = featureIndex;
    }
  }

  internal class UserFeatureComparer : IEqualityComparer<UserFeature>
  {
    public bool Equals(UserFeature x, UserFeature y)
    {
      return (x.UserIndex == y.UserIndex) && (x.FeatureIndex == y.FeatureIndex);
    }

    public int GetHashCode(UserFeature obj)
    {
      return obj.FeatureIndex + (obj.UserIndex << 8);
    }
  }
}
