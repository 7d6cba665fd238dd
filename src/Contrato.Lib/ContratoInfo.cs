namespace Contratos.Lib
{
 using System;
 using System.Data;
 using System.Data.SqlClient;
 using Csla;
 using Csla.Data;
 
 [Serializable]
 public class ContratoInfo : ReadOnlyBase<ContratoInfo>
 {
  #region	Business Methods
  // define properties being managed
  private Guid m_id = Guid.Empty;
  private string m_numero = default(string);
  private string m_descricao = string.Empty;
  private SmartDate m_dataInicio = new SmartDate(true);
  private SmartDate m_dataFim = new SmartDate(true);
  private decimal m_valor = 0;
  private string m_nomeTipo = string.Empty;
  private string m_nomeModalidade = string.Empty;
  private Guid m_idPessoaJuridica = Guid.Empty;
  private string m_razaoSocial = string.Empty;
  private string m_nomeOrgao = string.Empty;
  private string m_uASG = default(string);
  
  /// <summary>
  /// Gets the Identity value.
  /// </summary>
  public Guid Id
  {
   get { return m_id; }
  }
  /// <summary>
  /// Gets the Numero value.
  /// </summary>
  public string Numero
  {
   get { return m_numero; }
  }
  /// <summary>
  /// Gets the Descricao value.
  /// </summary>
  public string Descricao
  {
   get { return m_descricao; }
  }
  /// <summary>
  /// Gets the DataInicio value.
  /// </summary>
  public DateTime DataInicio
  {
   get { return m_dataInicio.Date; }
  }
  /// <summary>
  /// Gets the DataFim value.
  /// </summary>
  public DateTime DataFim
  {
   get { return m_dataFim.Date; }
  }
  /// <summary>
  /// Gets the Valor value.
  /// </summary>
  public decimal Valor
  {
   get { return m_valor; }
  }
  /// <summary>
  /// Gets the NomeTipo value.
  /// </summary>
  public string NomeTipo
  {
   get { return m_nomeTipo; }
  }
  /// <summary>
  /// Gets the NomeModalidade value.
  /// </summary>
  public string NomeModalidade
  {
   get { return m_nomeModalidade; }
  }
  /// <summary>
  /// Gets the IdPessoaJuridica value.
  /// </summary>
  public Guid IdPessoaJuridica
  {
   get { return m_idPessoaJuridica; }
  }
  /// <summary>
  /// Gets the RazaoSocial value.
  /// </summary>
  public string RazaoSocial
  {
   get { return m_razaoSocial; }
  }
  /// <summary>
  /// Gets the NomeOrgao value.
  /// </summary>
  public string NomeOrgao
  {
   get { return m_nomeOrgao; }
  }
  /// <summary>
  /// Gets the UASG value.
  /// </summary>
  public string UASG
  {
   get { return m_uASG; }
  }
  
  /// <summary>
  /// Returns the identity value; used
  /// in logging calls
  /// </summary>
  protected override object GetIdValue()
  {
   return m_id;
  }
  #endregion
  
  #region	Factory Methods
  /// <summary>
  /// Initializes a new instance of the <see cref="ContratoInfo"/> class.
  /// </summary>
  /// <remarks> Uses factory methods and can't be created directly.</remarks>
  protected internal ContratoInfo()
  { }
  
  /// <summary>
  /// Factory method. Loads a <see cref="ContratoInfo"/> object from the given SafeDataReader.
  /// </summary>
  /// <param name="dr">The SafeDataReader to use.</param>
  /// <returns>A <see cref="ContratoInfo"/> object.</returns>
  internal static ContratoInfo GetContratoInfo(SafeDataReader dr)
  {
   if (!CanGetObject())
    throw new System.Security.SecurityException("User not authorized to load a ContratoInfo");
   
   
   ContratoInfo info = new ContratoInfo();
   info.Fetch(dr);
   return info;
  }
  
  /// <summary>
  /// Determines if user can call GetObject.
  /// </summary>
  /// <returns>True if authorized; False if not authorized.</returns>
  public static bool CanGetObject()
  {
   return true;
  }
  
  
  /// <summary>
  /// Loads a <see cref="ContratoInfo"/> object from the given SafeDataReader.
  /// </summary>
  /// <param name="dr">The SafeDataReader to use.</param>
  private void Fetch(SafeDataReader dr)
  {
   // Value properties
   m_id = dr.GetGuid("Id");
   m_numero = dr.IsDBNull("Numero") ? default(string) : dr.GetString("Numero");
   m_descricao = dr.GetString("Descricao");
   m_dataInicio = dr.GetSmartDate("DataInicio", true);
   m_dataFim = dr.GetSmartDate("DataFim", true);
   m_valor = dr.GetDecimal("Valor");
   m_nomeTipo = dr.GetString("NomeTipo");
   m_nomeModalidade = dr.GetString("NomeModalidade");
   m_idPessoaJuridica = dr.GetGuid("IdPessoaJuridica");
   m_razaoSocial = dr.GetString("RazaoSocial");
   m_nomeOrgao = dr.GetString("NomeOrgao");
   m_uASG = dr.IsDBNull("UASG") ? default(string) : dr.GetString("UASG");
   
   ApplicationContext.LocalContext["dpDataReader"] = dr;
   onFetchRead(this, EventArgs.Empty);
   ApplicationContext.LocalContext["dpDataReader"] = null;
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
  
  /// <summary>
  /// Initializes a new instance of the <see cref="ContratoInfo"/> class.
  /// </summary>
  /// <remarks> Do not use to create a Csla object. Use factory methods instead.</remarks>
  protected override void Initialize()
  { }
  #endregion
 }
}
