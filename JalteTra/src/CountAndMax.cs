/*
 * A running count paired with the peak it reached; Increment raises the peak with the count, and
 * Decrement lowers it to the count only when asked.
 */
namespace JalteTra
{
  internal struct CountAndMax
  {
    internal int Count;
    internal int Max;
    // コンストラクタ（構造体の場合は初期値無し）
    internal CountAndMax(int count, int max)
    {
      Count = count;
      Max = max;
    }

    internal void Increment()
    {
      Count++;
      if (Max < Count)
      {
        Max = Count;
      }
    }
    internal void Decrement(bool updateMax)
    {
      Count--;
      if (updateMax && Count < Max)
      {
        Max = Count;
      }
    }
  }

}
