// Stands in for CSLA .NET's BusinessBase<T>: only the members that Contrato.Lib calls.
namespace Csla
{
 using System;

 /// <summary>
 /// Base of an editable business object: tracks new, dirty and deleted, and saves through the data portal.
 /// </summary>
 [Serializable]
 public abstract class BusinessBase<T> where T : BusinessBase<T>
 {
  #region State
  private bool m_isNew = true;
  private bool m_isDirty = true;
  private bool m_isDeleted;
  private ValidationRules m_validationRules = new ValidationRules();

  /// <summary>
  /// Makes the object, new and dirty, and calls <see cref="Initialize"/>.
  /// </summary>
  protected BusinessBase()
  {
   Initialize();
  }

  /// <summary>True while the object has no row in the database.</summary>
  public bool IsNew { get { return m_isNew; } }
  /// <summary>True when the object holds changes that are not saved.</summary>
  public bool IsDirty { get { return m_isDirty; } }
  /// <summary>True when the object is marked for deletion.</summary>
  public bool IsDeleted { get { return m_isDeleted; } }
  /// <summary>The object's validation rules.</summary>
  protected ValidationRules ValidationRules { get { return m_validationRules; } }

  /// <summary>Marks the object as saved: old and clean.</summary>
  protected void MarkOld()
  {
   m_isNew = false;
   m_isDirty = false;
  }

  /// <summary>Marks the object as changed.</summary>
  protected void PropertyHasChanged(string propertyName)
  {
   m_isDirty = true;
  }

  /// <summary>Marks the object for deletion on the next <see cref="Save"/>.</summary>
  public void Delete()
  {
   m_isDeleted = true;
   m_isDirty = true;
  }
  #endregion

  #region Authorization
  /// <summary>Allows the read: no per-property rules are defined.</summary>
  protected bool CanReadProperty(string propertyName, bool throwOnFalse)
  {
   return true;
  }

  /// <summary>Allows the write: no per-property rules are defined.</summary>
  protected bool CanWriteProperty(string propertyName, bool throwOnFalse)
  {
   return true;
  }
  #endregion

  #region Overridables
  /// <summary>Gives the object's identity value.</summary>
  protected abstract object GetIdValue();

  /// <summary>Called when the object is made.</summary>
  protected virtual void Initialize()
  { }

  /// <summary>Inserts the new object.</summary>
  protected virtual void DataPortal_Insert()
  {
   throw new NotSupportedException("DataPortal_Insert");
  }

  /// <summary>Updates the old object.</summary>
  protected virtual void DataPortal_Update()
  {
   throw new NotSupportedException("DataPortal_Update");
  }

  /// <summary>Deletes the object marked for deletion.</summary>
  protected virtual void DataPortal_DeleteSelf()
  {
   throw new NotSupportedException("DataPortal_DeleteSelf");
  }
  #endregion

  #region Save
  /// <summary>
  /// Deletes, inserts or updates the object through the data portal, as its state asks;
  /// an unchanged object comes back as it is.
  /// </summary>
  public virtual T Save()
  {
   if (m_isDeleted)
   {
    if (!m_isNew)
     DataPortal.Run(this, "DataPortal_DeleteSelf", null);
    m_isNew = true;
    m_isDeleted = false;
   }
   else if (m_isDirty)
   {
    DataPortal.Run(this, m_isNew ? "DataPortal_Insert" : "DataPortal_Update", null);
    MarkOld();
   }
   return (T)this;
  }
  #endregion
 }
}
