/*
 * Tracks 24 hourly slots of use count and peak for each feature over one day. A start at hour h
 * counts in hour h and in every later hour. An end at hour h lowers that hour's count but keeps
 * its peak, and lowers both count and peak in later hours. GetUsedCount reads the peaks back as a
 * maximum and an average.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalteTra
{
  internal class FeatureUsedCount24
  {
    private Symbols symbols;
    private List<CountAndMax[]> data;

    internal FeatureUsedCount24(int count, Symbols symbols)
    {
      this.symbols = symbols;

      data = new List<CountAndMax[]>(count);
      for (int i = 0; i < count; i++)
      {
        data.Add(new CountAndMax[24]);
      }
    }

    /// <summary>1けん増やす</summary>
    /// <param name="featureIndex">機能の添字</param>
    /// <param name="time">機能を使い始めた日時</param>
    internal void Increment(int featureIndex, DateTime time)
    {
      for (int h = time.Hour; h < 24; h++)
      {
        // CountAndMax is a struct, so the slot is copied, changed and written back; without the
        // write-back the change is lost.
        CountAndMax data = this.data[featureIndex][h];
        data.Increment();
        this.data[featureIndex][h] = data;
      }
    }

    /// <summary>1けん減らす</summary>
    /// <param name="featureIndex">機能の添字</param>
    /// <param name="time">機能を使い終わった日時</param>
    internal void Decrement(int featureIndex, DateTime time)
    {
      CountAndMax data = this.data[featureIndex][time.Hour];
      if (data.Count > 0)
      {
        data.Decrement(false);
        this.data[featureIndex][time.Hour] = data;
      }

      // Example: a use from 9 to 11 leaves hours 9 to 11 with peak 1 and later hours at count and
      // peak 0.
      for (int h = time.Hour + 1; h < 24; h++)
      {
        data = this.data[featureIndex][h];
        if (data.Count > 0)
        {
          data.Decrement(true);
          this.data[featureIndex][h] = data;
        }
      }
    }

    internal void ClearCount(int vendorIndex)
    {
      for (int i = 0; i < data.Count; i++)
      {
        // Matching features get their counts zeroed while their peaks are kept.
        if (symbols.GetVendorIndex(i) == vendorIndex)
        {
          for (int j = 0; j < data[i].Count(); j++)
          {
            data[i][j] = new CountAndMax(0, data[i][j].Max);
          }
        }
      }
    }

    /// <summary>ピークを引き継ぐ</summary>
    internal void ResetMax()
    {
      for (int i = 0; i < data.Count; i++)
      {
        // The uses still open at hour 23 become the count and peak of every slot, so 2 open uses
        // give (2, 2) throughout.
        CountAndMax last = data[i].Last();
        for (int j = 0; j < data[i].Count(); j++)
        {
          data[i][j] = new CountAndMax(last.Count, last.Count);
        }
      }
    }

    /// <param name="lastHour">最終時間、負の値は配列の最後までを対象とする</param>
    internal GetUsedCountResult GetUsedCount(int featureIndex, int lastHour)
    {
      if (lastHour < 0)
      {
        lastHour = data[featureIndex].Length - 1;
      }

      GetUsedCountResult result = new GetUsedCountResult();
      {
        int max = 0, sum = 0, denom = 0;
        for (int i = 0; i <= lastHour; i++)
        {
          CountAndMax countAndMax = data[featureIndex][i];
          if (countAndMax.Max > max)
            max = countAndMax.Max;

          // Hours with peak 0 are skipped: peaks 0, 3, 1 give max 3 and average 2.0.
          if (countAndMax.Max > 0)
          {
            denom++;
            sum += countAndMax.Max;
          }
        }
        result.Average = (denom == 0) ? 0.0 : (double)sum / denom;
        result.Max = max;
      }

      return result;
    }

    internal GetUsedCountResult GetUsedCount(int featureIndex)
    {
      return GetUsedCount(featureIndex, -1);
    }
  }
}
