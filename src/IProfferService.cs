using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECMCommander.Interfaces
{
	/// <summary>
	/// Allows services to be exposed to other components outside of the current
	/// DLL via COM. For this to work, the components must be registered as
	/// running within the same apartment and neutral.
	/// 
	/// You must call Marshal.GetComInterfaceForObject with the requested GUID to
	/// acquire the final interface.
	/// </summary>
	[ComImport(), Guid("cb728b20-f786-11ce-92ad-00aa00a74cd0"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IProfferService
	{
		/// <summary>
		/// The GUID and the method order must match the COM interface, because COM calls go by slot
		/// position and reordering breaks them.
		/// </summary>
		void ProfferService(ref Guid guidService,
		   IServiceProvider psp, ref UInt32 cookie);
		/// <summary>
		/// Pass the cookie that ProfferService returned.
		/// </summary>
		void RevokeService(UInt32 cookie);
	}

	[ComImport(), Guid("6d5140c1-7436-11ce-8034-00aa006009fa"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IServiceProvider
	{
		/// <summary>
		/// PreserveSig returns the HRESULT as a number instead of throwing, so callers must check
		/// it themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		Int32 QueryService([In] ref Guid guidService, [In] ref Guid riid, [In, Out] ref IntPtr ppvObject);
	}
}
