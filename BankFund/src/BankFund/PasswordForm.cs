/*
 * A fixed-size dialog that keeps the constructor's values as read-only properties, plus three
 * settable client and merchant fields. Subclasses add their rows with AddPasswordRow and then call
 * AddButtons last. The table fills its cells in order, so the result label and buttons end up in
 * the bottom row. Submit asks CreateRequest for a message, disables OK, sends it and records its
 * sequence. While the dialog is shown, replies are filtered by that sequence and marshalled to the
 * UI thread. There OK is re-enabled, header 750 is shown on failure, and then OnReply runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.Net;
using Message = JALRITIA.Net.Message;

namespace BankFund
{
    /// <summary>
    /// Shared part of the fund-password dialogs (VerifyPassWord, ModifyPass): the fields ClientShow reads back when
    /// the dialog closes, a grid of labelled password boxes, and one request at a time sent through the bank client
    /// with its reply taken by sequence.
    /// </summary>
    internal abstract class PasswordForm : BaseForm
    {
        private readonly BankData.Client client;
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
        protected readonly Button btnOk = new Button { Text = "确定", Name = "btnOk" };
        protected readonly Label lblResult = new Label { Name = "lblResult", AutoSize = true, ForeColor = Color.Red };

        protected PasswordForm(BankData.Client client, string marketId, bool isClearing, string password, string operatorId, string bankType, string clientId)
        {
            this.client = client;
            MarketId = marketId;
            IsClearing = isClearing;
            PassWord = password;
            OperatortId = operatorId;
            BankType = bankType;
            ClientID = clientId;
            Text = "资金密码";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 170);
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Controls.Add(table);
            // Pressing Enter in the dialog runs Submit through the OK button.
            AcceptButton = btnOk;
            btnOk.Click += (s, e) => Submit();
        }

        public string MarketId { get; private set; }
        public bool IsClearing { get; private set; }
        public string PassWord { get; private set; }
        public string OperatortId { get; private set; }
        /// <summary>The bank type as the number string of ClientShow.BankClassEnum.</summary>
        public string BankType { get; private set; }
        public string ClientID { get; private set; }
        public string ClientName { get; set; }
        public string MerchantID { get; set; }
        public string MerchantName { get; set; }

        protected TextBox AddPasswordRow(string label, string name)
        {
            // Input is capped at 20 characters.
            TextBox box = new TextBox { Name = name, UseSystemPasswordChar = true, Dock = DockStyle.Fill, MaxLength = 20 };
            table.Controls.Add(new Label { Text = label, TextAlign = ContentAlignment.MiddleRight, Dock = DockStyle.Fill });
            table.Controls.Add(box);
            return box;
        }

        protected void AddButtons(params Button[] buttons)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            panel.Controls.AddRange(buttons);
            // The result label takes the left cell and the buttons the right cell of one row, so
            // this call must come after every password row.
            table.Controls.Add(lblResult);
            table.Controls.Add(panel);
        }

        /// <summary>Checks the input and builds the request; null keeps the dialog waiting for input.</summary>
        protected abstract Message CreateRequest();

        /// <summary>Handles the reply (749 = 0 is success), on the UI thread.</summary>
        protected abstract void OnReply(Message reply, bool success);

        private void Submit()
        {
            lblResult.Text = string.Empty;
            Message request = CreateRequest();
            // A null request leaves the dialog unchanged, so the user can correct the input;
            // without a client nothing is sent.
            if (request == null || client == null)
                return;
            // OK stays disabled until the reply arrives, which keeps a second request from going
            // out meanwhile.
            btnOk.Enabled = false;
            AddSequence(client.Send(request));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Subscribing when shown and unsubscribing on close limits reply handling to the time
            // the dialog is open.
            if (client != null)
                client.DataReceived += ClientDataReceived;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (client != null)
                client.DataReceived -= ClientDataReceived;
            base.OnFormClosed(e);
        }

        private void ClientDataReceived(object sender, JALRITIA.DataEventArgs<string, Message> e)
        {
            Message reply = e.Data2;
            // The sequence check keeps replies meant for other windows out, and the IsDisposed
            // check avoids invoking on a disposed form.
            if (!RemoveSequence(reply.Header.GetLong("34")) || IsDisposed)
                return;
            BeginInvoke(new Action(() =>
            {
                btnOk.Enabled = true;
                bool success = reply.Header.GetLong("749") == 0;
                // The failure text is set before OnReply, so a subclass may still replace it.
                if (!success)
                    lblResult.Text = reply.Header.GetString("750") ?? "操作失败!";
                OnReply(reply, success);
            }));
        }
    }
}
