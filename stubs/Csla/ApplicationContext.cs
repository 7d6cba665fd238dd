// Stands in for CSLA .NET's ApplicationContext: the user and the local context.
namespace Csla
{
 using System.Collections.Generic;
 using System.Security.Principal;
 using System.Threading;

 /// <summary>
 /// What the business objects know of where they run.
 /// </summary>
 public static class ApplicationContext
 {
  [System.ThreadStatic]
  private static Dictionary<string, object> m_localContext;

  /// <summary>
  /// The current thread's principal; with none set, an unauthenticated user with no roles.
  /// </summary>
  public static IPrincipal User
  {
   get { return Thread.CurrentPrincipal ?? new GenericPrincipal(new GenericIdentity(""), null); }
  }

  /// <summary>Values kept for the current thread.</summary>
  public static Dictionary<string, object> LocalContext
  {
   get
   {
    if (m_localContext == null)
     m_localContext = new Dictionary<string, object>();
    return m_localContext;
   }
  }
 }
}
