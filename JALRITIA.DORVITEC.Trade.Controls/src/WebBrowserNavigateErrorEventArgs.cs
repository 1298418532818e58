/*
 * Carries a failed navigation's URL, frame and HTTP status code to NavigateError handlers, plus a
 * Cancel flag the handlers may set.
 */
using System;
using System.Windows.Forms;


namespace JALRITIA.DORVITEC.Trade.Controls {
    public class WebBrowserNavigateErrorEventArgs : EventArgs {
        public string Url { private get; set; }
        public string Frame { get; private set; }
        public int StatusCode { get; private set; }
        public bool Cancel { get; set; }

        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel) {
            this.Url = url;
            this.Frame = frame;
            this.StatusCode = statusCode;
            this.Cancel = cancel;
        }
    }
}
