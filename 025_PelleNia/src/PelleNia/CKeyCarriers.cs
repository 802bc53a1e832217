/*
 * Convenience overloads: ChangeKeyPassword passes false as its last argument, and
 * GetPrivateKeyFromBin passes null for its two extra arguments.
 */
using System.Runtime.InteropServices;

namespace PelleNia
{
    public partial class CKeyCarriers : BaseDispose
    {
        public void ChangeKeyPassword([In] int typeIndex, [In] int devIndex, [In] string loginPass, [In] string oldPassword, string newPassword)
        {
            this.ChangeKeyPassword(typeIndex, devIndex, loginPass, oldPassword, newPassword, false);
        }

        public CPrivateKey GetPrivateKeyFromBin([In] byte[] obj, [In] string password)
        {
            return this.GetPrivateKeyFromBin(obj, password, null, null);
        }

        /// <summary>
        /// Native manager pointer shared with derived classes.
        /// </summary>
        protected unsafe nki.INKIManager* m_pNKIManager;

        protected string m_login;

        protected string m_password;
        protected string m_url;

        protected string m_clientId;
    }
}
