// Stands in for CSLA .NET's ReadOnlyBase<T>: only the members that Contrato.Lib calls.
namespace Csla
{
 using System;

 /// <summary>
 /// Base of a read-only business object.
 /// </summary>
 [Serializable]
 public abstract class ReadOnlyBase<T> where T : ReadOnlyBase<T>
 {
  /// <summary>Makes the object and calls <see cref="Initialize"/>.</summary>
  protected ReadOnlyBase()
  {
   Initialize();
  }

  /// <summary>Gives the object's identity value.</summary>
  protected abstract object GetIdValue();

  /// <summary>Called when the object is made.</summary>
  protected virtual void Initialize()
  { }
 }
}
