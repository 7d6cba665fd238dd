// Stands in for CSLA .NET's SafeDataReader: reads NULL as an empty value.
namespace Csla.Data
{
 using System;
 using System.Data;

 /// <summary>
 /// Reads columns by name from a data reader, giving an empty value for NULL.
 /// </summary>
 public class SafeDataReader : IDisposable
 {
  private IDataReader m_dataReader;

  /// <summary>Wraps the given reader.</summary>
  public SafeDataReader(IDataReader dataReader)
  {
   m_dataReader = dataReader;
  }

  /// <summary>Moves to the next row; false when there is none.</summary>
  public bool Read()
  {
   return m_dataReader.Read();
  }

  /// <summary>Whether the named column holds NULL.</summary>
  public bool IsDBNull(string name)
  {
   return m_dataReader.IsDBNull(m_dataReader.GetOrdinal(name));
  }

  /// <summary>The column's Guid, Guid.Empty for NULL.</summary>
  public Guid GetGuid(string name)
  {
   return IsDBNull(name) ? Guid.Empty : m_dataReader.GetGuid(m_dataReader.GetOrdinal(name));
  }

  /// <summary>The column's string, "" for NULL.</summary>
  public string GetString(string name)
  {
   return IsDBNull(name) ? string.Empty : m_dataReader.GetString(m_dataReader.GetOrdinal(name));
  }

  /// <summary>The column's bool, false for NULL.</summary>
  public bool GetBoolean(string name)
  {
   return IsDBNull(name) ? false : m_dataReader.GetBoolean(m_dataReader.GetOrdinal(name));
  }

  /// <summary>The column's decimal, 0 for NULL.</summary>
  public decimal GetDecimal(string name)
  {
   return IsDBNull(name) ? 0 : m_dataReader.GetDecimal(m_dataReader.GetOrdinal(name));
  }

  /// <summary>The column's date, an empty <see cref="SmartDate"/> for NULL.</summary>
  public SmartDate GetSmartDate(string name, bool minIsEmpty)
  {
   return IsDBNull(name) ? new SmartDate(minIsEmpty) : new SmartDate(m_dataReader.GetDateTime(m_dataReader.GetOrdinal(name)));
  }

  /// <summary>Closes the reader.</summary>
  public void Dispose()
  {
   m_dataReader.Dispose();
  }
 }
}
