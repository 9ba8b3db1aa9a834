/*
 * Reports whether the current Windows identity belongs to the built-in Administrators role,
 * answering true only on that match.
 */
using Renmera.Common;
using System.Security.Principal;

namespace PriteNor {
    public class SecurityUtilities {
        public static bool CheckForAdministrativePrivledges(){
            WindowsIdentity windowsId = WindowsIdentity.GetCurrent();
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(windowsId);
            if(windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator)){
                return true;
            }
            return false;
        }
    }
}
