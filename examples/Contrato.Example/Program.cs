/*
 * Runs the contract library end to end as a console demo. Under a Supervisor principal it saves
 * two new contracts, lists them, reloads and edits one, and deletes both, each by a different
 * route, before listing again. It then switches to a Usuario principal to show creation being
 * refused. The principal has to be set before any library call, because creating, saving and
 * deleting check the current thread's role.
 */
namespace Contratos.Example
{
 using System;
 using System.Security;
 using System.Security.Principal;
 using System.Threading;
 using Contratos.Lib;

 /// <summary>
 /// Creates, saves, loads, edits, lists and deletes contracts through Contrato.Lib, against the database named "Contrato" in App.config.
 /// </summary>
 public static class Program
 {
  public static void Main()
  {
   // Supervisor is the role the library lets create, save and delete; it stays in force until the
   // principal is replaced near the end.
   Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("maria"), new string[] { "Supervisor" });
   Contrato primeiro = Novo("001/2026", "Limpeza predial").Save();
   Contrato segundo = Novo("002/2026", "Manutenção elétrica").Save();
   Console.WriteLine("Salvos: " + primeiro + " | " + segundo);
   Listar();

   Contrato carregado = Contrato.GetContrato(segundo.Id);
   Console.WriteLine("Carregado: " + carregado + ", número " + carregado.Numero);
   carregado.Descricao = "Manutenção elétrica e hidráulica";
   carregado.Save();
   // Reloading from the database, rather than printing the edited object, shows that Save wrote
   // the new description.
   Console.WriteLine("Editado e carregado de novo: " + Contrato.GetContrato(segundo.Id));

   // Deletes by id without loading the contract. The second one is removed instead by Delete,
   // which only sets the deleted and dirty flags, so its row goes on the Save that follows.
   Contrato.DeleteContrato(primeiro.Id);
   carregado.Delete();
   carregado.Save();
   Console.WriteLine("Excluídos os dois.");
   Listar();

   Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("joao"), new string[] { "Usuario" });
   try
   {
    Contrato.NewContrato();
   }
   catch (SecurityException e)
   {
    Console.WriteLine("Usuario recusado: " + e.Message);
   }
  }

  /// <summary>A new contract with the lookup rows that the schema seeds.</summary>
  private static Contrato Novo(string numero, string descricao)
  {
   Contrato contrato = Contrato.NewContrato();
   contrato.Numero = numero;
   contrato.Descricao = descricao;
   // These ids must name rows that already exist; the tests show a save with an empty IdTipo
   // failing with a SqlException.
   contrato.IdTipo = new Guid("6c1b7f0e-1a2b-4c3d-8e4f-000000000001");
   contrato.IdModalidade = new Guid("7d2c8a1f-2b3c-4d4e-9f50-000000000001");
   contrato.IdContratante = new Guid("8e3d9b20-3c4d-4e5f-a061-000000000001");
   return contrato;
  }

  private static void Listar()
  {
   ContratoInfoList lista = ContratoInfoList.GetContratoInfoList();
   Console.WriteLine("Lista: " + lista.Count + " contrato(s)");
   foreach (ContratoInfo info in lista)
    Console.WriteLine("  " + info.Numero + " | " + info.Descricao + " | " + info.NomeTipo + " | " + info.NomeModalidade
     + " | " + info.RazaoSocial + " | " + info.NomeOrgao + " | UASG " + info.UASG);
  }
 }
}
