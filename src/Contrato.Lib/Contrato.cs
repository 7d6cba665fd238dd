namespace Contratos.Lib
{
 using System;
 using System.Data;
 using System.Data.SqlClient;
 using Csla;
 using Csla.Data;
 
 /// <summary>
 /// Editable root object for one Contrato row, stored through the ContratoGet, ContratoAdd,
 /// ContratoUpdate and ContratoDelete stored procedures. Derived code hooks in through the
 /// protected events and the dp* entries placed in ApplicationContext.LocalContext.
 /// </summary>
 [Serializable]
 public class Contrato : BusinessBase<Contrato>
 {
  #region	Business Methods
  // define properties being managed
  private Guid m_id = Guid.Empty;
  /// <summary>
  /// Guid.Empty here means "not set" and is written to the database as NULL by DoInsertUpdate.
  /// </summary>
  private Guid m_idTipo = Guid.Empty;
  private Guid m_idModalidade = Guid.Empty;
  /// <summary>
  /// A null string is written as NULL, while an empty string is sent as an empty value, so the two
  /// stay distinct in the database.
  /// </summary>
  private string m_numero = default(string);
  private string m_numeroProcesso = default(string);
  private string m_objeto = default(string);
  private Guid m_idContratante = Guid.Empty;
  private bool m_registroDePreco = false;
  /// <summary>
  /// Starts empty rather than null, and DoInsertUpdate always sends it as a value, never as NULL.
  /// </summary>
  private string m_descricao = string.Empty;
  
  
  /// <summary>
  /// Gets or sets the Id value.
  /// </summary>
  public Guid Id
  {
   get
   {
    // Passing true makes CSLA throw when the current user may not read the property, instead of
    // just returning false.
    CanReadProperty("Id", true);
    return m_id;
   }
   set
   {
    CanWriteProperty("Id", true);
    // PropertyHasChanged marks the object dirty and reruns this property's validation rules. It is
    // called only on a real change, so assigning the same value leaves IsDirty untouched.
    if (!m_id.Equals(value))
    {
     m_id = value;
     PropertyHasChanged("Id");
    }
   }
  }
  /// <summary>
  /// Gets or sets the IdTipo value.
  /// </summary>
  public Guid IdTipo
  {
   get
   {
    CanReadProperty("IdTipo", true);
    return m_idTipo;
   }
   set
   {
    CanWriteProperty("IdTipo", true);
    if (!m_idTipo.Equals(value))
    {
     m_idTipo = value;
     PropertyHasChanged("IdTipo");
    }
   }
  }
  /// <summary>
  /// Gets or sets the IdModalidade value.
  /// </summary>
  public Guid IdModalidade
  {
   get
   {
    CanReadProperty("IdModalidade", true);
    return m_idModalidade;
   }
   set
   {
    CanWriteProperty("IdModalidade", true);
    if (!m_idModalidade.Equals(value))
    {
     m_idModalidade = value;
     PropertyHasChanged("IdModalidade");
    }
   }
  }
  /// <summary>
  /// Gets or sets the Numero value.
  /// </summary>
  public string Numero
  {
   get
   {
    CanReadProperty("Numero", true);
    return m_numero;
   }
   set
   {
    CanWriteProperty("Numero", true);
    // Plain string equality treats null and "" as different, so switching between them marks the
    // object dirty.
    if (m_numero != value)
    {
     m_numero = value;
     PropertyHasChanged("Numero");
    }
   }
  }
  /// <summary>
  /// Gets or sets the NumeroProcesso value.
  /// </summary>
  public string NumeroProcesso
  {
   get
   {
    CanReadProperty("NumeroProcesso", true);
    return m_numeroProcesso;
   }
   set
   {
    CanWriteProperty("NumeroProcesso", true);
    if (m_numeroProcesso != value)
    {
     m_numeroProcesso = value;
     PropertyHasChanged("NumeroProcesso");
    }
   }
  }
  /// <summary>
  /// Gets or sets the Objeto value.
  /// </summary>
  public string Objeto
  {
   get
   {
    CanReadProperty("Objeto", true);
    return m_objeto;
   }
   set
   {
    CanWriteProperty("Objeto", true);
    if (m_objeto != value)
    {
     m_objeto = value;
     PropertyHasChanged("Objeto");
    }
   }
  }
  /// <summary>
  /// Gets or sets the IdContratante value.
  /// </summary>
  public Guid IdContratante
  {
   get
   {
    CanReadProperty("IdContratante", true);
    return m_idContratante;
   }
   set
   {
    CanWriteProperty("IdContratante", true);
    if (!m_idContratante.Equals(value))
    {
     m_idContratante = value;
     PropertyHasChanged("IdContratante");
    }
   }
  }
  /// <summary>
  /// Gets or sets the RegistroDePreco value.
  /// </summary>
  public bool RegistroDePreco
  {
   get
   {
    CanReadProperty("RegistroDePreco", true);
    return m_registroDePreco;
   }
   set
   {
    CanWriteProperty("RegistroDePreco", true);
    if (!m_registroDePreco.Equals(value))
    {
     m_registroDePreco = value;
     PropertyHasChanged("RegistroDePreco");
    }
   }
  }
  /// <summary>
  /// Gets or sets the Descricao value.
  /// </summary>
  public string Descricao
  {
   get
   {
    CanReadProperty("Descricao", true);
    return m_descricao;
   }
   set
   {
    CanWriteProperty("Descricao", true);
    if (m_descricao != value)
    {
     m_descricao = value;
     PropertyHasChanged("Descricao");
    }
   }
  }
  
  /// <summary>
  /// Returns the identity value; used
  /// in logging calls
  /// </summary>
  protected override object GetIdValue()
  {
   return m_id;
  }
  
  public override string ToString()
  {
   return Id.ToString()
    + ", " + Descricao.ToString();
  }
  #endregion
  
  #region	Factory Methods
  /// <summary>
  /// Factory method. Creates a new <see cref="Contrato"/> object.
  /// </summary>
  /// <returns>A reference to the created <see cref="Contrato"/> object.</returns>
  public static Contrato NewContrato()
  {
   // Checked before DataPortal.Create, so an unauthorized caller gets a SecurityException without
   // any portal call.
   if (!CanAddObject())
    throw new System.Security.SecurityException("User not authorized to create a Contrato");
   
   return DataPortal.Create<Contrato>(new CriteriaNew());
  }
  
  /// <summary>
  /// Factory method. Loads a <see cref="Contrato"/> object, based on given parameters.
  /// </summary>
  /// <param name="id">The Id parameter of the Contrato to fetch.</param>
  /// <returns>A reference to the fetched <see cref="Contrato"/> object.</returns>
  public static Contrato GetContrato(System.Guid id)
  {
   if (!CanGetObject())
    throw new System.Security.SecurityException("User not authorized to load a Contrato");
   
   return DataPortal.Fetch<Contrato>(new Criteria(id));
  }
  
  /// <summary>
  /// Factory method. Deletes a <see cref="Contrato"/> object, based on given parameters.
  /// </summary>
  /// <param name="id">The Id of the Contrato to delete.</param>
  public static void DeleteContrato(System.Guid id)
  {
   if (!CanDeleteObject())
    throw new System.Security.SecurityException("User not authorized to remove a Contrato");
   
   DataPortal.Delete(new Criteria(id));
  }
  
  /// <summary>
  /// Factory method. Saves a <see cref="Contrato"/> object.
  /// </summary>
  /// <returns>A reference to the saved <see cref="Contrato"/> object.</returns>
  public override Contrato Save()
  {
   // These checks add up. CanEditObject runs on every save, so deleting or adding also needs edit
   // rights. With the roles below, Administrador and Supervisor pass all three checks and Usuario
   // passes none.
   if (this.IsDeleted && !CanDeleteObject())
    throw new System.Security.SecurityException("User not authorized to remove a Contrato");
   if (this.IsNew && !CanAddObject())
    throw new System.Security.SecurityException("User not authorized to add a Contrato");
   if (!CanEditObject())
    throw new System.Security.SecurityException("User not authorized to update a Contrato");
   
   return base.Save();
  }
  
  /// <summary>
  /// Initializes a new instance of the <see cref="Contrato"/> class.
  /// </summary>
  /// <remarks> Uses factory methods and can't be created directly.</remarks>
  protected internal Contrato()
  { }
  #endregion
  #region	Authorization Code
  
  /// <summary>
  /// Determines if user can call GetObject.
  /// </summary>
  /// <returns>True if authorized; False if not authorized.</returns>
  public static bool CanGetObject()
  {
   // Any of the three roles may read. Usuario is read-only because the delete, add and edit checks
   // accept only Administrador and Supervisor.
   if (ApplicationContext.User.IsInRole("Administrador"))
    return true;
   else if (ApplicationContext.User.IsInRole("Supervisor"))
    return true;
   else if (ApplicationContext.User.IsInRole("Usuario"))
    return true;
   else
    return false;
  }
  
  /// <summary>
  /// Determines if user can call DeleteObject.
  /// </summary>
  /// <returns>True if authorized; False if not authorized.</returns>
  public static bool CanDeleteObject()
  {
   if (ApplicationContext.User.IsInRole("Administrador"))
    return true;
   else if (ApplicationContext.User.IsInRole("Supervisor"))
    return true;
   else
    return false;
  }
  
  /// <summary>
  /// Determines if user can call the AddObject method.
  /// </summary>
  /// <returns>True if authorized; False if not authorized.</returns>
  public static bool CanAddObject()
  {
   if (ApplicationContext.User.IsInRole("Administrador"))
    return true;
   else if (ApplicationContext.User.IsInRole("Supervisor"))
    return true;
   else
    return false;
  }
  
  /// <summary>
  /// Determines if user can call the EditObject method.
  /// </summary>
  /// <returns>True if authorized; False if not authorized.</returns>
  public static bool CanEditObject()
  {
   if (ApplicationContext.User.IsInRole("Administrador"))
    return true;
   else if (ApplicationContext.User.IsInRole("Supervisor"))
    return true;
   else
    return false;
  }
  #endregion
  #region Data Access Portal - Create
  /// <summary>
  /// Creates a new <see cref="Contrato"/> object.
  /// </summary>
  /// <param name="crit">The CriteriaNew sent from DataPortal.Create().</param>
  [RunLocal()]
  protected void DataPortal_Create(CriteriaNew crit)
  {
   // RunLocal keeps creation on the client, so no database is touched. The Id is set before the
   // Create event so handlers already see it, and rules run last so they also cover values the
   // handlers set.
   m_id = System.Guid.NewGuid();
   onCreate(this, EventArgs.Empty);
   
   ValidationRules.CheckRules();
  }
  
  /// <summary>
  /// Nested class to encapsulate values sent to
  /// DataPortal for create operations.
  /// </summary>
  [Serializable()]
  protected class CriteriaNew
  {
   public CriteriaNew()
   { }
   /// <summary>
   /// Must override equals.
   /// </summary>
   public override bool Equals(object obj)
   {
    // Every CriteriaNew equals every other, matching the constant hash code below. It carries no
    // data and only selects this DataPortal_Create overload.
    if (obj is CriteriaNew)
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
    return "CriteriaNew".GetHashCode();
   }
  }
  
  /// <summary>
  /// Occurs in DataPortal_Create,
  /// after setting operation object properties.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_create;
  /// <summary>
  /// The backing fields of this and every event below are NonSerialized and NotUndoable. Handlers
  /// therefore do not travel across the DataPortal or through n-level undo, and must be attached
  /// again to the object that comes back.
  /// </summary>
  protected event EventHandler Create
  {
   add{ d_create += value; }
   remove{ d_create -= value; }
  }
  private void onCreate(object sender, EventArgs e)
  {
   if (d_create != null)
    d_create(sender, e);
  }
  #endregion
  #region Data Access Portal - Fetch
  /// <summary>
  /// Loads properties from the database, using the
  /// given <see cref="Criteria"/> object.
  /// </summary>
  /// <param name="crit">The ID of the object to load.</param>
  protected void DataPortal_Fetch(Criteria crit)
  {
   using (SqlConnection cn = new SqlConnection(DataBase.ContratoConnection))
   {
    using (SqlCommand cmd = new SqlCommand("ContratoGet", cn))
    {
     cmd.CommandType = CommandType.StoredProcedure;
     // Guid.Empty is sent as NULL, the same mapping DoInsertUpdate uses.
     cmd.Parameters.AddWithValue("@Id", crit.Id.Equals(System.Guid.Empty) ? System.DBNull.Value : (object)crit.Id);
     cn.Open();
     // The criteria, open connection and command are published before reading, so FetchPre,
     // FetchRead and FetchPost handlers can run further commands on the same connection.
     ApplicationContext.LocalContext["dpCriteria"] = crit;
     ApplicationContext.LocalContext["dpConnection"] = cn;
     ApplicationContext.LocalContext["dpCommand"] = cmd;
     Fetch(cmd);
    }
   }
  }
  
  /// <summary>
  /// Loads properties of the current business object
  /// from the database using the given SqlCommand
  /// </summary>
  /// <param name="cmd">The SqlCommand to use to fetch the object.</param>
  private void Fetch(SqlCommand cmd)
  {
   onFetchPre(this, EventArgs.Empty);
   using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
   {
    ApplicationContext.LocalContext["dpDataReader"] = dr;
    // Only the first row is read; any further rows in the result are ignored.
    dr.Read();
    Fetch(dr);
    // Must follow the load so the object leaves the fetch as an existing, unchanged record, and a
    // later Save goes to DataPortal_Update.
    MarkOld();
    // Fields were assigned directly, bypassing PropertyHasChanged, so all rules are checked once
    // here over the loaded values.
    ValidationRules.CheckRules();
   }
   onFetchPost(this, EventArgs.Empty);
  }
  
  /// <summary>
  /// Loads a <see cref="Contrato"/> object from the given SafeDataReader.
  /// </summary>
  /// <param name="dr">The SafeDataReader to use.</param>
  private void Fetch(SafeDataReader dr)
  {
   // Value properties
   m_id = dr.GetGuid("Id");
   // Guid columns are read without a null check. SafeDataReader returns Guid.Empty for NULL, which
   // matches the write side.
   m_idTipo = dr.GetGuid("IdTipo");
   m_idModalidade = dr.GetGuid("IdModalidade");
   // These three keep NULL as null. Descricao instead goes through SafeDataReader.GetString, which
   // turns NULL into an empty string.
   m_numero = dr.IsDBNull("Numero") ? default(string) : dr.GetString("Numero");
   m_numeroProcesso = dr.IsDBNull("NumeroProcesso") ? default(string) : dr.GetString("NumeroProcesso");
   m_objeto = dr.IsDBNull("Objeto") ? default(string) : dr.GetString("Objeto");
   m_idContratante = dr.GetGuid("IdContratante");
   m_registroDePreco = dr.GetBoolean("RegistroDePreco");
   m_descricao = dr.GetString("Descricao");
   
   // The reader is exposed only while FetchRead runs and is cleared afterwards, so FetchPost
   // handlers find null under dpDataReader.
   ApplicationContext.LocalContext["dpDataReader"] = dr;
   onFetchRead(this, EventArgs.Empty);
   ApplicationContext.LocalContext["dpDataReader"] = null;
  }
  
  /// <summary>
  /// Occurs in Fetch,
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
  /// Occurs in the Fetch() method,
  /// after setting the business object properties.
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
  /// Occurs in Fetch, after reading
  /// the object properties.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_fetchRead;
  protected event EventHandler FetchRead
  {
   add{ d_fetchRead += value; }
   remove{ d_fetchRead -= value; }
  }
  private void onFetchRead(object sender, EventArgs e)
  {
   if (d_fetchRead != null)
    d_fetchRead(sender, e);
  }
  #endregion
  #region Data Access Portal - Update
  
  /// <summary>
  /// Inserts a new <see cref="Contrato"/> object in the database.
  /// </summary>
  [Transactional(TransactionalTypes.TransactionScope)]
  protected override void DataPortal_Insert()
  {
   using (SqlConnection cn = new SqlConnection(DataBase.ContratoConnection))
   {
    // The connection opens inside the TransactionScope set up by the Transactional attribute. It
    // enlists there, so the procedure and any handler commands commit or roll back together.
    cn.Open();
    ApplicationContext.LocalContext["dpConnection"] = cn;
    try
    {
     using (SqlCommand cmd = new SqlCommand("ContratoAdd", cn))
     {
      ApplicationContext.LocalContext["dpCommand"] = cmd;
      cmd.CommandType = CommandType.StoredProcedure;
      
      // Parameters are added before InsertPre, so its handlers can inspect or change them before
      // execution.
      DoInsertUpdate(cmd);
      onInsertPre(this, EventArgs.Empty);
      cmd.ExecuteNonQuery();
      onInsertPost(this, EventArgs.Empty);
      m_id = (System.Guid)cmd.Parameters["@Id"].Value;
     }
    }
    finally
    {
     // Removed even when the insert throws, so the disposed connection is not left in
     // LocalContext.
     ApplicationContext.LocalContext.Remove("dpConnection");
    }
   }
  }
  
  /// <summary>
  /// Updates in the database all changes made to the <see cref="Contrato"/> object.
  /// </summary>
  [Transactional(TransactionalTypes.TransactionScope)]
  protected override void DataPortal_Update()
  {
   using (SqlConnection cn = new SqlConnection(DataBase.ContratoConnection))
   {
    cn.Open();
    ApplicationContext.LocalContext["dpConnection"] = cn;
    try
    {
     using (SqlCommand cmd = new SqlCommand("ContratoUpdate", cn))
     {
      ApplicationContext.LocalContext["dpCommand"] = cmd;
      // When nothing changed, no procedure runs and UpdatePre and UpdatePost are not raised,
      // although the connection is still opened.
      if (base.IsDirty)
      {
       cmd.CommandType = CommandType.StoredProcedure;
       
       DoInsertUpdate(cmd);
       onUpdatePre(this, EventArgs.Empty);
       cmd.ExecuteNonQuery();
       onUpdatePost(this, EventArgs.Empty);
      }
     }
    }
    finally
    {
     ApplicationContext.LocalContext.Remove("dpConnection");
    }
   }
  }
  
  /// <summary>
  /// Adds the <see cref="Contrato"/> property values as command parameters.
  /// </summary>
  private void DoInsertUpdate(SqlCommand cmd)
  {
   // Each Guid.Empty becomes NULL; for example, a new Contrato whose IdTipo was never set sends
   // @IdTipo = NULL. The type is set explicitly because AddWithValue cannot infer a SQL type from
   // DBNull.Value.
   cmd.Parameters.AddWithValue("@Id", m_id.Equals(System.Guid.Empty) ? System.DBNull.Value : (object)m_id).SqlDbType = System.Data.SqlDbType.UniqueIdentifier;
   cmd.Parameters.AddWithValue("@IdTipo", m_idTipo.Equals(System.Guid.Empty) ? System.DBNull.Value : (object)m_idTipo).SqlDbType = System.Data.SqlDbType.UniqueIdentifier;
   cmd.Parameters.AddWithValue("@IdModalidade", m_idModalidade.Equals(System.Guid.Empty) ? System.DBNull.Value : (object)m_idModalidade).SqlDbType = System.Data.SqlDbType.UniqueIdentifier;
   cmd.Parameters.AddWithValue("@Numero", m_numero == null ? System.DBNull.Value : (object)m_numero).SqlDbType = System.Data.SqlDbType.VarChar;
   cmd.Parameters.AddWithValue("@NumeroProcesso", m_numeroProcesso == null ? System.DBNull.Value : (object)m_numeroProcesso).SqlDbType = System.Data.SqlDbType.VarChar;
   cmd.Parameters.AddWithValue("@Objeto", m_objeto == null ? System.DBNull.Value : (object)m_objeto).SqlDbType = System.Data.SqlDbType.Text;
   cmd.Parameters.AddWithValue("@IdContratante", m_idContratante.Equals(System.Guid.Empty) ? System.DBNull.Value : (object)m_idContratante).SqlDbType = System.Data.SqlDbType.UniqueIdentifier;
   // RegistroDePreco and Descricao are always sent as values. Descricao goes as NVarChar, while
   // Numero and NumeroProcesso go as VarChar and Objeto as Text.
   cmd.Parameters.AddWithValue("@RegistroDePreco", m_registroDePreco).SqlDbType = System.Data.SqlDbType.Bit;
   cmd.Parameters.AddWithValue("@Descricao", m_descricao).SqlDbType = System.Data.SqlDbType.NVarChar;
  }
  
  /// <summary>
  /// Occurs after setting query parameters and before
  /// the update operation.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_updatePre;
  protected event EventHandler UpdatePre
  {
   add{ d_updatePre += value; }
   remove{ d_updatePre -= value; }
  }
  private void onUpdatePre(object sender, EventArgs e)
  {
   if (d_updatePre != null)
    d_updatePre(sender, e);
  }
  
  /// <summary>
  /// Occurs after the update operation.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_updatePost;
  protected event EventHandler UpdatePost
  {
   add{ d_updatePost += value; }
   remove{ d_updatePost -= value; }
  }
  private void onUpdatePost(object sender, EventArgs e)
  {
   if (d_updatePost != null)
    d_updatePost(sender, e);
  }
  
  /// <summary>
  /// Occurs in DataPortal_Insert,
  /// after setting query parameters and before
  /// the insert operation.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_insertPre;
  protected event EventHandler InsertPre
  {
   add{ d_insertPre += value; }
   remove{ d_insertPre -= value; }
  }
  private void onInsertPre(object sender, EventArgs e)
  {
   if (d_insertPre != null)
    d_insertPre(sender, e);
  }
  
  /// <summary>
  /// Occurs in DataPortal_Insert,
  /// after the insert operation, before setting back the Id.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_insertPost;
  protected event EventHandler InsertPost
  {
   add{ d_insertPost += value; }
   remove{ d_insertPost -= value; }
  }
  private void onInsertPost(object sender, EventArgs e)
  {
   if (d_insertPost != null)
    d_insertPost(sender, e);
  }
  #endregion
  #region Data Access Portal - Delete
  
  /// <summary>
  /// Self deletes the <see cref="Contrato"/> object from database.
  /// </summary>
  protected override void DataPortal_DeleteSelf()
  {
   // Reuses DataPortal_Delete with the current Id, so deleting a loaded object and deleting by Id
   // run the same code and raise the same events.
   DataPortal_Delete(new Criteria(m_id));
  }
  
  /// <summary>
  /// Deletes the <see cref="Contrato"/> object from database.
  /// </summary>
  /// <param name="crit">The delete criteria.</param>
  [Transactional(TransactionalTypes.TransactionScope)]
  protected void DataPortal_Delete(Criteria crit)
  {
   using (SqlConnection cn = new SqlConnection(DataBase.ContratoConnection))
   {
    cn.Open();
    using (SqlCommand cmd = new SqlCommand("ContratoDelete", cn))
    {
     ApplicationContext.LocalContext["dpConnection"] = cn;
     ApplicationContext.LocalContext["dpCommand"] = cmd;
     cmd.CommandType = CommandType.StoredProcedure;
     cmd.Parameters.AddWithValue("@Id", crit.Id.Equals(System.Guid.Empty) ? System.DBNull.Value : (object)crit.Id);
     // Unlike the other events, DeletePre and DeletePost receive the command as sender, not the
     // business object.
     onDeletePre(cmd, EventArgs.Empty);
     cmd.ExecuteNonQuery();
     onDeletePost(cmd, EventArgs.Empty);
    }
   }
  }
  
  /// <summary>
  /// Occurs in DataPortal_Delete,
  /// after setting query parameters and before
  /// the delete operation.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_deletePre;
  protected event EventHandler DeletePre
  {
   add{ d_deletePre += value; }
   remove{ d_deletePre -= value; }
  }
  private void onDeletePre(object sender, EventArgs e)
  {
   if (d_deletePre != null)
    d_deletePre(sender, e);
  }
  
  /// <summary>
  /// Occurs in DataPortal_Delete,
  /// after the delete operation.
  /// </summary>
  [NonSerialized()]
  [NotUndoable()]
  private EventHandler d_deletePost;
  protected event EventHandler DeletePost
  {
   add{ d_deletePost += value; }
   remove{ d_deletePost -= value; }
  }
  private void onDeletePost(object sender, EventArgs e)
  {
   if (d_deletePost != null)
    d_deletePost(sender, e);
  }
  
  /// <summary>
  /// Nested class to encapsulate values sent to
  /// DataPortal for fetch and delete operations.
  /// </summary>
  [Serializable()]
  protected class Criteria
  {
   private System.Guid m_id;
   public System.Guid Id
   {
    get { return m_id; }
   }
   public Criteria(System.Guid id)
   {
    m_id = id;
   }
   /// <summary>
   /// Must override equals.
   /// </summary>
   public override bool Equals(object obj)
   {
    // Two Criteria are equal exactly when their Ids are equal. The hash below is also built from
    // the Id, so equal criteria hash alike.
    if (obj is Criteria)
    {
     Criteria that = (Criteria)obj;
     if (!m_id.Equals(that.m_id))
      return false;
     return true;
    }
    return false;
   }
   /// <summary>
   /// Must override GetHashCode.
   /// </summary>
   public override int GetHashCode()
   {
    return ("Criteria" + m_id.ToString()).GetHashCode();
   }
  }
  #endregion
  #region Initialize properties
  
  /// <summary>
  /// Initializes a new instance of the <see cref="Contrato"/> class.
  /// </summary>
  /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
  protected override void Initialize()
  { }
  
  #endregion
 }
}
