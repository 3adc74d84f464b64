/*
 * Three activation modes take implicit values 0, 1 and 2.
 */
namespace Lanvoza.SystemServices
{
    using System.Runtime.CompilerServices;

    public enum AccountActivation
    {
        Automatic,
        Email,
        AdminApproval,
        /// <summary>
        /// Aliases reuse those values.
        /// </summary>
        Auto = Automatic,
        EmailAuto = Email,
        Manual = AdminApproval,
        Admin = AdminApproval
    }
}
