// Stands in for CSLA .NET's ReadOnlyListBase<T, C>: only the members that Contrato.Lib calls.
namespace Csla
{
 using System;
 using System.ComponentModel;

 /// <summary>
 /// Base of a read-only list: while <see cref="IsReadOnly"/> is true, its items can't be added, removed or replaced.
 /// </summary>
 [Serializable]
 public abstract class ReadOnlyListBase<T, C> : BindingList<C> where T : ReadOnlyListBase<T, C>
 {
  private bool m_isReadOnly = true;

  /// <summary>Makes the list, read-only, and calls <see cref="Initialize"/>.</summary>
  protected ReadOnlyListBase()
  {
   Initialize();
  }

  /// <summary>Whether the list refuses changes.</summary>
  public bool IsReadOnly
  {
   get { return m_isReadOnly; }
   protected set { m_isReadOnly = value; }
  }

  /// <summary>Called when the list is made.</summary>
  protected virtual void Initialize()
  { }

  #region Changes refused while read-only
  /// <summary>Throws <see cref="NotSupportedException"/> while the list is read-only.</summary>
  private void CheckReadOnly()
  {
   if (m_isReadOnly)
    throw new NotSupportedException("The list is read-only");
  }

  /// <summary>Adds an item, unless read-only.</summary>
  protected override void InsertItem(int index, C item)
  {
   CheckReadOnly();
   base.InsertItem(index, item);
  }

  /// <summary>Removes an item, unless read-only.</summary>
  protected override void RemoveItem(int index)
  {
   CheckReadOnly();
   base.RemoveItem(index);
  }

  /// <summary>Replaces an item, unless read-only.</summary>
  protected override void SetItem(int index, C item)
  {
   CheckReadOnly();
   base.SetItem(index, item);
  }

  /// <summary>Removes every item, unless read-only.</summary>
  protected override void ClearItems()
  {
   CheckReadOnly();
   base.ClearItems();
  }
  #endregion
 }
}
