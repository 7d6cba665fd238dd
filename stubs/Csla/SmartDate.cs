// Stands in for CSLA .NET's SmartDate: a date that may be empty.
namespace Csla
{
 using System;

 /// <summary>
 /// A date that may be empty; an empty date reads as the smallest or the largest date.
 /// </summary>
 [Serializable]
 public struct SmartDate
 {
  private DateTime m_date;

  /// <summary>An empty date, read as DateTime.MinValue when emptyIsMin, else as DateTime.MaxValue.</summary>
  public SmartDate(bool emptyIsMin)
  {
   m_date = emptyIsMin ? DateTime.MinValue : DateTime.MaxValue;
  }

  /// <summary>The given date.</summary>
  internal SmartDate(DateTime date)
  {
   m_date = date;
  }

  /// <summary>The date.</summary>
  public DateTime Date { get { return m_date; } }
 }
}
