/*
 * Exposes a WebView2 control through the WebBrowser-style members Url, DocumentText, Navigate and
 * DocumentCompleted, and adds a COM authentication helper that answers credential requests with
 * empty values. WebView2 is initialised asynchronously, so a request is stored as a pending URL or
 * HTML string. EnsureInitializedAndApplyPendingAsync applies it after each request and again once
 * the window handle exists. One semaphore serialises initialisation and the applying of pending
 * work, and every completed navigation reapplies the zoom before DocumentCompleted is raised.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using log4net;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// WebView2-backed compatibility shell for callers that still use the old WebBrowser API.
    /// </summary>
    public class WebView2CompatBrowser : WebView2
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private bool m_scriptErrorsSuppressed;
        private bool m_initialized;
        /// <summary>
        /// The request members set only one of m_pendingUrl and m_pendingHtml and clear the other,
        /// so the latest request replaces any earlier one that has not been applied.
        /// </summary>
        private Uri m_pendingUrl;
        private string m_pendingHtml;
        /// <summary>
        /// Raised from NavigationCompleted whether or not the navigation succeeded, because
        /// e.IsSuccess is never checked.
        /// </summary>
        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        /// <summary>
        /// Acts as an async mutex, since a lock statement cannot span the awaits. A count of 1
        /// admits one caller at a time.
        /// </summary>
        private readonly SemaphoreSlim m_initLock = new SemaphoreSlim(1, 1);

        public WebView2CompatBrowser()
        {
            NavigationCompleted += OnNavigationCompleted;
        }

        public bool ScriptErrorsSuppressed
        {
            get { return m_scriptErrorsSuppressed; }
            set { m_scriptErrorsSuppressed = value; }
        }

        public Uri Url
        {
            get
            {
                return this.Source;
            }
            set
            {
                if (value == null)
                    return;

                // A relative Uri is passed on as its text to Navigate, which accepts only strings
                // that parse as absolute URIs.
                if (!value.IsAbsoluteUri)
                {
                    if (!string.IsNullOrWhiteSpace(value.OriginalString))
                        Navigate(value.OriginalString);
                    return;
                }

                m_pendingHtml = null;
                m_pendingUrl = value;
                // The task is discarded, so the setter returns before navigation starts. Errors
                // are logged inside the method.
                _ = EnsureInitializedAndApplyPendingAsync();
            }
        }

        public string DocumentText
        {
            get
            {
                return string.Empty;
            }
            set
            {
                m_pendingUrl = null;
                // Null is stored as an empty string, so assigning null still loads an empty page
                // and drops any pending URL.
                m_pendingHtml = value ?? string.Empty;
                _ = EnsureInitializedAndApplyPendingAsync();
            }
        }

        public void Navigate(string urlString)
        {
            if (string.IsNullOrWhiteSpace(urlString))
                return;

            Uri uri;
            if (!Uri.TryCreate(urlString, UriKind.Absolute, out uri))
                return;

            m_pendingHtml = null;
            m_pendingUrl = uri;
            _ = EnsureInitializedAndApplyPendingAsync();
        }

        /// <summary>
        /// Initialises the browser under the same lock as queued requests, sets a cookie if one is
        /// given, and then navigates directly. Unlike the other members, its exceptions reach the
        /// awaiting caller.
        /// </summary>
        public async Task NavigateWithCookieAsync(string urlString, string cookieName, string cookieValue, string domain, string path, bool secure, bool httpOnly)
        {
            if (string.IsNullOrWhiteSpace(urlString))
                return;

            Uri targetUri;
            if (!Uri.TryCreate(urlString, UriKind.Absolute, out targetUri))
                return;

            await m_initLock.WaitAsync();
            try
            {
                if (!m_initialized && !this.IsDisposed)
                {
                    await this.EnsureCoreWebView2Async();
                    ApplyBrowserDefaults();
                    m_initialized = true;
                }

                if (this.IsDisposed || CoreWebView2 == null)
                    return;

                // The cookie is created only when name, value, domain and path are all non-empty.
                // Otherwise navigation goes ahead without it.
                if (!string.IsNullOrEmpty(cookieName) && !string.IsNullOrEmpty(cookieValue) && !string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(path))
                {
                    Microsoft.Web.WebView2.Core.CoreWebView2Cookie cookie = CoreWebView2.CookieManager.CreateCookie(cookieName, cookieValue, domain, path);
                    cookie.IsHttpOnly = httpOnly;
                    cookie.IsSecure = secure;
                    CoreWebView2.CookieManager.AddOrUpdateCookie(cookie);
                }

                // Pending requests are cleared so that a queued Url or DocumentText cannot
                // override this navigation afterwards.
                m_pendingHtml = null;
                m_pendingUrl = null;
                this.Source = targetUri;
            }
            finally
            {
                m_initLock.Release();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Runs the apply step again once a window handle exists, so requests stored before
            // then are carried out.
            _ = EnsureInitializedAndApplyPendingAsync();
        }

        private async Task EnsureInitializedAndApplyPendingAsync()
        {
            if (this.IsDisposed)
                return;

            await m_initLock.WaitAsync();
            try
            {
                if (!m_initialized && !this.IsDisposed)
                {
                    await this.EnsureCoreWebView2Async();
                    ApplyBrowserDefaults();
                    m_initialized = true;
                }

                // If the control was disposed during the await, or no CoreWebView2 exists, the
                // call ends and the pending request stays stored.
                if (this.IsDisposed || CoreWebView2 == null)
                    return;

                // Pending HTML takes precedence over a URL. Each value is cleared before it is
                // applied, so it is applied at most once.
                if (m_pendingHtml != null)
                {
                    string html = m_pendingHtml;
                    m_pendingHtml = null;
                    NavigateToString(html);
                    return;
                }

                if (m_pendingUrl != null)
                {
                    Uri uri = m_pendingUrl;
                    m_pendingUrl = null;
                    this.Source = uri;
                }
            }
            catch (Exception ex)
            {
                // Every caller discards this task, so its failure is logged here. A failed
                // initialisation, e.g. without the WebView2 runtime, also reaches listeners of
                // CoreWebView2InitializationCompleted, and the next request tries it again.
                if (log.IsWarnEnabled) log.Warn("Could not initialise the browser or apply the pending request: " + ex.Message);
            }
            finally
            {
                m_initLock.Release();
            }
        }

        private void OnNavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            // Reapplies the zoom after every navigation. DocumentCompleted then reports Source, or
            // about:blank when Source is null.
            ApplyBrowserDefaults();

            Uri currentUri = this.Source ?? new Uri("about:blank");
            DocumentCompleted?.Invoke(this, new WebBrowserDocumentCompletedEventArgs(currentUri));
        }

        /// <summary>
        /// Sets only the zoom, to 0.9 or 90 percent. It does nothing while the control is disposed
        /// or before CoreWebView2 exists.
        /// </summary>
        private void ApplyBrowserDefaults()
        {
            if (this.IsDisposed || CoreWebView2 == null)
                return;

            this.ZoomFactor = 0.9;
        }
    }

    /// <summary>
    /// Provides compatibility for authentication.
    /// </summary>
    public class WebBrowserAuthHelper : ComExt.IAuthenticate, IServiceProvider
    {
        private Control m_webBrowser;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebBrowserAuthHelper"/> class.
        /// </summary>
        /// <param name="webBrowser">The web browser.</param>
        public WebBrowserAuthHelper(Control webBrowser)
        {
            m_webBrowser = webBrowser;
        }

        #region IAuthenticate Members

        /// <summary>
        /// Reports success with a zero window handle and an empty user name and password, so no
        /// credentials are supplied.
        /// </summary>
        public int Authenticate(ref IntPtr phwnd, ref string pszUsername, ref string pszPassword)
        {
            phwnd = IntPtr.Zero;
            pszUsername = String.Empty;
            pszPassword = String.Empty;
            return 0; // S_OK
        }

        #endregion IAuthenticate Members

        #region IServiceProvider Members

        /// <summary>
        /// Only a request for the IAuthenticate service is answered, by handing this object out
        /// through ComExt.QueryInterface with the caller's interface id.
        /// </summary>
        public int QueryService(ref Guid guidService, ref Guid riid, ref IntPtr ppvObject)
        {
            if (guidService == typeof(ComExt.IAuthenticate).GUID)
                return ComExt.QueryInterface(this, ref riid, ref ppvObject);
            else
                return -2147467262; // E_NOINTERFACE
        }

        #endregion IServiceProvider Members
    }
}
