/*
 * Loads a contract PDF from the contract service, shows it and lets the member sign it with an SMS
 * check code. The contract is fetched in two calls when the form is first shown: one gets the
 * contract record, kept in axsContract, and one downloads the file by its contract number. Both
 * SMS sending and signing later use that contract number. Every service result arrives through a
 * callback and is posted back onto the UI thread with BeginInvoke. Signed tells the caller the
 * outcome: 0 for none, 1 for signed (now or before), 2 for skipped.
 */
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Trade.Properties;
using PRINETOR;
using System;
using System.Text;
using System.Windows.Forms;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Trade
{
    public partial class AxsContractSignForm : JALRITIA.DORVITEC.Controls.Form
    {
        public int Signed { get; set; }
        public string ContractId { get; set; }
        private Datas datas;
        CreateAxsContract axsContract;
        private int smsTimerLeft;
        AxsContractData.AxsContractBizType bizType;

        public AxsContractSignForm(Datas datas, AxsContractData.AxsContractBizType bizType)
        {
            InitializeComponent();
            this.datas = datas;
            Signed = 0;
            this.bizType = bizType;
            this.Padding = new Padding(2);
            MinimizeBox = false;
            this.Resizeable = true;

            {
                var reader = UserConfig.ImagesReader;
                PRINETOR.Image icon;
                if (reader.TryGetValue(ImageNames.清仓合同, out icon)) Icon = icon.GetIcon();
                if (reader.TryGetValue(ImageNames.框架背景, out icon)) TopWindowBackgroundImage = icon.GetImage();
                TopWindowBackgroundImageLayout = ImageLayout.Stretch;
            }

            // Masks the mobile number, keeping the first 3 and last 4 characters, so 12345678901
            // shows as 123****8901; AxsMobile needs at least 11 characters or Substring throws
            // ArgumentOutOfRangeException.
            smsMobileLb.Text = "接收手机号:" + datas.MemberInfo.AxsMobile.Substring(0, 3) + "****" + datas.MemberInfo.AxsMobile.Substring(7, 4);
            // Skipping is offered only while the member still has real-name delay days left.
            if (datas.MemberInfo.RealNameDelayDays > 0) 
            {
                skipButton.Enabled = true;
            }
            else
            {
                skipButton.Enabled = false;
            }

        }

        private void AxsContractSignForm_Shown(object sender, EventArgs e)
        {
            openContractPdf();
        }

        /// <summary>
        /// Any bizType other than the two handled leaves the loading picture showing and starts no
        /// request.
        /// </summary>
        protected void openContractPdf() {
            if (bizType == AxsContractData.AxsContractBizType.TradeAgreement)
            {
                OpenTradeAgreement();
            } else if(bizType == AxsContractData.AxsContractBizType.ContractAgreement)
            {
                OpenContractAgreement();
            }
        }


        /// <summary>
        /// First asks for the trade agreement record, then downloads its PDF by contractNo. A
        /// failure at either step, whether an unsuccessful response or an exception, ends in
        /// contractPdfDownloadError with the same message prefix.
        /// </summary>
        protected void OpenTradeAgreement()
        {
            TradeAgreementContractRequest request = new TradeAgreementContractRequest
            {
                memberId = datas.MemberInfo.MemberId,
                authorizationTime = datas.ServerTime.ToString("yyyyMMddHHmmss"),
                location = datas.ClientVersion.ToString()
            };
            AxsContractData.GetTradeAgreementContract(request, buildToken(),
                (response) =>
                {
                    if (!response.success)
                    {
                        contractPdfDownloadError("合同加载失败:" + response.msg);
                        return;
                    }
                    // Stored before the download starts; the SMS and sign handlers read contractNo
                    // from it later.
                    axsContract = response.data;

                    DownloadContactRequest downloadRequest = new DownloadContactRequest
                    { ContractNo = response.data.contractNo, MemberId = datas.MemberInfo.MemberId, UserId = datas.UserId.ToString() };
                    AxsContractData.DownloadContract(downloadRequest, false, buildToken(), (filename) =>
                    {
                        contractPdfDownloaded(filename);
                    }, (e) =>
                    {
                        contractPdfDownloadError("合同加载失败:" + e.Message);
                    });
                },
                e =>
                {
                    contractPdfDownloadError("合同加载失败:" + e.Message);
                }
            );
        }

        /// <summary>
        /// Same two-step flow as OpenTradeAgreement, but the request carries ContractId. The
        /// constructor does not set it, so a caller must assign it before the form is shown.
        /// </summary>
        protected void OpenContractAgreement()
        {
            CreateContractAggreementRequest request = new CreateContractAggreementRequest
            {
                memberId = datas.MemberInfo.MemberId,
                authorizationTime = datas.ServerTime.ToString("yyyyMMddHHmmss"),
                location = datas.ClientVersion.ToString(),
                contractId = ContractId
            };
            AxsContractData.GetContractAgreement(request, buildToken(),
                (response) =>
                {
                    if (!response.success)
                    {
                        contractPdfDownloadError("合同加载失败:" + response.msg);
                        return;
                    }
                    axsContract = response.data;

                    DownloadContactRequest downloadRequest = new DownloadContactRequest
                    { ContractNo = response.data.contractNo, MemberId = datas.MemberInfo.MemberId, UserId = datas.UserId.ToString() };
                    AxsContractData.DownloadContract(downloadRequest, false, buildToken(), (filename) =>
                    {
                        contractPdfDownloaded(filename);
                    }, (e) =>
                    {
                        contractPdfDownloadError("合同加载失败:" + e.Message);
                    });
                },
                e =>
                {
                    contractPdfDownloadError("合同加载失败:" + e.Message);
                }
            );
        }

        protected void contractPdfDownloaded(string filename)
        {
            // Callbacks are marshalled onto the control's thread before any control is touched; a
            // window closed in the meantime needs no result.
            if (pdfViewer1.IsDisposed || !pdfViewer1.IsHandleCreated)
                return;
            // Runs on the UI thread. It replaces the loading state with the document, then either
            // marks the contract as already signed or opens the controls needed to sign it.
            pdfViewer1.BeginInvoke(new Action<string>((f) =>
            {
                pdfViewer1.Visible = true;
                var doc = PdfiumViewer.PdfDocument.Load(f);
                pdfViewer1.Document = doc;
                loadingPanel.Visible = false;
                loadingPic.Visible = false;
                // A contractState of "1" means the contract is already signed: the SMS and sign
                // controls are left as they were, and Signed is set to 1 with no new signature.
                if (axsContract.contractState == "1")
                {
                    signTipPanel.Visible = true;
                    signTipTxt.Text = "您已签署过该合同";
                    signBtn.Text = "合同已签署";
                    Signed = 1;
                }
                else
                {
                    smsSendBtn.Enabled = true;
                    signBtn.Enabled = true;
                    smsCodeIpt.Enabled = true;
                }
            }), filename);
        }

        protected void contractPdfDownloadError(string msg)
        {
            // Posted through loadingPanel because the error may be reported from a service thread;
            // the panel then shows the message together with the retry button.
            loadingPanel.BeginInvoke(new Action<string>((f) =>
            {
                tipLabel.Text = msg;
                loadingPanel.Visible = true;
                loadingPic.Visible = false;
            }), msg);
        }

        private void retryBtn_Click(object sender, EventArgs e)
        {
            // Retry reruns the whole flow, including fetching the contract record again, not just
            // the download.
            loadingPanel.Visible = false;
            loadingPic.Visible = true;
            openContractPdf();
        }

        private void signBtn_Click(object sender, EventArgs e)
        {
            var smsCode = smsCodeIpt.Text;
            // Disabled until a callback reports back, so one click sends one request; both failure
            // paths enable it again.
            signBtn.Enabled = false;
            SignContractRequest request = new SignContractRequest
            {
                MemberId = datas.MemberInfo.MemberId,
                CheckCode = smsCode,
                AuthorizationTime = datas.ServerTime.ToString("yyyyMMddHHmmss"),
                Location = datas.ClientVersion.ToString()
            };
            // axsContract is set by then, because the sign button is enabled only after the PDF
            // has loaded. An empty code is sent as it is.
            AxsContractData.SignContract(request, axsContract.contractNo, buildToken(), signContractSuccess, signContractError);
        }

        /// <summary>
        /// Handles a reply that arrived, whether accepted or refused. On success the sign button
        /// stays disabled and the cancel button becomes the way to close.
        /// </summary>
        private void signContractSuccess(RestResponse<object> response)
        {
            signBtn.BeginInvoke(new Action<string>((str) =>
            {
                if (response.success)
                {
                    Signed = 1;
                    signBtn.Text = "合同已签署";
                    cancelBtn.Text = "完成";
                    MessageBox.Show("签署合同成功", "提示", new string[] { "确认" });
                }
                else
                {
                    signBtn.Enabled = true;
                    MessageBox.Show("签署合同失败: " + response.msg, "提示", new string[] { "确认" });
                }
            }), "");
        }

        /// <summary>
        /// Handles a request that failed with an exception rather than a refused reply; it
        /// re-enables signing so the member can try again.
        /// </summary>
        private void signContractError(Exception ex)
        {
            signBtn.BeginInvoke(new Action<string>((str) =>
            {
                MessageBox.Show("签署合同失败: " + ex.Message, "提示", new string[] { "确认" });
                signBtn.Enabled = true;
            }), "");
        }

        /// <summary>
        /// Each call builds a new token from the current ServerTime. It HMACs
        /// "time\noperatorId\nticket" with the ticket as key, replaces the ticket with that MAC,
        /// and Base64-encodes the UTF-8 result. The time is 14 digits in yyyyMMddHHmmss form.
        /// </summary>
        private string buildToken()
        {
            string ticket = datas.Ticket;
            string optime = datas.ServerTime.ToString("yyyyMMddHHmmss");
            string tokenStr = $"{optime}\n{datas.OperatorId.ToString()}\n{ticket}";
            var tokenMd5 = hmacSha256(tokenStr, ticket);
            string token = $"{optime}\n{datas.OperatorId.ToString()}\n{tokenMd5}";
            token = Convert.ToBase64String(Encoding.UTF8.GetBytes(token));
            return token;
        }

        /// <summary>
        /// The first argument is the data that is hashed and the second is the key. The 32-byte
        /// HMAC-SHA256 result becomes a 44-character Base64 string.
        /// </summary>
        private string hmacSha256(string secret, string key)
        {
            string hash = string.Empty;
            using (var hasher = new System.Security.Cryptography.HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                var hashBytes = hasher.ComputeHash(Encoding.UTF8.GetBytes(secret));
                hash = Convert.ToBase64String(hashBytes);
            }

            return hash;
        }

        private void smsSendBtn_Click(object sender, EventArgs e)
        {
            // Does nothing before a contract record has loaded, since there is no contract number
            // to send the code for.
            if (axsContract == null)
            {
                return;
            }
            smsSendBtn.Enabled = false;
            AxsContractData.SendSmsCheckCode(axsContract.contractNo, buildToken(),
                (response) =>
                {
                    smsSendBtn.BeginInvoke(new Action<object>((obj) =>
                    {
                        if (response.success)
                        {
                            // Starts a 120-second countdown; smsTimer ticks every 1000 ms.
                            smsSendBtn.Text = "短信已发送(120s)";
                            smsTimerLeft = 120;
                            smsTimer.Start();
                        }
                        else
                        {
                            smsSendBtn.Enabled = true;
                            MessageBox.Show("短信验证码发送失败: " + response.msg, "提示", new string[] { "确认" });
                        }
                    }), "");
                },
                (ex) =>
                {
                    smsSendBtn.BeginInvoke(new Action<string>((obj) =>
                    {
                        MessageBox.Show("短信验证码发送失败: " + ex.Message, "提示", new string[] { "确认" });
                        smsSendBtn.Enabled = true;
                    }), "");
                }
                );
        }

        /// <summary>
        /// Starting from 120, ticks 1 to 120 count the label down to 0s. The 121st tick stops the
        /// timer and re-enables sending, so the button comes back after about 121 seconds.
        /// </summary>
        private void smsTimer_Tick(object sender, EventArgs e)
        {
            if (smsTimerLeft > 0)
            {
                smsTimerLeft--;
                smsSendBtn.Text = "短信已发送(" + smsTimerLeft.ToString() + "s)";
            }
            else
            {
                smsTimer.Stop();
                smsSendBtn.Text = "发送短信验证码";
                smsSendBtn.Enabled = true;
            }
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // Leaves Signed as it is: 0 unless a signature succeeded or the contract was already
            // signed.
            this.Close();
        }

        private void skipButton_Click(object sender, EventArgs e)
        {
            // A Signed value of 2 tells the caller the member chose to skip instead of signing.
            Signed = 2;
            this.Close();
        }
    }
}
