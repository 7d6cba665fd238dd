// Stands in for CSLA .NET's data portal: everything runs locally, in this process.
namespace Csla
{
 using System;
 using System.Reflection;
 using System.Transactions;

 /// <summary>
 /// Makes business objects and calls their DataPortal_XYZ methods.
 /// </summary>
 public static class DataPortal
 {
  /// <summary>Makes a new object and calls its DataPortal_Create(criteria).</summary>
  public static T Create<T>(object criteria)
  {
   return (T)Run(Activator.CreateInstance(typeof(T), true), "DataPortal_Create", criteria);
  }

  /// <summary>Makes an object and calls its DataPortal_Fetch(criteria).</summary>
  public static T Fetch<T>(object criteria)
  {
   return (T)Run(Activator.CreateInstance(typeof(T), true), "DataPortal_Fetch", criteria);
  }

  /// <summary>Calls DataPortal_Delete(criteria) of the class that declares the criteria class.</summary>
  public static void Delete(object criteria)
  {
   Run(Activator.CreateInstance(criteria.GetType().DeclaringType, true), "DataPortal_Delete", criteria);
  }

  /// <summary>
  /// Calls the object's method that takes the criteria (none when null), inside a
  /// TransactionScope when the method is marked so; its exception reaches the caller as it is.
  /// </summary>
  internal static object Run(object obj, string methodName, object criteria)
  {
   Type[] types = criteria == null ? Type.EmptyTypes : new Type[] { criteria.GetType() };
   object[] args = criteria == null ? null : new object[] { criteria };
   MethodInfo method = obj.GetType().GetMethod(methodName,
    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
   TransactionalAttribute transactional = method.GetCustomAttribute<TransactionalAttribute>();
   bool inScope = transactional != null && transactional.TransactionType == TransactionalTypes.TransactionScope;
   using (TransactionScope scope = inScope ? new TransactionScope() : null)
   {
    method.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, args, null);
    scope?.Complete();
   }
   return obj;
  }
 }
}
