// Stand-in for the PdfiumViewer library: the PDF viewer control and document that the contract forms use.
// It renders no pages; the viewer is a plain panel that names the loaded document and its size.
using System.IO;
using System.Windows.Forms;

namespace PdfiumViewer
{
    public enum PdfViewerZoomMode
    {
        FitWidth,
        FitHeight,
        FitBest
    }

    /// <summary>
    /// A PDF file read into memory.
    /// </summary>
    public class PdfDocument
    {
        internal string FileName { get; private set; }

        internal byte[] Bytes { get; private set; }

        private PdfDocument(string fileName, byte[] bytes)
        {
            FileName = fileName;
            Bytes = bytes;
        }

        /// <summary>
        /// Reads the file; one that does not start with "%PDF" is refused, as the real library refuses it.
        /// </summary>
        public static PdfDocument Load(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            if (bytes.Length < 4 || bytes[0] != '%' || bytes[1] != 'P' || bytes[2] != 'D' || bytes[3] != 'F')
                throw new IOException("Not a PDF file: " + path);
            return new PdfDocument(path, bytes);
        }
    }

    /// <summary>
    /// Shows which document is loaded, in place of its pages.
    /// </summary>
    public class PdfViewer : UserControl
    {
        private readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private PdfDocument document;

        public PdfViewer()
        {
            Controls.Add(label);
        }

        public bool ShowBookmarks { get; set; }

        public bool ShowToolbar { get; set; }

        public PdfViewerZoomMode ZoomMode { get; set; }

        public PdfDocument Document
        {
            get { return document; }
            set
            {
                document = value;
                label.Text = value == null ? string.Empty : Path.GetFileName(value.FileName) + " (" + value.Bytes.Length + " bytes)";
            }
        }
    }
}
