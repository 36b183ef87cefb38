using System;
using System.Security.Principal;
using System.Security.Permissions;
namespace Tip121
{
    class Program
    {
        static void Main()
        {
            // Must run before SampleClass is created, so the role demand checks a Windows
            // principal rather than the default unauthenticated one.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            // Throws a SecurityException here when the role check fails, so the message below is
            // never printed.
            SampleClass instance = new SampleClass();
            Console.WriteLine("代码成功运行...");
        }
    }
    // This demand succeeds if the current user is in the "Administrator" role and fails otherwise.
    [PrincipalPermissionAttribute(SecurityAction.Demand, Role = "Administrator")]
    class SampleClass
    {
    }
}
