/*
 * Shows a signed contract as a PDF inside a resizable form. Once the form is shown it reuses a
 * stored signed file if one is found, or else requests a download authenticated by an HMAC-SHA256
 * token. The download callback marshals back to the UI thread before loading the file into the
 * viewer and hiding the loading picture.
 */
using System;
using System.Text;
using System.Windows.Forms;
using PRINETOR;
using JALRITIA.DORVITEC.Trade.Data;
using PdfiumViewer;
using System.Security.Cryptography;
using JALRITIA.DORVITEC.Controls;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 合同查看窗口
    /// </summary>
    public class AxsContractViewForm : JALRITIA.DORVITEC.Controls.Form
    {
        /// <summary>
        /// 用户接口数据
        /// </summary>
        private IDatas datas;
        /// <summary>
        /// 合同信息
        /// </summary>
        private AxsContractInfo contractInfo;

        private PdfViewer pdfViewer;
        /// <summary>
        /// Covers the viewer until ShowPdfFile hides it. On a download error it stays visible.
        /// </summary>
        private PictureBox loadingPic;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 生成实例
        /// </summary>
        /// <param name="datas">用户接口数据</param>
        /// <param name="contractInfo">合同信息</param>
        public AxsContractViewForm(IDatas datas, AxsContractInfo contractInfo)
        {
            InitializeComponent();
            
            this.datas = datas;
            this.contractInfo = contractInfo;

            this.Padding = new Padding(2);
            this.MinimizeBox = false;
            this.Resizeable = true;

            // Each image is applied only if the reader has it, so a missing image leaves the
            // default icon or background.
            ImagesReader readers = UserConfig.ImagesReader;
            PRINETOR.Image image;
            if (readers.TryGetValue(ImageNames.Logo1x20, out image))
                this.Icon = image.GetIcon(); //应用程序图标

            //窗体上部背景图片
            if (readers.TryGetValue(ImageNames.BackgroundShipList, out image))
                this.TopWindowBackgroundImage = image.GetImage();
            this.TopWindowBackgroundImageLayout = ImageLayout.Stretch;
        }

        protected void openContractPdf()
        {
            // A non-empty file name means a local signed copy is used directly. An empty string
            // triggers the download branch.
            string filename = AxsContractData.GetSignedContractFile(datas.UserId, datas.MemberInfo.MemberId, contractInfo.contractNo);
            if (filename != string.Empty)
            {
                ShowPdfFile(filename);
            }
            else
            {
                DownloadContactRequest req = new DownloadContactRequest()
                {
                    ContractNo = contractInfo.contractNo,
                    MemberId = datas.MemberInfo.MemberId,
                    UserId = datas.UserId.ToString()
                };
                // The success callback goes through contractPdfDownloaded, which hands the work to
                // the UI thread. The error callback only shows a message.
                AxsContractData.DownloadContract(req, true, buildToken(), (f) =>
                {
                    contractPdfDownloaded(f);
                },(e)=>{
                    contractPdfDownloadError("合同加载失败:"+e.Message);
                });
            }
        }
        /// <summary>
        /// 合同PDF下载完成
        /// </summary>
        /// <param name="filename"></param>
        protected void contractPdfDownloaded(string filename)
        {
            // BeginInvoke needs a live window handle, so the result is dropped once the viewer is
            // disposed or has no handle.
            if (this.pdfViewer.IsDisposed || !this.pdfViewer.IsHandleCreated)
                return;
            try
            {
                // Queues ShowPdfFile onto the viewer's UI thread, because the callback may run on
                // another thread.
                this.pdfViewer.BeginInvoke(new Action<string>((f) =>
                {
                    ShowPdfFile(f);
                }), filename);
            }
            catch (InvalidOperationException)
            {
                // The window was closed in the meantime; the result is not needed.
            }
        }
        /// <summary>
        /// 合同PDF下载遇见错误
        /// </summary>
        /// <param name="msg"></param>
        protected void contractPdfDownloadError(string msg)
        {
            System.Windows.Forms.MessageBox.Show(msg);
        }
        /// <summary>
        /// 显示当前窗口的PDF文件
        /// </summary>
        /// <param name="fileName"></param>
        private void ShowPdfFile(string fileName)
        {
            //关闭载入动画
            this.loadingPic.Visible = false;
            // Load errors are not caught here and propagate to the caller.
            PdfDocument document = PdfDocument.Load(fileName);
            pdfViewer.Document = document;
        }
        /// <summary>
        /// 生成校验码
        /// </summary>
        /// <returns></returns>
        private string buildToken()
        {
            // The ticket serves both as the HMAC key and as the last line of the signed text. The
            // key itself never appears in the token.
            var key = datas.Ticket;
            var time = datas.ServerTime.ToString("yyyyMMddHHmmss");
            var secret = time + "\n" + datas.OperatorId + "\n" + key;
            var mac = hmacSha256(secret, key);
            // The token text is three newline-separated lines: time, operator id and MAC. The
            // signed text has the same first two lines, with the key in place of the MAC.
            var text = time + "\n" + datas.OperatorId + "\n" + mac;
            text = Convert.ToBase64String(Encoding.UTF8.GetBytes(text)); //Base64编码
            return text;
        }
        /// <summary>
        /// 得到HmacSha256加密数据
        /// </summary>
        /// <param name="secret">加密数据</param>
        /// <param name="key">加密密匙</param>
        /// <returns></returns>
        private string hmacSha256(string secret, string key)
        {
            string signRet = string.Empty;
            using (HMACSHA256 mac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                byte[] hash = mac.ComputeHash(Encoding.UTF8.GetBytes(secret));
                // A SHA-256 hash is 32 bytes, so the Base64 result is always 44 characters.
                signRet = Convert.ToBase64String(hash);
            }
            return signRet;
        }

        /// <summary>
        /// 事件:窗体显示后被触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AxsContractViewForm_Shown(object sender, EventArgs e)
        {
            // Loading starts only after the form is first shown, so the loading picture is already
            // on screen.
            openContractPdf();
        }

        /// <summary>
        /// Releases the designer components before the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The later SetChildIndex call puts loadingPic on top of pdfViewer, so it covers the
        /// viewer while the file loads.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxsContractViewForm));
            this.pdfViewer = new PdfViewer();
            this.loadingPic = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.loadingPic)).BeginInit();
            this.SuspendLayout();
            // 
            // pdfViewer
            // 
            resources.ApplyResources(this.pdfViewer, "pdfViewer");
            this.pdfViewer.Name = "pdfViewer";
            this.pdfViewer.ShowBookmarks = false;
            // 
            // loadingPic
            // 
            this.loadingPic.Image = JALRITIA.DORVITEC.Trade.Controls.Properties.Resources.loading;
            resources.ApplyResources(this.loadingPic, "loadingPic");
            this.loadingPic.Name = "loadingPic";
            this.loadingPic.TabStop = false;
            // 
            // AxsContractViewForm
            // 
            resources.ApplyResources(this, "$this");
            this.CloseableBox = true;
            this.Controls.Add(this.loadingPic);
            this.Controls.Add(this.pdfViewer);
            this.IconVisible = true;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "AxsContractViewForm";
            this.TopWindowBarSize = new System.Drawing.Size(760, 29);
            this.TopWindowBarVisible = true;
            this.TopWindowBarWidth = 760;
            this.Shown += new EventHandler(this.AxsContractViewForm_Shown);
            this.Controls.SetChildIndex(this.pdfViewer, 0);
            this.Controls.SetChildIndex(this.loadingPic, 0);
            ((System.ComponentModel.ISupportInitialize)(this.loadingPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
