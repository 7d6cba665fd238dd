// Stands in for CSLA .NET's attributes that Contrato.Lib uses.
namespace Csla
{
 using System;

 /// <summary>The ways a DataPortal_XYZ method may run in a transaction.</summary>
 public enum TransactionalTypes
 {
  /// <summary>Inside a System.Transactions.TransactionScope.</summary>
  TransactionScope
 }

 /// <summary>Runs the DataPortal_XYZ method in a transaction.</summary>
 [AttributeUsage(AttributeTargets.Method)]
 public sealed class TransactionalAttribute : Attribute
 {
  /// <summary>
  /// Of CSLA's transaction types, only TransactionScope exists in this stub.
  /// </summary>
  private TransactionalTypes m_transactionType;

  /// <summary>Marks the method to run in a transaction of the given type.</summary>
  public TransactionalAttribute(TransactionalTypes transactionType)
  {
   m_transactionType = transactionType;
  }

  /// <summary>The type of the transaction.</summary>
  public TransactionalTypes TransactionType { get { return m_transactionType; } }
 }

 /// <summary>Runs the DataPortal_XYZ method locally; here everything does.</summary>
 [AttributeUsage(AttributeTargets.Method)]
 public sealed class RunLocalAttribute : Attribute
 { }

 /// <summary>Leaves the field out of undo.</summary>
 [AttributeUsage(AttributeTargets.Field)]
 public sealed class NotUndoableAttribute : Attribute
 { }
}
