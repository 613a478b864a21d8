/*
 * Answers whether the current user is an administrator or guest, and helps a WinForms UI handle
 * UAC by putting the shield icon on buttons and relaunching a program through the elevation
 * prompt. IsAdminUser reads the raw group list of the current token through P/Invoke and compares
 * each entry with an Administrators SID it builds itself. IsAdmin and IsGuest use WindowsPrincipal
 * role checks instead. IsAdmin treats any platform below Windows NT 6 as administrative and logs
 * that choice. The structs and constants mirror the native layouts and values these calls read and
 * write.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using System.Diagnostics;
using SolneRen;

namespace NorsaTo
{
    /// <summary>
    /// Management of Vista Security needed (courtesy of MSDN)
    /// Added: 24 May 2008
    /// </summary>
    public static class VistaSecurity
    {
        /// <summary>
        /// Numbering starts at 1, so TokenGroup is 2, which is the value IsAdminUser passes to
        /// request the token's group list.
        /// </summary>
        public enum TOKEN_INFORMATION_CLASS
        {
            TokenUser = 1,
            TokenGroup,
            TokenPrivileges,
            TokenOwner,
            TokenPrimaryGroup,
            TokenDefaultDacl,
            TokenSource,
            TokenType,
            TokenImpersonationLevel,
            TokenStatistics,
            TokenRestrictedSids,
            TokenSessionId,
            TokenGroupsAndPrivileges,
            TokenSessionReference,
            TokenSandBoxInert,
            TokenAuditPolicy,
            TokenOrigin
        }
        private enum TOKEN_ELEVATION_TYPE
        {
            TokenElevationTypeDefault = 1,
            TokenElevationTypeFull,
            TokenElevationLimited
        }

        public struct TOKEN_ELEVATION
        {
            public uint TokenIsElevated;
        }

        public struct TOKEN_USER
        {
            public SID_AND_ATTRIBUTES User;
        }

        /// <summary>
        /// Used only to send BCM_SETSHIELD to a button handle.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage")]
        public static extern uint SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

        /// <summary>
        /// Variant with uint lengths that IsAdminUser calls; its first call passes a zero length so
        /// that ReturnLength reports the buffer size needed.
        /// </summary>
        [DllImport("Advapi32.dll",SetLastError = true)]
        public static extern bool GetTokenInformation(
            IntPtr TokenHandle, TOKEN_INFORMATION_CLASS TokenInformationClass,
            IntPtr TokenInformation, uint TokenInformationLength, out uint ReturnLength);

        /// <summary>
        /// Builds a SID in memory the native side allocates, which must be released with FreeSid;
        /// IsAdminUser fills only the first two sub-authorities.
        /// </summary>
        [DllImport("Advapi32.dll", SetLastError = true)]
        public static extern bool AllocateAndInitializeSid([In] ref SID_IDENTIFIER_AUTHORITY pIdentifierAuthority, [In] byte nSubAuthorityCount, [In] int dwSubAuthority0, [In] int dwSubAuthority1, [In] int dwSubAuthority2, [In] int dwSubAuthority3, [In] int dwSubAuthority4, [In] int dwSubAuthority5, [In] int dwSubAuthority6, [In] int dwSubAuthority7, [Out] out IntPtr pSid);

        [DllImport("Advapi32.dll", SetLastError = true)]
        public static extern IntPtr FreeSid(IntPtr pSid);

        [DllImport("Advapi32.dll", SetLastError = true)]
        public static extern bool ConvertSidToStringSid(IntPtr Sid, string StringSid);

        [DllImport("Advapi32.dll", SetLastError = true)]
        public static extern bool EqualSid([In] IntPtr pSid1, [In] IntPtr pSid2);

        [DllImport("Advapi32.dll", SetLastError = true)]
        public static extern bool IsValidSid(IntPtr pSid);

        [DllImport("advapi32", EntryPoint = "ConvertSidToStringSid", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool ConvertSidToStringSid(IntPtr pSID, out IntPtr ptrSid);

        [DllImport("kernel32.dll", EntryPoint = "LocalFree")]
        private static extern IntPtr LocalFree(IntPtr hMem);

        [DllImport("Advapi32.dll", EntryPoint = "GetTokenInformation", SetLastError = true)]
        private static extern bool GetTokenInformation(IntPtr TokenHandle, TOKEN_INFORMATION_CLASS TokenInformationClass, IntPtr TokenInformation, int TokenInformationLength, out int ReturnLength);

        public const int BCM_FIRST = 0x1600;
        /// <summary>
        /// Worked value: 0x1600 + 0x000C gives 0x160C, the message that turns the button's shield
        /// icon on or off.
        /// </summary>
        public const int BCM_SETSHIELD = (BCM_FIRST + 0x000C);

        /// <summary>
        /// Fixes the declared size of TOKEN_GROUPS.Groups so the struct has a marshalable layout;
        /// the real count is read from the buffer.
        /// </summary>
        public const int ANYSIZE_ARRAY = 100;

        public const int SECURITY_NULL_SID_AUTHORITY = 0;
        public const int SECURITY_WORLD_SID_AUTHORITY = 1;
        public const int SECURITY_LOCAL_SID_AUTHORITY = 2;
        public const int SECURITY_CREATOR_SID_AUTHORITY = 3;
        public const int SECURITY_NT_AUTHORITY = 5;

        public const int SECURITY_BUILTIN_DOMAIN_RID = 0x00000020;
        /// <summary>
        /// Together with SECURITY_NT_AUTHORITY and SECURITY_BUILTIN_DOMAIN_RID (32), this value
        /// 0x220 (544) forms the well-known Administrators SID S-1-5-32-544.
        /// </summary>
        public const int DOMAIN_ALIAS_RID_ADMINS = 0x00000220;
        public const int DOMAIN_ALIAS_RID_USERS = 0x00000221;
        public const int DOMAIN_ALIAS_RID_GUESTS = 0x00000222;
        public const int DOMAIN_ALIAS_RID_POWER_USERS = 0x00000223;

        public const int DOMAIN_ALIAS_RID_ACCOUNT_OPS = 0x00000224;
        public const int DOMAIN_ALIAS_RID_SYSTEM_OPS = 0x00000225;
        public const int DOMAIN_ALIAS_RID_PRINT_OPS = 0x00000226;
        public const int DOMAIN_ALIAS_RID_BACKUP_OPS = 0x00000227;

        public const int DOMAIN_ALIAS_RID_REPLICATOR = 0x00000228;
        public const int DOMAIN_ALIAS_RID_RAS_SERVERS = 0x00000229;
        public const int DOMAIN_ALIAS_RID_PREW2KCOMPACCESS = 0x0000022a;
        public const int DOMAIN_ALIAS_RID_REMOTE_DESKTOP_USERS = 0x0000022b;
        public const int DOMAIN_ALIAS_RID_NETWORK_CONFIGURATION_OPS = 0x0000022c;
        public const int DOMAIN_ALIAS_RID_INCOMING_FOREST_TRUST_BUILDERS = 0x0000022d;

        public const int DOMAIN_ALIAS_RID_MONITORING_USERS = 0x0000022e;
        public const int DOMAIN_ALIAS_RID_LOGGING_USERS = 0x0000022f;
        public const int DOMAIN_ALIAS_RID_AUTHORIZATIONACCESS = 0x00000230;
        public const int DOMAIN_ALIAS_RID_TS_LICENSE_SERVERS = 0x00000231;
        public const int DOMAIN_ALIAS_RID_DCOM_USERS = 0x00000232;
        public const int DOMAIN_ALIAS_RID_IUSERS = 0x00000238;
        public const int DOMAIN_ALIAS_RID_CRYPTO_OPERATORS = 0x00000239;
        public const int DOMAIN_ALIAS_RID_CACHEABLE_PRINCIPALS_GROUP = 0x0000023b;
        public const int DOMAIN_ALIAS_RID_NON_CACHEABLE_PRINCIPALS_GROUP = 0x0000023c;

        public struct SID_AND_ATTRIBUTES
        {
            public IntPtr Sid;
            public int Attributes;
        }

        /// <summary>
        /// The six bytes hold the authority big-endian, so a small authority such as NT (5) goes in
        /// the last byte.
        /// </summary>
        public struct SID_IDENTIFIER_AUTHORITY
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] value;
        }

        /// <summary>
        /// IsAdminUser uses this layout only to find the offset of Groups. Entries are then read by
        /// stepping a pointer, so the 100-entry cap does not limit how many groups are walked.
        /// </summary>
        public struct TOKEN_GROUPS
        {
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 GroupCount;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ANYSIZE_ARRAY)]
            public SID_AND_ATTRIBUTES[] Groups;
        }


        /// <summary>
        /// Checks to see if the user is an admin user and returns the answer.
        /// Added: 23 May 2008 - courtesy of MS Knowledge Base
        /// </summary>
        public static bool IsAdminUser
        {
            get
            {
                // Sets the whole app domain's principal policy, so later Thread.CurrentPrincipal
                // lookups yield a WindowsPrincipal.
                AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                using (WindowsIdentity id = WindowsIdentity.GetCurrent())
                {
                    WindowsPrincipal prin = new WindowsPrincipal(id);

                    uint InfoLen = 0;
                    bool Success = false;

                    // We'll just call GetTokenInformation to find out how large the buffer must be
                    Success = GetTokenInformation(id.Token, VistaSecurity.TOKEN_INFORMATION_CLASS.TokenGroup, IntPtr.Zero, InfoLen, out InfoLen);
                    // Sizes the buffer from the length the failed probe call reported in InfoLen.
                    IntPtr TokenInformation = Marshal.AllocHGlobal((int)InfoLen);

                    SID_IDENTIFIER_AUTHORITY ntAuthority = new SID_IDENTIFIER_AUTHORITY();
                    ntAuthority.value = new byte[6];
                    // Puts the NT authority value 5 into the low-order (last) byte of the
                    // big-endian authority.
                    ntAuthority.value[5] = SECURITY_NT_AUTHORITY;

                    IntPtr admSid = IntPtr.Zero;
                    // The count of 2 means only BUILTIN (32) and Admins (544) are used; the
                    // trailing zero sub-authorities are ignored.
                    AllocateAndInitializeSid(ref ntAuthority, 2, SECURITY_BUILTIN_DOMAIN_RID, DOMAIN_ALIAS_RID_ADMINS,
                            0, 0, 0, 0, 0, 0, out admSid);

                    if (IsValidSid(admSid))
                    {
                        // Second call fills the buffer of exactly the probed size; if it fails,
                        // the method falls through to the cleanup and returns false.
                        Success = GetTokenInformation(id.Token, VistaSecurity.TOKEN_INFORMATION_CLASS.TokenGroup, TokenInformation, InfoLen, out InfoLen);
                        if (Success)
                        {
                            // The first 4 bytes of the buffer are TOKEN_GROUPS.GroupCount.
                            uint groupCount = (uint)Marshal.ReadInt32(TokenInformation);
                            long pGroups = TokenInformation.ToInt64();

                            // Groups starts after GroupCount plus padding: offset 4 in a 32-bit
                            // process and 8 in a 64-bit one, because the entries hold a pointer.
                            long offset = Marshal.OffsetOf(typeof(TOKEN_GROUPS), "Groups").ToInt64();
                            IntPtr SidAndAttrib = (IntPtr)(pGroups + offset);

                            for (uint i = 0; i < groupCount; i++)
                            {
                                // Only the SID is compared below; the entry's Attributes are not
                                // consulted.
                                SID_AND_ATTRIBUTES SidAttr = (SID_AND_ATTRIBUTES)Marshal.PtrToStructure(SidAndAttrib, typeof(SID_AND_ATTRIBUTES));
                                if (IsValidSid(SidAttr.Sid))
                                {
                                    if (EqualSid(SidAttr.Sid, admSid))
                                    {
                                        // On a match, both native allocations are released here
                                        // because the return skips the cleanup at the end of the
                                        // method.
                                        FreeSid(admSid);
                                        Marshal.FreeHGlobal(TokenInformation);
                                        return (true);
                                    }
                                }
                                // Steps one entry: 8 bytes in a 32-bit process, 16 in a 64-bit one
                                // (pointer, int and padding).
                                SidAndAttrib = (IntPtr)((Int64)SidAndAttrib + Marshal.SizeOf(typeof(SID_AND_ATTRIBUTES)));
                            }
                        }
                    }
                    // Reached when the SID was invalid, the second call failed, or no group
                    // matched; frees the same two allocations as the match path.
                    Marshal.FreeHGlobal(TokenInformation);
                    FreeSid(admSid);
                }
                return (false);
            }
        }

        /// <summary>
        ///  Checks whether the application is running on Vista or later
        /// </summary>
        /// <returns>TRUE if running on Vista</returns>
        public static bool IsVistaOrHigher()
        {
            // Major version 6 is Vista; every later release reports 6 or more. Elsewhere (Mono on
            // Linux) the version is the kernel's, so only Windows NT counts.
            return (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6);
        }

        /// <summary>
        /// Checks whether the current user is an Administrator
        /// </summary>
        /// <returns>TRUE if running with admin privileges</returns>
        public static bool IsAdmin()
        {
            // Below major version 6, or off Windows NT, the method reports admin without checking
            // the token.
            if (!IsVistaOrHigher())
            {
                LogNRegistry.Log2File("", "detected platform as Windows XP", "IsAdmin()");
                return (true);
            }
            using (WindowsIdentity cur_id = WindowsIdentity.GetCurrent())
            {
                WindowsPrincipal principal = new WindowsPrincipal(cur_id);
                // IsInRole tests the current token, so under UAC a non-elevated member of
                // Administrators gets false here.
                return (principal.IsInRole(WindowsBuiltInRole.Administrator));
            }
        }

        /// <summary>
        /// Checks whether the user is a Guest (probably redundant)
        /// </summary>
        /// <returns></returns>
        public static bool IsGuest()
        {
            WindowsIdentity cur_id = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(cur_id);
            return (principal.IsInRole(WindowsBuiltInRole.Guest));
        }

        /// <summary>
        /// Adds an UAC Shield to butons such as "Perform Full Installation"
        /// </summary>
        /// <param name="b">A button such as the "Perform Full Installation"</param>
        internal static void AddShieldToButton(Button b)
        {
            // System style hands drawing to the native button control, which is what draws the
            // shield; the other styles are painted by WinForms.
            b.FlatStyle = FlatStyle.System;
            // Reading b.Handle creates the native window if it does not exist yet. A nonzero
            // lParam shows the shield; zero would hide it.
            VistaSecurity.SendMessage(b.Handle, VistaSecurity.BCM_SETSHIELD, 0, 0xFFFFFFFF);
        }

        /// <summary>
        /// Goes back and gets Admin Privileges with Dialog Prompt
        /// </summary>
        /// <param name="sPath"></param>
        public static void RestartElevated(string sPath)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // The "runas" verb only works through the shell, so UseShellExecute must be true.
            startInfo.UseShellExecute = true;
            startInfo.FileName = sPath;
            startInfo.Verb = "runas";
            try
            {
                Process.Start(startInfo);
                // Ends the current process only after the elevated copy has started. If
                // Process.Start throws, for example when the user declines the prompt, Exit is
                // skipped and the exception reaches the caller.
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
