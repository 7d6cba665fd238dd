/*
 * Reads the "Contrato" connection string from application configuration on every access.
 */
namespace Contratos.Lib
{
 using System.Configuration;

 public static class DataBase
 {
  public static string ContratoConnection
  {
   get { return ConfigurationManager.ConnectionStrings["Contrato"].ConnectionString; }
  }
 }
}
