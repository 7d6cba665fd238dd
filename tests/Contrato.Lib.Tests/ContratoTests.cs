/*
 * Exercises the contract library through its public calls against the TdsServer that the static
 * constructor starts from a schema script and a seed-data script. Each test sets its own role
 * through Thread.CurrentPrincipal, mostly by way of Novo, and then checks creation, saving,
 * loading, editing, listing and deleting. Tests find rows by their own ids rather than by
 * counting, because all of them share one database. Besides the results, they check the object
 * state flags and which exception a refused or failing call raises.
 */
namespace Contratos.Lib.Tests
{
 using System;
 using System.Data.SqlClient;
 using System.IO;
 using System.Linq;
 using System.Security;
 using System.Security.Principal;
 using System.Threading;
 using Xunit;

 /// <summary>
 /// Contrato.Lib's operations through its own calls, against the SQL Server stand-in.
 /// </summary>
 public class ContratoTests
 {
  private static readonly Guid m_servico = new Guid("6c1b7f0e-1a2b-4c3d-8e4f-000000000001");
  private static readonly Guid m_obra = new Guid("6c1b7f0e-1a2b-4c3d-8e4f-000000000002");
  private static readonly Guid m_pregao = new Guid("7d2c8a1f-2b3c-4d4e-9f50-000000000001");
  private static readonly Guid m_prefeitura = new Guid("8e3d9b20-3c4d-4e5f-a061-000000000001");

  static ContratoTests()
  {
   // The static constructor runs once, before the first test in the class, so every test works
   // against this one server and its seeded rows.
   new SqlServer.TdsServer(14331, Path.Combine(AppContext.BaseDirectory, "Contrato.sql"),
    Path.Combine(AppContext.BaseDirectory, "DadosTeste.sql"));
  }

  private static void Entrar(string papel)
  {
   // Every test that needs a role sets it here, or through Novo, because otherwise a principal
   // left on the thread by earlier code would still apply.
   Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("teste"), new string[] { papel });
  }

  /// <summary>A new contract, made as a Supervisor, with the seeded type, modality and contratante.</summary>
  private static Contrato Novo(string descricao)
  {
   // Novo leaves the principal as Supervisor, so a test that wants another role must call Entrar
   // after Novo.
   Entrar("Supervisor");
   Contrato contrato = Contrato.NewContrato();
   contrato.IdTipo = m_servico;
   contrato.IdModalidade = m_pregao;
   contrato.IdContratante = m_prefeitura;
   contrato.Descricao = descricao;
   return contrato;
  }

  /// <summary>
  /// Fetches the whole list on each call and scans it for the id.
  /// </summary>
  private static bool Listado(Guid id)
  {
   return ContratoInfoList.GetContratoInfoList().Any(info => info.Id == id);
  }

  [Fact]
  public void NovoContratoComoSupervisor()
  {
   Entrar("Supervisor");
   Contrato contrato = Contrato.NewContrato();
   Assert.True(contrato.IsNew);
   Assert.True(contrato.IsDirty);
   // The id is assigned when the object is created, before anything is saved.
   Assert.NotEqual(Guid.Empty, contrato.Id);
  }

  [Fact]
  public void NovoContratoRecusadoAUsuarioESemPrincipal()
  {
   Entrar("Usuario");
   Assert.Throws<SecurityException>(() => Contrato.NewContrato());
   // With no principal, ApplicationContext.User gives an unauthenticated identity with no roles,
   // and creation is still refused.
   Thread.CurrentPrincipal = null;
   Assert.Throws<SecurityException>(() => Contrato.NewContrato());
  }

  [Fact]
  public void SalvarNovoContrato()
  {
   // On a new, dirty object, Save runs DataPortal_Insert and then MarkOld, and it returns the same
   // object, now old and clean.
   Contrato contrato = Novo("Limpeza").Save();
   Assert.False(contrato.IsNew);
   Assert.False(contrato.IsDirty);
   Assert.Equal("Limpeza", Contrato.GetContrato(contrato.Id).Descricao);
  }

  [Fact]
  public void CarregarContrato()
  {
   Contrato salvo = Novo("Manutenção de ar-condicionado");
   salvo.Numero = "Nº 002/2026";
   salvo.NumeroProcesso = "23000.000123/2026-01";
   salvo.Objeto = "Manutenção preventiva e corretiva, com peças";
   salvo.RegistroDePreco = true;
   salvo.Save();
   Contrato contrato = Contrato.GetContrato(salvo.Id);
   Assert.Equal(salvo.Id, contrato.Id);
   Assert.Equal(m_servico, contrato.IdTipo);
   Assert.Equal(m_pregao, contrato.IdModalidade);
   Assert.Equal(m_prefeitura, contrato.IdContratante);
   Assert.Equal("Nº 002/2026", contrato.Numero);
   Assert.Equal("23000.000123/2026-01", contrato.NumeroProcesso);
   Assert.Equal("Manutenção preventiva e corretiva, com peças", contrato.Objeto);
   Assert.True(contrato.RegistroDePreco);
   Assert.Equal("Manutenção de ar-condicionado", contrato.Descricao);
   Assert.False(contrato.IsNew);
   Assert.False(contrato.IsDirty);

   // A contract saved without the optional fields loads them as null, not as empty text, and loads
   // RegistroDePreco as false.
   Contrato semNumero = Contrato.GetContrato(Novo("Sem número").Save().Id);
   Assert.Null(semNumero.Numero);
   Assert.Null(semNumero.NumeroProcesso);
   Assert.Null(semNumero.Objeto);
   Assert.False(semNumero.RegistroDePreco);
  }

