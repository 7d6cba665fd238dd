namespace Contratos.Lib
{
 using System;
 using System.Data;
 using System.Data.SqlClient;
 using Csla;
 using Csla.Data;
 
 /// <summary>
 /// Read-only list of ContratoInfo items, loaded by the ContratoInfoListGet stored procedure.
 /// </summary>
 [Serializable]
 public class ContratoInfoList : ReadOnlyListBase<ContratoInfoList, ContratoInfo>
 {
  #region	Factory Methods
  
  /// <summary>
  /// Factory method. Loads a <see cref="ContratoInfoList"/> collection.
  /// </summary>
  /// <returns>A reference to the fetched <see cref="ContratoInfoList"/> collection.</returns>
  public static ContratoInfoList GetContratoInfoList()
  {
   // CanGetObject always returns true, so as the code stands neither factory can throw this
   // exception.
   if (!CanGetObject())
    throw new System.Security.SecurityException("User not authorized to load a ContratoInfoList");
   
   return DataPortal.Fetch<ContratoInfoList>(new CriteriaGet());
  }
  
  /// <summary>
  /// Factory method. Loads a <see cref="ContratoInfoList"/> collection, based on given parameters.
  /// </summary>
  /// <param name="dr">The SafeDataReader to use.</param>
  /// <returns>A reference to the fetched <see cref="ContratoInfoList"/> collection.</returns>
  internal static ContratoInfoList GetContratoInfoList(SafeDataReader dr)
  {
   if (!CanGetObject())
    throw new System.Security.SecurityException("User not authorized to load a ContratoInfoList");
   
   // Reads from a reader the caller already has open. It opens no connection, consumes every
   // remaining row and leaves closing the reader to the caller.
   ContratoInfoList list = new ContratoInfoList();
   list.Fetch(dr);
   return list;
  }
  
  /// <summary>
  /// Initializes a new instance of the <see cref="ContratoInfoList"/> class.
  /// </summary>
  /// <remarks> Uses factory methods and can't be created directly.</remarks>
  protected ContratoInfoList()
  {
  }
  
  #endregion
  #region	Authorization Code
  
  /// <summary>
  /// Determines if user can call GetObject.
  /// </summary>
  /// <returns>True if authorized; False if not authorized.</returns>
  public static bool CanGetObject()
  {
   return true;
  }
  #endregion
  #region Data Access Portal - Fetch
  /// <summary>
  /// Loads all <see cref="ContratoInfo"/> collection items.
  /// </summary>
  /// <param name="crit">The fetch criteria.</param>
  protected void DataPortal_Fetch(CriteriaGet crit)
  {
   using (SqlConnection cn = new SqlConnection(DataBase.ContratoConnection))
   {
    using (SqlCommand cmd = cn.CreateCommand())
    {
     cmd.CommandType = CommandType.StoredProcedure;
     cmd.CommandText = "ContratoInfoListGet";
     cn.Open();
     ApplicationContext.LocalContext["dpCriteria"] = crit;
     LoadCollection(cmd);
     IsReadOnly = true;
    }
   }
  }
  
  /// <summary>
  /// Loads the <see cref="ContratoInfo"/> collection items using the given command.
  /// </summary>
  /// <param name="cmd">The command to use for fetching data.</param>
  private void LoadCollection(SqlCommand cmd)
  {
   ApplicationContext.LocalContext["dpCommand"] = cmd;
   ApplicationContext.LocalContext["dpConnection"] = cmd.Connection;
   onFetchPre(this, EventArgs.Empty);
   
   using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
   {
    Fetch(dr);
   }
   // Set again before FetchPost, so its handlers get this list's command and connection whatever
   // the row loading left in LocalContext.
   ApplicationContext.LocalContext["dpCommand"] = cmd;
   ApplicationContext.LocalContext["dpConnection"] = cmd.Connection;
   onFetchPost(this, EventArgs.Empty);
  }
  
  /// <summary>
  /// Fetches a <see cref="ContratoInfoList"/> collection from the given SafeDataReader.
  /// </summary>
  /// <param name="dr">The SafeDataReader to use.</param>
  private void Fetch(SafeDataReader dr)
  {
   // Change notifications are off so no event fires per added row. IsReadOnly is lifted only while
   // rows are added, and an empty result still ends as an empty, read-only list.
   RaiseListChangedEvents = false;
   IsReadOnly = false;
   while (dr.Read())
   {
    Add(ContratoInfo.GetContratoInfo(dr));
   }
   IsReadOnly = true;
   RaiseListChangedEvents = true;
  }
  
  /// <summary>
  /// Occurs in DataPortal_Fetch,
  /// before the fetch operation.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_fetchPre;
  protected event EventHandler FetchPre
  {
   add{ d_fetchPre += value; }
   remove{ d_fetchPre -= value; }
  }
  private void onFetchPre(object sender, EventArgs e)
  {
   if (d_fetchPre != null)
    d_fetchPre(sender, e);
  }
  
  /// <summary>
  /// Occurs in DataPortal_Fetch,
  /// after the fetch operation.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_fetchPost;
  protected event EventHandler FetchPost
  {
   add{ d_fetchPost += value; }
   remove{ d_fetchPost -= value; }
  }
  private void onFetchPost(object sender, EventArgs e)
  {
   if (d_fetchPost != null)
    d_fetchPost(sender, e);
  }
  
  /// <summary>
  /// Nested class to encapsulate values sent to
  /// DataPortal for fetch operations.
  /// </summary>
  [Serializable()]
  protected class CriteriaGet
  {
   public CriteriaGet()
   { }
   /// <summary>
   /// Must override equals.
   /// </summary>
   public override bool Equals(object obj)
   {
    // Every CriteriaGet equals every other, matching the constant hash code. It carries no data
    // and only selects the DataPortal_Fetch overload.
    if (obj is CriteriaGet)
    {
     return true;
    }
    return false;
   }
   /// <summary>
   /// Must override GetHashCode.
   /// </summary>
   public override int GetHashCode()
   {
    return "CriteriaGet".GetHashCode();
   }
  }
  #endregion
  #region Initialize properties
  
  /// <summary>
  /// Initializes a new instance of the <see cref="ContratoInfoList"/> class.
  /// </summary>
  /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
  protected override void Initialize()
  { }
  
  #endregion
 }
}
