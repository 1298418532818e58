/*
 * Extends the Windows Forms browser so that the hosted control's navigation-error notification
 * reaches managed code. CreateSink, after the base sink is made, connects an EventSink to the
 * DWebBrowserEvents2 connection point and keeps the cookie; DetachSink disconnects that cookie
 * before the base sink goes. The sink turns the COM arguments into
 * WebBrowserNavigateErrorEventArgs, raises NavigateError through OnNavigateError, and hands the
 * handler's Cancel back to the browser.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls {
    /// <summary>
    /// The WebBrowser with the NavigateError event of the browser control (DWebBrowserEvents2), which the
    /// Windows Forms wrapper does not pass on.
    /// </summary>
    public class WebBrowser : System.Windows.Forms.WebBrowser {
        public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);

        public event WebBrowserNavigateErrorEventHandler NavigateError;

        /// <summary>
        /// Null when no connection is held: before CreateSink, after DetachSink, or when there is
        /// no ActiveX instance.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        protected override void CreateSink() {
            base.CreateSink();
            // Mono's browser has no ActiveX instance and so no error events.
            if (ActiveXInstance != null)
                cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, new EventSink(this), typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink() {
            // Released before the base detach, the reverse of the order in which CreateSink
            // connects.
            if (cookie != null) {
                cookie.Disconnect();
                cookie = null;
            }
            base.DetachSink();
        }

        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e) {
            if (NavigateError != null) {
                NavigateError(this, e);
            }
        }

        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
        private interface DWebBrowserEvents2 {
            [DispId(271)]
            void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object url, [In] ref object frame,
                [In] ref object statusCode, [In, Out] ref bool cancel);
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class EventSink : StandardOleMarshalObject, DWebBrowserEvents2 {
            private readonly WebBrowser browser;

            public EventSink(WebBrowser browser) {
                this.browser = browser;
            }

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel) {
                // The casts take url and frame as strings and the status code as an int.
                WebBrowserNavigateErrorEventArgs e = new WebBrowserNavigateErrorEventArgs((string)url, (string)frame, (int)statusCode, cancel);
                browser.OnNavigateError(e);
                // Passed back through the by-ref argument, so a handler that sets Cancel decides
                // it for the browser.
                cancel = e.Cancel;
            }
        }
    }
}