  [Fact]
  public void EditarContrato()
  {
   // Loading first makes the object old, so the following Save takes the update path instead of
   // the insert path.
   Contrato contrato = Contrato.GetContrato(Novo("Vigilância").Save().Id);
   contrato.Descricao = "Vigilância armada";
   contrato.IdTipo = m_obra;
   contrato.Save();
   Assert.False(contrato.IsDirty);
   Contrato carregado = Contrato.GetContrato(contrato.Id);
   Assert.Equal("Vigilância armada", carregado.Descricao);
   Assert.Equal(m_obra, carregado.IdTipo);
  }

  [Fact]
  public void ExcluirContrato()
  {
   Guid porId = Novo("Excluído por Id").Save().Id;
   Contrato contrato = Contrato.GetContrato(Novo("Excluído por Delete").Save().Id);
   // Both rows are checked as listed first, so the false results after deletion show a real
   // removal.
   Assert.True(Listado(porId) && Listado(contrato.Id));
   Contrato.DeleteContrato(porId);
   contrato.Delete();
   contrato.Save();
   Assert.False(Listado(porId));
   Assert.False(Listado(contrato.Id));
  }

  [Fact]
  public void ListarContratos()
  {
   ContratoInfoList lista = ContratoInfoList.GetContratoInfoList();
   ContratoInfo info = lista.Single(item => item.Id == new Guid("9f4eac31-4d5e-4f60-b172-000000000001"));
   Assert.Equal("001/2026", info.Numero);
   Assert.Equal("Merenda escolar", info.Descricao);
   Assert.Equal(new DateTime(2026, 1, 15), info.DataInicio);
   Assert.Equal(new DateTime(2026, 12, 31), info.DataFim);
   Assert.Equal(1500.50m, info.Valor);
   Assert.Equal("Serviço", info.NomeTipo);
   Assert.Equal("Pregão", info.NomeModalidade);
   Assert.Equal(m_prefeitura, info.IdPessoaJuridica);
   Assert.Equal("Prefeitura Municipal de São Paulo", info.RazaoSocial);
   Assert.Equal("Secretaria de Educação", info.NomeOrgao);
   Assert.Equal("925001", info.UASG);

   // The fetched list keeps IsReadOnly true, so Add, RemoveAt and the indexer reach InsertItem,
   // RemoveItem and SetItem, and each of these throws NotSupportedException.
   Assert.True(lista.IsReadOnly);
   Assert.Throws<NotSupportedException>(() => lista.Add(info));
   Assert.Throws<NotSupportedException>(() => lista.RemoveAt(0));
   Assert.Throws<NotSupportedException>(() => lista[0] = info);
  }

  [Fact]
  public void SalvarSemTipoFalhaENaoDeixaLinha()
  {
   Contrato contrato = Novo("Sem tipo");
   contrato.IdTipo = Guid.Empty;
   // DataPortal.Run invokes with DoNotWrapExceptions, so the SqlException naming IdTipo reaches
   // the caller itself rather than inside a TargetInvocationException.
   SqlException erro = Assert.Throws<SqlException>(() => contrato.Save());
   Assert.Contains("IdTipo", erro.Message);
   // MarkOld runs only after the insert returns, so the failed insert leaves the object new and a
   // later Save would try the insert again.
   Assert.True(contrato.IsNew);
   Assert.False(Listado(contrato.Id));
  }

  [Fact]
  public void UsuarioCarregaMasNaoSalvaNemExclui()
  {
   Guid id = Novo("Consultoria").Save().Id;
   Entrar("Usuario");
   // A Usuario can load and edit in memory, but Save and DeleteContrato throw SecurityException,
   // and the reload shows the stored description unchanged.
   Contrato contrato = Contrato.GetContrato(id);
   contrato.Descricao = "Consultoria jurídica";
   Assert.Throws<SecurityException>(() => contrato.Save());
   Assert.Throws<SecurityException>(() => Contrato.DeleteContrato(id));
   Assert.Equal("Consultoria", Contrato.GetContrato(id).Descricao);
  }
 }
}
