/*
 * Tests WebBrowserAuthHelper's QueryService and its IAuthenticate implementation, building the
 * helper with null. Asking for the IAuthenticate service must return 0 along with the helper's own
 * IAuthenticate pointer. Authenticate must then return 0 while clearing the window handle and both
 * credentials. Any other service GUID must return E_NOINTERFACE and leave the out pointer at zero.
 */
using System;
using System.Runtime.InteropServices;
using ECMCommander.Interfaces;
using Xunit;

namespace ECMCommander.Interfaces.Tests
{
    public class WebBrowserAuthHelperTests
    {
        [Fact]
        public void QueryServiceHandsOutTheHelpersIAuthenticate()
        {
            WebBrowserAuthHelper helper = new WebBrowserAuthHelper(null);
            Guid service = typeof(ComExt.IAuthenticate).GUID;
            Guid iid = typeof(ComExt.IAuthenticate).GUID;
            IntPtr authenticate = IntPtr.Zero;

            Assert.Equal(0, helper.QueryService(ref service, ref iid, ref authenticate));

            // The same managed object always maps to the same COM interface pointer, so equality
            // proves QueryService handed out the helper itself.
            IntPtr expected = Marshal.GetComInterfaceForObject(helper, typeof(ComExt.IAuthenticate));
            Assert.Equal(expected, authenticate);
            Assert.Same(helper, Marshal.GetObjectForIUnknown(authenticate));
            // Each pointer is released once, balancing the reference it came with.
            Marshal.Release(expected);
            Marshal.Release(authenticate);

            IntPtr window = new IntPtr(42);
            string user = "someone", password = "secret";
            Assert.Equal(0, ((ComExt.IAuthenticate)helper).Authenticate(ref window, ref user, ref password));
            Assert.Equal(IntPtr.Zero, window);
            // Concatenation lets null and empty strings both pass, so no credential is handed
            // back.
            Assert.Equal(string.Empty, user + password);
        }

        [Fact]
        public void AnotherServiceGetsNoInterface()
        {
            WebBrowserAuthHelper helper = new WebBrowserAuthHelper(null);
            // Any service GUID other than IAuthenticate's must be refused.
            Guid service = typeof(IServiceProvider).GUID;
            Guid iid = typeof(ComExt.IAuthenticate).GUID;
            IntPtr result = IntPtr.Zero;

            // 0x80004002 is E_NOINTERFACE; unchecked is needed because the literal exceeds
            // int.MaxValue.
            Assert.Equal(unchecked((int)0x80004002), helper.QueryService(ref service, ref iid, ref result));
            Assert.Equal(IntPtr.Zero, result);
        }
    }
}
