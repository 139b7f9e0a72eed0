using System;
using System.Runtime.InteropServices;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// COM declarations and helpers for the browser's service queries.
    /// </summary>
    public static class ComExt
    {
        /// <summary>
        /// Lets a browser ask its host for credentials. The GUID and the method order must match
        /// the COM interface.
        /// </summary>
        [ComImport(), Guid("79EAC9D0-BAF9-11CE-8C82-00AA004BA90B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IAuthenticate
        {
            [PreserveSig]
            int Authenticate(ref IntPtr phwnd,
                [MarshalAs(UnmanagedType.LPWStr)] ref string pszUsername,
                [MarshalAs(UnmanagedType.LPWStr)] ref string pszPassword);
        }

        /// <summary>
        /// Asks the IUnknown of obj for the interface riid and returns the HRESULT. On success
        /// ppvObject holds the interface pointer, which the caller releases.
        /// </summary>
        public static int QueryInterface(object obj, ref Guid riid, ref IntPtr ppvObject)
        {
            IntPtr unknown = Marshal.GetIUnknownForObject(obj);
            try
            {
                return Marshal.QueryInterface(unknown, ref riid, out ppvObject);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }
    }
}
