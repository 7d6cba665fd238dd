// Stands in for CSLA .NET's validation rules: Contrato.Lib registers no rules.
namespace Csla
{
 /// <summary>
 /// The validation rules of a business object.
 /// </summary>
 public class ValidationRules
 {
  /// <summary>Checks every rule; with none registered, every object is valid.</summary>
  public void CheckRules()
  { }
 }
}
