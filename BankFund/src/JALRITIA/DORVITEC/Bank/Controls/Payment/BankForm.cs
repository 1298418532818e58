/*
 * Drives a card-link screen through two channels. Requests inherited from BankBasicForm fetch the
 * bank list, branch info and card-bin recognition, and this class overrides their Before, End and
 * Response hooks. Sign-in, sign-out and card-change messages go out through Send, and their
 * replies arrive at handlers registered in the constructor. Shared state is arguments (sign status
 * and account data), config, and bankInfoRequestArguments, whose fields are the filter each
 * RequestBankInfo call uses. Order matters: the bank list must load before Initialize fills the
 * account number, because that number's card-bin answer picks the bank. The bank pick then
 * requests branches, and the branch reply selects the signed branch and its region.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using JALRITIA.Utils;
using JALRITIA.Net;
using Region = JALRITIA.DORVITEC.Bank.Data.General.Region;
using JALRITIA.DORVITEC.Bank.Data.General;
using JALRITIA.DORVITEC.Bank.Data.General.Protocol;
using JALRITIA.DORVITEC.Bank.Data.Payment;
using JALRITIA.DORVITEC.Bank.Data.Payment.Protocol;
using JALRITIA.DORVITEC.Controls;

namespace JALRITIA.DORVITEC.Bank.Controls.Payment
{
	using BankData = JALRITIA.DORVITEC.Bank.Data;

	/// <summary>
	/// Card-link screen: signing or changing a bank link, showing the clearing account for
	/// deposits, withdrawing, and querying deposit and withdrawal history. Tab 0 is for signing,
	/// and the other tabs are enabled only while arguments.IsSigned holds.
	/// </summary>
	public class BankForm : BankBasicForm
	{
		/// <summary>
		/// Filled only when config.ClearingBanks has an entry for arguments.BankId, and stays null
		/// otherwise. It feeds both the withdrawal currency list and the currency column of the
		/// query results.
		/// </summary>
		private readonly ComboBoxData[] currenciesComboData;

		// 签约开户行名称输入框的文本
		private const string SIGN_BANK_NAME_EMPTY_TEXT = "输入后回车查询银行";
		#region Windows Form Controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox signAccountNoTextBox;
		private System.Windows.Forms.TextBox signBankNoTextBox;
		/// <summary>
		/// Holds the children of the selected province. It is refilled only by
		/// OnProvinceComboBoxSelectedIndexChanged.
		/// </summary>
		private System.Windows.Forms.ComboBox cityComboBox;
		/// <summary>
		/// Holds the root regions added in the constructor. Selecting one sets the province filter
		/// and requests branch info.
		/// </summary>
		private System.Windows.Forms.ComboBox provinceComboBox;
		/// <summary>
		/// Items are BankInfo objects from OnBankInfoResponse. Its text serves as the placeholder,
		/// the typed search name and the signed branch name.
		/// </summary>
		private System.Windows.Forms.ComboBox signBankNameComboBox;
		/// <summary>
		/// Items are BankSingle objects. The designer starts it disabled, and it stays that way
		/// until a bank-list request finishes.
		/// </summary>
		private JALRITIA.DORVITEC.Controls.FuzzySearchComBox bankListComboBox;
		private System.Windows.Forms.TextBox signAccountNameTextBox;
		private System.Windows.Forms.TabControl tabControl;
		/// <summary>
		/// Despite its name this is a read-only multiline TextBox, so the reminder text can be
		/// selected and copied.
		/// </summary>
		private System.Windows.Forms.TextBox fundInMarkLabel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private JALRITIA.DORVITEC.Controls.MoneyTextBox outAmountTextBox;
		private System.Windows.Forms.TextBox remarkTextBox;
		private System.Windows.Forms.ComboBox currencyComboBox;
		/// <summary>
		/// Its designer text is a format template with a {0} slot, which OnFundInoutTimeChanged
		/// fills with the last withdrawal time.
		/// </summary>
		private System.Windows.Forms.Label fundOutMarkLabel;
		private System.Windows.Forms.ComboBox inoutTypeComboBox;
		private System.Windows.Forms.ComboBox inoutStateComboBox;
		private System.Windows.Forms.DateTimePicker beginDateTimePicker;
		private System.Windows.Forms.DateTimePicker endDateTimePicker;
		private System.Windows.Forms.TextBox fundInClearingBankAccountNameTextBox;
		private System.Windows.Forms.TextBox fundInClearingBankNameTextBox;
		private System.Windows.Forms.TextBox fundInClearingBankAccountNoTextBox;
		/// <summary>
		/// Columns are time, currency, amount, type, state and remark. Sorting goes through
		/// ListViewComparer, which keys on the time column only.
		/// </summary>
		private System.Windows.Forms.ListView detailListView;
		private System.Windows.Forms.Button signChangeButton;
		private System.Windows.Forms.Button signOutButton;
		private System.Windows.Forms.Button signInButton;
		#endregion

		/// <summary>
		/// Loads the data that does not depend on server replies (currencies, clearing account,
		/// query types, date range, provinces), then routes the three message codes to their
		/// response handlers.
		/// </summary>
		public BankForm(BankData.Client client, IBankArguments arguments) : base(client, arguments)
		{
			// This must run first, because every line below touches controls it creates.
			InitializeComponent();

			// 设置银行名称输入框的文本
			signBankNameComboBox.Text = SIGN_BANK_NAME_EMPTY_TEXT;

			// Signed members see the reminder, formatted with their bank account and sign bank
			// name. Unsigned members keep the designer text until Initialize clears it.
			if (arguments.IsSigned)
			{
				// 已签约，需要显示客户经理引导文本
				fundInMarkLabel.Text = string.Format(config.ReminderTitle + "\r\n" + config.ReminderText,
					arguments.BankAccount, arguments.SignBankName);
				fundInMarkLabel.BackColor = SystemColors.Control;
				fundInMarkLabel.ForeColor = SystemColors.ControlDarkDark;
			}

			// 初始化入金中清算行信息
			ClearingBankInfo ci;
			// With no entry for BankId, the deposit fields stay blank and currencyComboBox stays
			// empty. OnFundOutButtonClick then reports that no currency is available.
			if (config.ClearingBanks.TryGetValue(arguments.BankId, out ci))
			{
				// 获得交易币种给ComboBox
				currenciesComboData = ComboBoxData.ValueOf(client.Currencies, ci.BankCurrencies);
				// ValueOf may give null or an empty array, and either way the combo is left empty.
				if (currenciesComboData != null && currenciesComboData.Length > 0)
				{
					currencyComboBox.Items.AddRange(currenciesComboData);
					// Preselecting the first currency gives a withdrawal a default currency.
					currencyComboBox.SelectedIndex = 0;
				}
				// 入金上面背景银行账户信息
				fundInClearingBankAccountNameTextBox.Text = ci.BankAccountName;
				fundInClearingBankNameTextBox.Text = ci.BankName;
				fundInClearingBankAccountNoTextBox.Text = ci.BankAccountNo;
			}

			// 初始化出入金查询出入金类型ComboBox
			inoutTypeComboBox.Items.AddRange(ComboBoxData.InoutType);
			// This selection fires OnInoutTypeComboBoxSelectedIndexChanged, which fills the state
			// combo for the first type.
			inoutTypeComboBox.SelectedIndex = 0;
			// 初始化出入金查询开始时间
			beginDateTimePicker.Value = DateTime.Now.AddMonths(-config.MonthLimit);
			// 初始化排序
			detailListView.ListViewItemSorter = new ListViewComparer();
			// 省份
			provinceComboBox.Items.AddRange(JALRITIA.DORVITEC.Bank.Data.General.Region.Root.ToArray());

			// Messaging
			this.AddMessageHandler("509000", OnSignInResponse);
			// Each handler later reads its cache as the object that was passed to Send along with
			// the request.
			this.AddMessageHandler("509001", OnSignOutResponse);
			this.AddMessageHandler("509002", OnChangeCardResponse);
		}

		/// <summary>
		/// A signed member starts on the deposit tab (index 1), and the bank list is loaded later
		/// by tabControl_Selected when tab 0 is opened. An unsigned member can only use tab 0, so
		/// the list is requested at once.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			// The base runs first, so its own shown logic completes before tabs are switched or
			// requests are sent.
			base.OnShown(e);
			if (arguments.IsSigned)
			{
				// 已签约，显示入金Tab
				tabControl.SelectedIndex = 1;
			}
			else
			{
				// 禁用其他Tab
				for (int i = 1; i < tabControl.TabPages.Count; i++)
					tabControl.TabPages[i].Enabled = false;

				// 请求银行列表
				RequestBankNameList();
			}
		}

		/// <summary>
		/// Syncs the fields, buttons and tab access with arguments.IsSigned. It runs again after a
		/// successful sign-in or sign-out so the screen follows the new state.
		/// </summary>
		private void Initialize()
		{
			// Changing this text fires OnSignBankCardNoTextBoxTextChanged, whose card-bin answer
			// selects a bank in bankListComboBox. So the bank list must already be loaded, which
			// is why Initialize runs only from OnBankNameListResponse.
			signAccountNoTextBox.Text = arguments.BankAccount;

			// A signed member gets the stored branch data back in the fields, and only the change
			// and sign-out actions stay available.
			if (arguments.IsSigned)
			{
				// 已经签约
				// 初始化银行联行号信息
				signBankNoTextBox.Text = arguments.SignBankBranchCode;
				// 初始化银行账户
				signAccountNameTextBox.Text = arguments.ClientName;
				// 银行开户行名称
				bankInfoRequestArguments.Name = arguments.SignBankName;
				// Setting both the filter name and the text means the next branch-info reply is
				// filtered by this name. CheckBankNameSelectedItem then matches the text and
				// selects the signed branch.
				signBankNameComboBox.Text = arguments.SignBankName;

				// 按钮使用状态
				signInButton.Enabled = false;
				signOutButton.Enabled = true;
				signChangeButton.Enabled = true;

				// 显示客户经理留的备注信息
				fundInMarkLabel.Text = string.Format(config.ReminderTitle + "\r\n" + config.ReminderText,
					arguments.BankAccount, arguments.SignBankName);
				fundInMarkLabel.BackColor = SystemColors.Control;
				fundInMarkLabel.ForeColor = SystemColors.ControlDarkDark;
			}
			else
			{
				// 使用会员账户名称
				signAccountNameTextBox.Text = arguments.MemberAccountName;
				// 按钮使用状态
				signInButton.Enabled = true;
				signOutButton.Enabled = false;
				signChangeButton.Enabled = false;

				// An unsigned member has no account to deposit to, so the reminder is cleared.
				fundInMarkLabel.Text = string.Empty;
			}

			// 已经签约的话，其他Controls初始化
			for (int i = 1; i < tabControl.TabPages.Count; i++)
				tabControl.TabPages[i].Enabled = arguments.IsSigned;
		}

		#region 银行数据请求获得
		/// <summary>
		/// The bank combo is locked and shows progress text until OnBankNameListRequestEnd runs.
		/// </summary>
		protected override void OnBankNameListRequestBefore()
		{
			base.OnBankNameListRequestBefore();

			bankListComboBox.Enabled = false;
			bankListComboBox.Text = "请求银行列表 ...";

		}
		/// <summary>
		/// The combo is re-enabled and its progress text cleared on failure too, so a failed
		/// request never leaves it locked.
		/// </summary>
		protected override void OnBankNameListRequestEnd()
		{
			// Http访问结束无论成功失败，银行列表可用
			bankListComboBox.Enabled = true;
			bankListComboBox.Text = string.Empty;

			// The local reset runs before the base hook, so the base sees the combo already
			// usable.
			base.OnBankNameListRequestEnd();
		}
		/// <summary>
		/// A failed or empty reply leaves the old items in place and skips Initialize, so the sign
		/// fields are not filled.
		/// </summary>
		protected override void OnBankNameListResponse(BankData.RestResponse<List<BankSingle>> data)
		{
			base.OnBankNameListResponse(data);

			if (data.Success && data.Data != null)
			{
				// 加载下拉菜单补全
				List<string> tmp = new List<string>();
				foreach (BankSingle bs in data.Data)
					tmp.Add(bs.ToString());

				// Items are cleared before the add, so a repeated load replaces the bank list
				// instead of appending to it.
				bankListComboBox.Items.Clear();
				bankListComboBox.Items.AddRange(data.Data.ToArray());
				bankListComboBox.AutoCompleteCustomSource.AddRange(tmp.ToArray());
				bankListComboBox.Enabled = true;

				// 显示已签约的银行
				Initialize();
			}
		}
		protected override void OnBankInfoRequestBefore()
		{
			base.OnBankInfoRequestBefore();
			// Disabling the whole form blocks edits to the filter controls until
			// OnBankInfoRequestEnd enables it again.
			this.Enabled = false;
		}
		protected override void OnBankInfoRequestEnd()
		{
			// Http访问结束无论成功失败，窗体可用
			this.Enabled = true;

			base.OnBankInfoRequestEnd();
		}
		/// <summary>
		/// Walks from the area up to its root and fills regions from the back. Example: a county
		/// under a city under a province fills [2], [1] and [0], leaving level 0, so regions[level]
		/// is always the province. More than three levels would overrun the array.
		/// </summary>
		private void CheckAreaSelectedItem(string areaCode)
		{
			// An unknown area code gives null, and then neither region combo changes.
			Region area = JALRITIA.DORVITEC.Bank.Data.General.Region.Get(areaCode);
			if (area != null)
			{
				Region[] regions = new Region[3];
				int level = 3;
				while (area != null)
				{
					regions[--level] = area;
					area = area.Parent;
				}
				for (int i = 0; i < provinceComboBox.Items.Count; i++)
				{
					// Regions are matched by Id here, while the selection handlers compare Region
					// references.
					if ((provinceComboBox.Items[i] as Region).Id.Equals(regions[level].Id))
					{
						// Selecting the province refills cityComboBox through its handler, and
						// that must happen before the city search below.
						provinceComboBox.SelectedIndex = i;
						break;
					}
				}
				// After the increment, level points at the city. A bare province ends at 3 and no
				// city is selected.
				if (++level < 3)
				{
					// cityComboBox already holds the children of the province chosen above,
					// because selecting the province refilled it.
					for (int i = 0; i < cityComboBox.Items.Count; i++)
					{
						if ((cityComboBox.Items[i] as Region).Id.Equals(regions[level].Id))
						{
							cityComboBox.SelectedIndex = i;
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Only an exact BankBranch match is selected. It then syncs the bank list and the region
		/// as well.
		/// </summary>
		private void CheckBankNameSelectedItem(string name)
		{
			// Items are cast to BankInfo. The match is an exact, case-sensitive Equals on
			// BankBranch.
			for (int i = 0; i < signBankNameComboBox.Items.Count; i++)
			{
				BankInfo bi = signBankNameComboBox.Items[i] as BankInfo;
				if (bi.BankBranch.Equals(name))
				{
					// Changing the index fires OnSignBankNameComboBoxSelectedIndexChanged, which
					// fills the bank number and region as well.
					signBankNameComboBox.SelectedIndex = i;
					// If this bank's code differs from the current filter, the selection handler
					// sends one more branch-info request.
					CheckBankListSelectedItem(bi.BankCode);
					// A province different from the filter likewise triggers another request
					// through the province handler.
					CheckAreaSelectedItem(bi.AreaCode);
					break;
				}
			}
		}
		protected override void OnBankInfoResponse(BankData.RestResponse<List<BankInfo>> data)
		{
			base.OnBankInfoResponse(data);

			if (data.Success && data.Data != null)
			{
				List<string> tmp = new List<string>();
				foreach (BankInfo bs in data.Data)
					tmp.Add(bs.ToString());

				// The previous branches are dropped, so the list shows only what the current
				// filter returned.
				signBankNameComboBox.Items.Clear();
				signBankNameComboBox.Items.AddRange(data.Data.ToArray());
				signBankNameComboBox.AutoCompleteCustomSource.AddRange(tmp.ToArray());

				// The placeholder text is non-empty too. It simply matches no branch, so the list
				// drops down.
				if (!string.IsNullOrEmpty(signBankNameComboBox.Text))
				{
					CheckBankNameSelectedItem(signBankNameComboBox.Text);
				}
				// With no branch selected, the list drops open so the user can pick from the
				// returned branches.
				if (signBankNameComboBox.SelectedItem == null)
				{
					signBankNameComboBox.Focus();
					signBankNameComboBox.DroppedDown = true;
				}
			}
		}
		protected override void OnBankCardBinRecogRequestBefore()
		{
			base.OnBankCardBinRecogRequestBefore();
			// The form stays disabled while the card number is being recognised, until
			// OnBankCardBinRecogRequestEnd runs.
			this.Enabled = false;
		}
		protected override void OnBankCardBinRecogRequestEnd()
		{
			this.Enabled = true;

			base.OnBankCardBinRecogRequestEnd();
		}
		/// <summary>
		/// An unknown code leaves the current bank selection as it is.
		/// </summary>
		private void CheckBankListSelectedItem(string bankCode)
		{
			for (int i = 0; i < bankListComboBox.Items.Count; i++)
			{
				if ((bankListComboBox.Items[i] as BankSingle).Code.Equals(bankCode))
				{
					bankListComboBox.SelectedIndex = i;
					break;
				}
			}
		}
		protected override void OnBankCardBinRecogResponse(BankData.RestResponse<BankCard> data)
		{
			base.OnBankCardBinRecogResponse(data);

			if (data.Success && data.Data != null)
			{
				// Selecting the bank fires OnBankListComboBoxSelectedIndexChanged, which sends the
				// branch-info request for that bank.
				CheckBankListSelectedItem(data.Data.BankCode);
			}
		}
		#endregion

		private void OnBankListComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// A null selection yields a null code, and that null is stored as the filter.
			var bs = bankListComboBox.SelectedItem as BankSingle;
			// A request is sent only when the bank code actually changes, so selecting the same
			// bank again costs nothing. No selection clears the filter.
			if (bankInfoRequestArguments.BankCode != (bs == null ? null : bs.Code))
			{
				bankInfoRequestArguments.BankCode = bs == null ? null : bs.Code;
				RequestBankInfo();
			}
		}

		/// <summary>
		/// cityComboBox has no selection handler, so choosing a city sends no request. Only this
		/// handler updates the request's region.
		/// </summary>
		private void OnProvinceComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			Region p = provinceComboBox.SelectedItem as Region;
			// The same test keeps the programmatic province selections in CheckAreaSelectedItem
			// from sending duplicate requests.
			if (bankInfoRequestArguments.ProvinceCode != (p == null ? null : p.Id))
			{
				// Cities are cleared on every province change, so a stale city from another
				// province cannot stay selected.
				cityComboBox.Items.Clear();
				if (provinceComboBox.SelectedItem == null)
				{
					bankInfoRequestArguments.ProvinceCode = null;
				}
				else
				{
					bankInfoRequestArguments.ProvinceCode = p.Id;
					cityComboBox.Items.AddRange(p.Children.ToArray());
				}
				// With no province or no children the city combo stays disabled.
				cityComboBox.Enabled = cityComboBox.Items.Count > 0;

				RequestBankInfo();
			}
		}

		/// <summary>
		/// path runs from the root, so path[0] is the province and path[1] the city, when present.
		/// </summary>
		private void OnSignBankNameComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// A null selection, such as after Items.Clear, changes nothing.
			BankInfo bi = signBankNameComboBox.SelectedItem as BankInfo;
			if (bi != null)
			{
				signBankNoTextBox.Text = bi.BankNo;
				var area = JALRITIA.DORVITEC.Bank.Data.General.Region.Get(bi.AreaCode);
				if (area != null)
				{
					var path = new List<Region>();
					// Inserting at 0 while walking up parents builds the path root first. Example:
					// county, city, province becomes [province, city, county].
					path.Insert(0, area);
					while ((area = area.Parent) != null)
						path.Insert(0, area);
					for (int i = 0; i < provinceComboBox.Items.Count; i++)
					{
						// Regions are compared by reference, so a match needs Region.Get to return
						// the same instances that Region.Root holds.
						if (provinceComboBox.Items[i] as Region == path[0])
						{
							// This fires the province handler, which refills cityComboBox before
							// the city search below.
							provinceComboBox.SelectedIndex = i;
							break;
						}
					}
					if (provinceComboBox.SelectedItem != null && path.Count > 1)
					{
						for (int i = 0; i < cityComboBox.Items.Count; i++)
						{
							if (cityComboBox.Items[i] as Region == path[1])
							{
								cityComboBox.SelectedIndex = i;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles Enter in the branch combo. Typed text is first matched against the loaded
		/// branches, and if nothing matches it becomes the server filter.
		/// </summary>
		private void OnSignBankNameComboBoxKeyDownChanged(object sender, KeyEventArgs e)
		{
			// Only Enter triggers a search. The placeholder and text shorter than two characters
			// are ignored.
			if (e.KeyCode != Keys.Return ||
				signBankNameComboBox.Text.Equals(SIGN_BANK_NAME_EMPTY_TEXT) ||
				signBankNameComboBox.Text.Length < 2)
				return;
			// The name is stored before the local search, so a server request sent below filters
			// by the typed text.
			bankInfoRequestArguments.Name = signBankNameComboBox.Text;
			if (!string.IsNullOrEmpty(signBankNameComboBox.Text))
			{
				for (int i = 0; i < signBankNameComboBox.Items.Count; i++)
				{
					if ((signBankNameComboBox.Items[i] as BankInfo).BankBranch.Equals(signBankNameComboBox.Text))
					{
						signBankNameComboBox.SelectedIndex = i;
						break;
					}
				}
			}
			// With no exact local match, the bank number is cleared and the server is asked using
			// the typed name as the filter.
			if (signBankNameComboBox.SelectedItem == null)
			{
				// Clearing the bank number keeps sign-in blocked until a branch with a number is
				// chosen.
				signBankNoTextBox.Text = string.Empty;
				RequestBankInfo();
			}
			else
			{
				// This repeats the selection handler's work. It covers the case where the matched
				// item was already selected, so SelectedIndexChanged did not fire.
				BankInfo bi = signBankNameComboBox.SelectedItem as BankInfo;
				signBankNoTextBox.Text = bi.BankNo;
				var area = JALRITIA.DORVITEC.Bank.Data.General.Region.Get(bi.AreaCode);
				if (area != null)
				{
					var path = new List<Region>();
					path.Insert(0, area);
					while ((area = area.Parent) != null)
						path.Insert(0, area);
					for (int i = 0; i < provinceComboBox.Items.Count; i++)
					{
						if (provinceComboBox.Items[i] as Region == path[0])
						{
							provinceComboBox.SelectedIndex = i;
							break;
						}
					}
					if (provinceComboBox.SelectedItem != null && path.Count > 1)
					{
						for (int i = 0; i < cityComboBox.Items.Count; i++)
						{
							if (cityComboBox.Items[i] as Region == path[1])
							{
								cityComboBox.SelectedIndex = i;
								break;
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// It reads signAccountNoTextBox whichever box raised the event, so a change to either of
		/// the two wired text boxes requests recognition of the account number.
		/// </summary>
		private void OnSignBankCardNoTextBoxTextChanged(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(signAccountNoTextBox.Text))
			{
				RequestBankCardBinRecog(signAccountNoTextBox.Text);
			}
		}

		#region Messaging
		/// <summary>
		/// Checks run in the order bank, branch, bank number. The first one missing opens a
		/// dropdown and nothing is sent.
		/// </summary>
		private void OnSignInButtonClick(object sender, EventArgs e)
		{
			if (bankListComboBox.SelectedItem == null)
			{
				bankListComboBox.DroppedDown = true;
				return;
			}
			String bankCode = (bankListComboBox.SelectedItem as BankSingle).Code;
			if (signBankNameComboBox.SelectedItem == null)
			{
				bankListComboBox.DroppedDown = true;
				return;
			}
			String bankBranch = (signBankNameComboBox.SelectedItem as BankInfo).BankBranch;
			if (string.IsNullOrEmpty(signBankNoTextBox.Text))
			{
				signBankNameComboBox.SelectAll();
				signBankNameComboBox.DroppedDown = true;
				return;
			}
			// signBankNoTextBox is editable, so a branch code the user typed by hand is sent as it
			// stands.
			String bankBranchCode = signBankNoTextBox.Text;

			// The cache carries branch and branch code, in that order, for OnSignInResponse. The
			// bank code travels inside the extra text field.
			Send(SignIn.Create(arguments.MarketId, arguments.OperatorId, arguments.BankAccount, arguments.MemberAccountName,
				bankBranch, bankBranchCode, null, "{bankCode:\"" + bankCode + "\"}"), new String[] { bankBranch, bankBranchCode });
		}
		private void OnSignInResponse(JALRITIA.Net.Message message, Object cache)
		{
			// Header field 749 equal to zero is treated as success. Otherwise that code and the
			// text in field 750 are shown.
			if (message.Header.GetInt("749") == 0)
			{
				String[] info = cache as String[];
				// The client name is passed through unchanged, and the stored branch and branch
				// code come from the cache.
				arguments.SignIn(arguments.ClientName, info[0], info[1]);

				// Initialize rebuilds the fields and buttons and enables the other tabs now that
				// arguments reports the member as signed.
				Initialize();
				AutoInvokeShowMessageBox(this, "签约成功", "提示",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				AutoInvokeShowMessageBox(this, string.Format("签约失败:[{0}] {1}",
					message.Header.GetInt("749"), message.Header.GetString("750")),
					"错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// No local check is made. The request goes out at once with no cache.
		/// </summary>
		private void OnSignOutButtonClick(object sender, EventArgs e)
		{
			Send(SignOut.Create(arguments.MarketId, arguments.OperatorId,
				arguments.BankAccount, arguments.ClientName, null), null);
		}
		private void OnSignOutResponse(JALRITIA.Net.Message message, Object cache)
		{
			if (message.Header.GetInt("749") == 0)
			{
				// Clearing the sign state before Initialize switches the screen back to sign-in
				// mode and disables the other tabs.
				arguments.SignOut();
				Initialize();
				AutoInvokeShowMessageBox(this, "解约成功", "提示",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				AutoInvokeShowMessageBox(this, string.Format("解约失败:[{0}] {1}",
					message.Header.GetInt("749"), message.Header.GetString("750")),
					"错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void OnSignChangeButtonClick(object sender, EventArgs e)
		{
			if (bankListComboBox.SelectedItem == null)
			{
				bankListComboBox.DroppedDown = true;
				return;
			}
			String bankCode = (bankListComboBox.SelectedItem as BankSingle).Code;
			if (signBankNameComboBox.SelectedItem == null)
			{
				bankListComboBox.DroppedDown = true;
				return;
			}
			String bankBranch = (signBankNameComboBox.SelectedItem as BankInfo).BankBranch;
			if (string.IsNullOrEmpty(signBankNoTextBox.Text))
			{
				signBankNameComboBox.SelectAll();
				signBankNameComboBox.DroppedDown = true;
				return;
			}
			String bankBranchCode = signBankNoTextBox.Text;

			// Unlike sign-in, which sends MemberAccountName, this request carries ClientName.
			Send(ChangeCard.Create(arguments.MarketId, arguments.OperatorId, arguments.BankAccount, arguments.ClientName,
				bankBranch, bankBranchCode, null, "{bankCode:\"" + bankCode + "\"}"), new String[] { bankBranch, bankBranchCode });
		}
		private void OnChangeCardResponse(JALRITIA.Net.Message message, Object cache)
		{
			if (message.Header.GetInt("749") == 0)
			{
				// Only arguments is updated here. Initialize is not rerun, so the fields keep what
				// the user entered.
				String[] info = cache as String[];
				// info[0] is the branch and info[1] the branch code, as packed by
				// OnSignChangeButtonClick.
				arguments.SignIn(arguments.ClientName, info[0], info[1]);

				AutoInvokeShowMessageBox(this, "修改签约信息成功", "提示",
					MessageBoxButtons.OK, MessageBoxIcon.Information);

			}
			else
			{
				AutoInvokeShowMessageBox(this, string.Format("修改签约信息失败:[{0}] {1}",
					message.Header.GetInt("749"), message.Header.GetString("750")),
					"错误", MessageBoxButtons.OK, MessageBoxIcon.Error);

			}
		}
		#endregion
		/// <summary>
		/// The sender is cast to TextBox. The designer wires this handler only to the three
		/// clearing-account boxes.
		/// </summary>
		private void OnDoubleClientToSelectAllTextBox(object sender, MouseEventArgs e)
		{
			(sender as TextBox).SelectAll();
		}

		/// <summary>
		/// The bank list is fetched only the first time the sign tab is opened with an empty combo.
		/// Later visits reuse the loaded items.
		/// </summary>
		private void tabControl_Selected(object sender, TabControlEventArgs e)
		{
			// 入金转账签约专用Tab 
			if (e.TabPageIndex == 0 && bankListComboBox.Items.Count == 0)
			{
				// 请求银行列表
				RequestBankNameList();
			}
		}

		/// <summary>
		/// string.Format replaces the {0} slot of the current label text with OutLastTime.
		/// </summary>
		protected override void OnFundInoutTimeChanged()
		{
			base.OnFundInoutTimeChanged();
			// 设置出金按钮上方的提示文字内容
			fundOutMarkLabel.Text = string.Format(fundOutMarkLabel.Text, fundInoutTime.OutLastTime);
		}

		private void OnFundOutButtonClick(object sender, EventArgs e)
		{
			// 转换成存储对象
			Int64 amount;
			// The displayed amount is converted to its Int64 storage form. Text that does not
			// parse is selected for re-entry and nothing is sent.
			if (!MoneyTransfer.TryMoneyDisplayToStorage(outAmountTextBox.Text, out amount))
			{
				outAmountTextBox.SelectAll();
				return;
			}
			// This is reached when no currency is configured, as set up in the constructor.
			if (currencyComboBox.SelectedItem == null)
			{
				AutoInvokeShowMessageBox(this, "没有可用的出金币种", "错误",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The amount goes on in storage units, with the selected currency's Value and the
			// remark text as typed.
			FundOutRequest(amount, (currencyComboBox.SelectedItem as ComboBoxData).Value,
				remarkTextBox.Text);
		}

		/// <summary>
		/// Types other than deposit and withdrawal leave the state combo empty, so the query then
		/// sends a null state.
		/// </summary>
		private void OnInoutTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBoxData selected = inoutTypeComboBox.SelectedItem as ComboBoxData;
			inoutStateComboBox.Items.Clear();
			// Selections are compared by reference against the shared ComboBoxData instances.
			if (selected == ComboBoxData.InoutType_In)
			{
				inoutStateComboBox.Items.AddRange(ComboBoxData.InState);
			}
			else if (selected == ComboBoxData.InoutType_Out)
			{
				inoutStateComboBox.Items.AddRange(ComboBoxData.OutState);
			}
		}

		/// <summary>
		/// Keeps the query span within config.MonthLimit months. Example with a limit of 3: moving
		/// the begin date to Jan 15 pulls an end date of May 1 back to Apr 15. Correcting one
		/// picker fires this handler again, but the check then holds, so it stops.
		/// </summary>
		private void OnDateTimePickerValueChanged(object sender, EventArgs e)
		{
			if (sender == beginDateTimePicker)
			{
				DateTime max = beginDateTimePicker.Value.AddMonths(config.MonthLimit);
				if (max < endDateTimePicker.Value)
				{
					endDateTimePicker.Value = max;
				}
			}
			else if (sender == endDateTimePicker)
			{
				// The end-date case mirrors the begin case. Example with a limit of 3: an end of
				// Jun 10 moves a begin of Feb 1 forward to Mar 10.
				DateTime min = endDateTimePicker.Value.AddMonths(-config.MonthLimit);
				if (min > beginDateTimePicker.Value)
				{
					beginDateTimePicker.Value = min;
				}
			}
		}

		private void OnFundInoutQueryButtonClick(object sender, EventArgs e)
		{
			// The type must be selected, which the constructor ensures. A missing state is sent as
			// null, meaning no state filter.
			FundInoutQueryRequest((inoutTypeComboBox.SelectedItem as ComboBoxData).Value,
				inoutStateComboBox.SelectedItem == null ? null : (inoutStateComboBox.SelectedItem as ComboBoxData).Value,
				beginDateTimePicker.Value, endDateTimePicker.Value, null);
		}

		/// <summary>
		/// The rows are built into an array and added in one call between BeginUpdate and
		/// EndUpdate.
		/// </summary>
		protected override void OnFundInoutQueryResponse(FundInoutQuery.FundInout[] inouts, Object cache)
		{
			// Rows are built only after the base has handled the reply.
			base.OnFundInoutQueryResponse(inouts, cache);
			// 显示列表
			detailListView.BeginUpdate();
			detailListView.Items.Clear();
			// The array is sized to the reply, and count fills it in step with the loop.
			ListViewItem[] details = new ListViewItem[inouts.Length];
			int count = 0;

			foreach (FundInoutQuery.FundInout inout in inouts)
			{
				// 出入金
				ComboBoxData inoutType = ComboBoxData.Find(ComboBoxData.InoutType, inout.Type);
				// 类型对应的出入金状态
				ComboBoxData[] inoutStates = inoutType == ComboBoxData.InoutType_In ? ComboBoxData.InState
					: inoutType == ComboBoxData.InoutType_Out ? ComboBoxData.OutState
					: new ComboBoxData[0];
				// With no currency data, or no match, the raw currency code is shown instead of
				// its text.
				ComboBoxData currency = currenciesComboData == null ? null
					: ComboBoxData.Find(currenciesComboData, inout.Currency);

				// count is incremented before the modulo, so the first row gets Window and the
				// rows then alternate. Deposits are red and everything else green. The time format
				// sorts correctly as text.
				details[count++] = new ListViewItem(new String[]{
					inout.TransferTime == null ? "-" : inout.TransferTime.Value.ToString("yyyy/MM/dd HH:mm:ss"),
					currency == null ? Convert.ToString(inout.Currency) : currency.Text,
					MoneyTransfer.StorageToAccountDisplay(inout.Amount),
					inoutType.Text,
					ComboBoxData.Find(inoutStates, inout.State).Text,
					inout.Remark
				}, 0, inoutType == ComboBoxData.InoutType_In ? Color.Red : Color.Green,
					count % 2 == 0 ? SystemColors.Control : SystemColors.Window, this.Font);
			}
			detailListView.Items.AddRange(details);
			// EndUpdate repaints once and, with Sorting set, the rows appear in comparer order.
			detailListView.EndUpdate();
		}

		private void OnDetailListViewMouseClick(object sender, MouseEventArgs e)
		{
			// A middle click clears the selection. Other buttons keep the default behaviour.
			if (e.Button == MouseButtons.Middle)
				detailListView.SelectedItems.Clear();
		}

		/// <summary>
		/// Only the time column toggles the sort direction.
		/// </summary>
		private void OnDetailListViewColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == 0)
			{
				// The designer starts Descending, so the first click on the time column switches
				// to ascending.
				if (detailListView.Sorting == SortOrder.Ascending)
					detailListView.Sorting = SortOrder.Descending;
				else
					detailListView.Sorting = SortOrder.Ascending;
				detailListView.BeginUpdate();
				detailListView.Sort();
				detailListView.EndUpdate();
			}
		}

		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit dispose. The base handles the rest.
			if (disposing) if (components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The order of the tab pages fixes the indexes the code relies on: 0 sign, 1 deposit, 2
		/// withdraw, 3 query.
		/// </summary>
		private void InitializeComponent()
		{
			this.signChangeButton = new System.Windows.Forms.Button();
			this.signOutButton = new System.Windows.Forms.Button();
			this.signInButton = new System.Windows.Forms.Button();
			this.signAccountNameTextBox = new System.Windows.Forms.TextBox();
			this.signAccountNoTextBox = new System.Windows.Forms.TextBox();
			this.signBankNoTextBox = new System.Windows.Forms.TextBox();
			this.cityComboBox = new System.Windows.Forms.ComboBox();
			this.provinceComboBox = new System.Windows.Forms.ComboBox();
			this.bankListComboBox = new JALRITIA.DORVITEC.Controls.FuzzySearchComBox();
			this.signBankNameComboBox = new System.Windows.Forms.ComboBox();
			this.fundInMarkLabel = new System.Windows.Forms.TextBox();
			this.fundInClearingBankAccountNameTextBox = new System.Windows.Forms.TextBox();
			this.fundInClearingBankNameTextBox = new System.Windows.Forms.TextBox();
			this.fundInClearingBankAccountNoTextBox = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.outAmountTextBox = new JALRITIA.DORVITEC.Controls.MoneyTextBox();
			this.remarkTextBox = new System.Windows.Forms.TextBox();
			this.currencyComboBox = new System.Windows.Forms.ComboBox();
			this.fundOutMarkLabel = new System.Windows.Forms.Label();
			this.detailListView = new System.Windows.Forms.ListView();
			this.inoutTypeComboBox = new System.Windows.Forms.ComboBox();
			this.inoutStateComboBox = new System.Windows.Forms.ComboBox();
			this.beginDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.tabControl = new System.Windows.Forms.TabControl();
			System.Windows.Forms.TabPage tabPage1 = new System.Windows.Forms.TabPage();
			System.Windows.Forms.Label label13 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.TabPage tabPage2 = new System.Windows.Forms.TabPage();
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.TableLayoutPanel tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			System.Windows.Forms.Label label14 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label15 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label16 = new System.Windows.Forms.Label();
			System.Windows.Forms.TabPage tabPage3 = new System.Windows.Forms.TabPage();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label17 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label18 = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Button button1 = new System.Windows.Forms.Button();
			System.Windows.Forms.TabPage tabPage4 = new System.Windows.Forms.TabPage();
			System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader6 = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.TableLayoutPanel tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			System.Windows.Forms.Label label19 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label20 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label21 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label22 = new System.Windows.Forms.Label();
			System.Windows.Forms.Button button2 = new System.Windows.Forms.Button();
			tabPage1.SuspendLayout();
			tabPage2.SuspendLayout();
			groupBox1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			tabPage3.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			panel1.SuspendLayout();
			tabPage4.SuspendLayout();
			tableLayoutPanel3.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPage1
			// 
			tabPage1.Controls.Add(this.signChangeButton);
			tabPage1.Controls.Add(this.signOutButton);
			tabPage1.Controls.Add(this.signInButton);
			tabPage1.Controls.Add(this.signAccountNameTextBox);
			tabPage1.Controls.Add(this.signAccountNoTextBox);
			tabPage1.Controls.Add(this.signBankNoTextBox);
			tabPage1.Controls.Add(this.cityComboBox);
			tabPage1.Controls.Add(this.provinceComboBox);
			tabPage1.Controls.Add(this.bankListComboBox);
			tabPage1.Controls.Add(label13);
			tabPage1.Controls.Add(this.signBankNameComboBox);
			tabPage1.Controls.Add(label12);
			tabPage1.Controls.Add(label10);
			tabPage1.Controls.Add(label1);
			tabPage1.Controls.Add(label5);
			tabPage1.Controls.Add(label7);
			tabPage1.Controls.Add(label11);
			tabPage1.Controls.Add(label3);
			tabPage1.Controls.Add(label9);
			tabPage1.Controls.Add(label8);
			tabPage1.Controls.Add(label2);
			tabPage1.Controls.Add(label6);
			tabPage1.Location = new System.Drawing.Point(4, 26);
			tabPage1.Name = "tabPage1";
			tabPage1.Padding = new System.Windows.Forms.Padding(3);
			tabPage1.Size = new System.Drawing.Size(506, 261);
			tabPage1.TabIndex = 0;
			tabPage1.Text = "签约/解约/修改行号";
			tabPage1.UseVisualStyleBackColor = true;
			// 
			// signChangeButton
			// 
			this.signChangeButton.Location = new System.Drawing.Point(422, 225);
			this.signChangeButton.Name = "signChangeButton";
			this.signChangeButton.Size = new System.Drawing.Size(75, 28);
			this.signChangeButton.TabIndex = 7;
			this.signChangeButton.Text = "修改行号";
			this.signChangeButton.UseVisualStyleBackColor = true;
			this.signChangeButton.Click += new System.EventHandler(this.OnSignChangeButtonClick);
			// 
			// signOutButton
			// 
			this.signOutButton.Location = new System.Drawing.Point(341, 225);
			this.signOutButton.Name = "signOutButton";
			this.signOutButton.Size = new System.Drawing.Size(75, 28);
			this.signOutButton.TabIndex = 6;
			this.signOutButton.Text = "解约";
			this.signOutButton.UseVisualStyleBackColor = true;
			this.signOutButton.Click += new System.EventHandler(this.OnSignOutButtonClick);
			// 
			// signInButton
			// 
			this.signInButton.Location = new System.Drawing.Point(260, 225);
			this.signInButton.Name = "signInButton";
			this.signInButton.Size = new System.Drawing.Size(75, 28);
			this.signInButton.TabIndex = 5;
			this.signInButton.Text = "签约";
			this.signInButton.UseVisualStyleBackColor = true;
			this.signInButton.Click += new System.EventHandler(this.OnSignInButtonClick);
			// 
			// signAccountNameTextBox
			// 
			this.signAccountNameTextBox.Location = new System.Drawing.Point(110, 158);
			this.signAccountNameTextBox.Name = "signAccountNameTextBox";
			this.signAccountNameTextBox.ReadOnly = true;
			this.signAccountNameTextBox.Size = new System.Drawing.Size(300, 23);
			this.signAccountNameTextBox.TabIndex = 3;
			this.signAccountNameTextBox.TextChanged += new System.EventHandler(this.OnSignBankCardNoTextBoxTextChanged);
			// 
			// signAccountNoTextBox
			// 
			this.signAccountNoTextBox.Location = new System.Drawing.Point(110, 190);
			this.signAccountNoTextBox.Name = "signAccountNoTextBox";
			this.signAccountNoTextBox.ReadOnly = true;
			this.signAccountNoTextBox.Size = new System.Drawing.Size(300, 23);
			this.signAccountNoTextBox.TabIndex = 3;
			this.signAccountNoTextBox.TextChanged += new System.EventHandler(this.OnSignBankCardNoTextBoxTextChanged);
			// 
			// signBankNoTextBox
			// 
			this.signBankNoTextBox.Location = new System.Drawing.Point(110, 125);
			this.signBankNoTextBox.Name = "signBankNoTextBox";
			this.signBankNoTextBox.Size = new System.Drawing.Size(300, 23);
			this.signBankNoTextBox.TabIndex = 0;
			// 
			// cityComboBox
			// 
			this.cityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cityComboBox.FormattingEnabled = true;
			this.cityComboBox.Location = new System.Drawing.Point(246, 58);
			this.cityComboBox.Name = "cityComboBox";
			this.cityComboBox.Size = new System.Drawing.Size(164, 25);
			this.cityComboBox.TabIndex = 3;
			// 
			// provinceComboBox
			// 
			this.provinceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.provinceComboBox.FormattingEnabled = true;
			this.provinceComboBox.Location = new System.Drawing.Point(110, 58);
			this.provinceComboBox.Name = "provinceComboBox";
			this.provinceComboBox.Size = new System.Drawing.Size(132, 25);
			this.provinceComboBox.TabIndex = 2;
			this.provinceComboBox.SelectedIndexChanged += new System.EventHandler(this.OnProvinceComboBoxSelectedIndexChanged);
			// 
			// bankListComboBox
			// 
			this.bankListComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.bankListComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.bankListComboBox.Enabled = false;
			this.bankListComboBox.FormattingEnabled = true;
			this.bankListComboBox.Location = new System.Drawing.Point(110, 25);
			this.bankListComboBox.Name = "bankListComboBox";
			this.bankListComboBox.Size = new System.Drawing.Size(300, 25);
			this.bankListComboBox.TabIndex = 1;
			this.bankListComboBox.SelectedIndexChanged += new System.EventHandler(this.OnBankListComboBoxSelectedIndexChanged);
			// 
			// label13
			// 
			label13.Location = new System.Drawing.Point(3, 157);
			label13.Name = "label13";
			label13.Size = new System.Drawing.Size(110, 25);
			label13.TabIndex = 0;
			label13.Text = "户名：";
			label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// signBankNameComboBox
			// 
			this.signBankNameComboBox.FormattingEnabled = true;
			this.signBankNameComboBox.Location = new System.Drawing.Point(110, 91);
			this.signBankNameComboBox.Name = "signBankNameComboBox";
			this.signBankNameComboBox.Size = new System.Drawing.Size(300, 25);
			this.signBankNameComboBox.TabIndex = 4;
			this.signBankNameComboBox.Text = SIGN_BANK_NAME_EMPTY_TEXT;
			this.signBankNameComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSignBankNameComboBoxSelectedIndexChanged);
			this.signBankNameComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSignBankNameComboBoxKeyDownChanged);
			// 
			// label12
			// 
			label12.Location = new System.Drawing.Point(3, 189);
			label12.Name = "label12";
			label12.Size = new System.Drawing.Size(110, 25);
			label12.TabIndex = 0;
			label12.Text = "账号：";
			label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			label10.Location = new System.Drawing.Point(3, 124);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(110, 25);
			label10.TabIndex = 0;
			label10.Text = "联行行号：";
			label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(3, 25);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(110, 25);
			label1.TabIndex = 0;
			label1.Text = "银行名称：";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			label5.Location = new System.Drawing.Point(429, 157);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(60, 25);
			label5.TabIndex = 0;
			label5.Text = "(*必填)";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			label7.Location = new System.Drawing.Point(3, 91);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(110, 25);
			label7.TabIndex = 0;
			label7.Text = "开户行名称：";
			label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			label11.Location = new System.Drawing.Point(429, 189);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(60, 25);
			label11.TabIndex = 0;
			label11.Text = "(*必填)";
			label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			label3.Location = new System.Drawing.Point(3, 58);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(110, 25);
			label3.TabIndex = 0;
			label3.Text = "开户行归属地：";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			label9.Location = new System.Drawing.Point(429, 124);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(60, 25);
			label9.TabIndex = 0;
			label9.Text = "(*必填)";
			label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			label8.Location = new System.Drawing.Point(429, 91);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(60, 25);
			label8.TabIndex = 0;
			label8.Text = "(*必填)";
			label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			label2.Location = new System.Drawing.Point(429, 25);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(60, 25);
			label2.TabIndex = 0;
			label2.Text = "(*必填)";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			label6.Location = new System.Drawing.Point(429, 58);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(60, 25);
			label6.TabIndex = 0;
			label6.Text = "(*必填)";
			label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPage2
			// 
			tabPage2.BackColor = System.Drawing.SystemColors.Control;
			tabPage2.Controls.Add(this.fundInMarkLabel);
			tabPage2.Controls.Add(groupBox1);
			tabPage2.Location = new System.Drawing.Point(4, 26);
			tabPage2.Name = "tabPage2";
			tabPage2.Padding = new System.Windows.Forms.Padding(3);
			tabPage2.Size = new System.Drawing.Size(506, 261);
			tabPage2.TabIndex = 1;
			tabPage2.Text = "入金";
			// 
			// fundInMarkLabel
			// 
			this.fundInMarkLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.fundInMarkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fundInMarkLabel.Font = new System.Drawing.Font("微软雅黑", 14F);
			this.fundInMarkLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.fundInMarkLabel.Location = new System.Drawing.Point(3, 3);
			this.fundInMarkLabel.Multiline = true;
			this.fundInMarkLabel.Name = "fundInMarkLabel";
			this.fundInMarkLabel.ReadOnly = true;
			this.fundInMarkLabel.Size = new System.Drawing.Size(500, 134);
			this.fundInMarkLabel.TabIndex = 0;
			this.fundInMarkLabel.TabStop = false;
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(tableLayoutPanel1);
			groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			groupBox1.Font = new System.Drawing.Font("微软雅黑", 10F);
			groupBox1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			groupBox1.Location = new System.Drawing.Point(3, 137);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(500, 121);
			groupBox1.TabIndex = 1;
			groupBox1.TabStop = false;
			groupBox1.Text = "汇款账户信息";
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 188F));
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(label14, 0, 0);
			tableLayoutPanel1.Controls.Add(label15, 0, 1);
			tableLayoutPanel1.Controls.Add(label16, 0, 2);
			tableLayoutPanel1.Controls.Add(this.fundInClearingBankAccountNameTextBox, 1, 0);
			tableLayoutPanel1.Controls.Add(this.fundInClearingBankNameTextBox, 1, 1);
			tableLayoutPanel1.Controls.Add(this.fundInClearingBankAccountNoTextBox, 1, 2);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(3, 21);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 3;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			tableLayoutPanel1.Size = new System.Drawing.Size(494, 97);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// label14
			// 
			label14.AutoSize = true;
			label14.Dock = System.Windows.Forms.DockStyle.Fill;
			label14.Location = new System.Drawing.Point(3, 0);
			label14.Name = "label14";
			label14.Size = new System.Drawing.Size(182, 32);
			label14.TabIndex = 0;
			label14.Text = "户名：";
			label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label15
			// 
			label15.AutoSize = true;
			label15.Dock = System.Windows.Forms.DockStyle.Fill;
			label15.Location = new System.Drawing.Point(3, 32);
			label15.Name = "label15";
			label15.Size = new System.Drawing.Size(182, 32);
			label15.TabIndex = 0;
			label15.Text = "开户行名称：";
			label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label16
			// 
			label16.AutoSize = true;
			label16.Dock = System.Windows.Forms.DockStyle.Fill;
			label16.Location = new System.Drawing.Point(3, 64);
			label16.Name = "label16";
			label16.Size = new System.Drawing.Size(182, 33);
			label16.TabIndex = 0;
			label16.Text = "账号：";
			label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fundInClearingBankAccountNameTextBox
			// 
			this.fundInClearingBankAccountNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.fundInClearingBankAccountNameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fundInClearingBankAccountNameTextBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.fundInClearingBankAccountNameTextBox.Location = new System.Drawing.Point(191, 9);
			this.fundInClearingBankAccountNameTextBox.Margin = new System.Windows.Forms.Padding(3, 9, 3, 0);
			this.fundInClearingBankAccountNameTextBox.Name = "fundInClearingBankAccountNameTextBox";
			this.fundInClearingBankAccountNameTextBox.ReadOnly = true;
			this.fundInClearingBankAccountNameTextBox.Size = new System.Drawing.Size(300, 18);
			this.fundInClearingBankAccountNameTextBox.TabIndex = 1;
			this.fundInClearingBankAccountNameTextBox.TabStop = false;
			this.fundInClearingBankAccountNameTextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnDoubleClientToSelectAllTextBox);
			// 
			// fundInClearingBankNameTextBox
			// 
			this.fundInClearingBankNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.fundInClearingBankNameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fundInClearingBankNameTextBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.fundInClearingBankNameTextBox.Location = new System.Drawing.Point(191, 41);
			this.fundInClearingBankNameTextBox.Margin = new System.Windows.Forms.Padding(3, 9, 3, 0);
			this.fundInClearingBankNameTextBox.Name = "fundInClearingBankNameTextBox";
			this.fundInClearingBankNameTextBox.ReadOnly = true;
			this.fundInClearingBankNameTextBox.Size = new System.Drawing.Size(300, 18);
			this.fundInClearingBankNameTextBox.TabIndex = 1;
			this.fundInClearingBankNameTextBox.TabStop = false;
			this.fundInClearingBankNameTextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnDoubleClientToSelectAllTextBox);
			// 
			// fundInClearingBankAccountNoTextBox
			// 
			this.fundInClearingBankAccountNoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.fundInClearingBankAccountNoTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fundInClearingBankAccountNoTextBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.fundInClearingBankAccountNoTextBox.Location = new System.Drawing.Point(191, 73);
			this.fundInClearingBankAccountNoTextBox.Margin = new System.Windows.Forms.Padding(3, 9, 3, 0);
			this.fundInClearingBankAccountNoTextBox.Name = "fundInClearingBankAccountNoTextBox";
			this.fundInClearingBankAccountNoTextBox.ReadOnly = true;
			this.fundInClearingBankAccountNoTextBox.Size = new System.Drawing.Size(300, 18);
			this.fundInClearingBankAccountNoTextBox.TabIndex = 1;
			this.fundInClearingBankAccountNoTextBox.TabStop = false;
			this.fundInClearingBankAccountNoTextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnDoubleClientToSelectAllTextBox);
			// 
			// tabPage3
			// 
			tabPage3.Controls.Add(this.tableLayoutPanel2);
			tabPage3.Location = new System.Drawing.Point(4, 26);
			tabPage3.Name = "tabPage3";
			tabPage3.Size = new System.Drawing.Size(506, 261);
			tabPage3.TabIndex = 2;
			tabPage3.Text = "出金";
			tabPage3.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			label4.Dock = System.Windows.Forms.DockStyle.Fill;
			label4.Location = new System.Drawing.Point(3, 0);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(112, 29);
			label4.TabIndex = 0;
			label4.Text = "金额：";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label17
			// 
			label17.Dock = System.Windows.Forms.DockStyle.Fill;
			label17.Location = new System.Drawing.Point(3, 29);
			label17.Name = "label17";
			label17.Size = new System.Drawing.Size(112, 29);
			label17.TabIndex = 0;
			label17.Text = "币种：";
			label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label18
			// 
			label18.Dock = System.Windows.Forms.DockStyle.Fill;
			label18.Location = new System.Drawing.Point(3, 58);
			label18.Name = "label18";
			this.tableLayoutPanel2.SetRowSpan(label18, 6);
			label18.Size = new System.Drawing.Size(112, 174);
			label18.TabIndex = 0;
			label18.Text = "备注：";
			label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// outAmountTextBox
			// 
			this.outAmountTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.outAmountTextBox.Location = new System.Drawing.Point(121, 3);
			this.outAmountTextBox.Multiline = true;
			this.outAmountTextBox.Name = "outAmountTextBox";
			this.outAmountTextBox.Size = new System.Drawing.Size(382, 23);
			this.outAmountTextBox.TabIndex = 1;
			// 
			// remarkTextBox
			// 
			this.remarkTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.remarkTextBox.Location = new System.Drawing.Point(121, 61);
			this.remarkTextBox.Multiline = true;
			this.remarkTextBox.Name = "remarkTextBox";
			this.tableLayoutPanel2.SetRowSpan(this.remarkTextBox, 6);
			this.remarkTextBox.Size = new System.Drawing.Size(382, 168);
			this.remarkTextBox.TabIndex = 1;
			// 
			// currencyComboBox
			// 
			this.currencyComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.currencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.currencyComboBox.FormattingEnabled = true;
			this.currencyComboBox.Location = new System.Drawing.Point(121, 32);
			this.currencyComboBox.Name = "currencyComboBox";
			this.currencyComboBox.Size = new System.Drawing.Size(382, 25);
			this.currencyComboBox.TabIndex = 2;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 118F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(label4, 0, 0);
			this.tableLayoutPanel2.Controls.Add(label17, 0, 1);
			this.tableLayoutPanel2.Controls.Add(label18, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.outAmountTextBox, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.remarkTextBox, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.currencyComboBox, 1, 1);
			this.tableLayoutPanel2.Controls.Add(panel1, 0, 8);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 9;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(506, 261);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// panel1
			// 
			this.tableLayoutPanel2.SetColumnSpan(panel1, 2);
			panel1.Controls.Add(this.fundOutMarkLabel);
			panel1.Controls.Add(button1);
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(3, 235);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(500, 23);
			panel1.TabIndex = 3;
			// 
			// fundOutMarkLabel
			// 
			this.fundOutMarkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fundOutMarkLabel.ForeColor = System.Drawing.Color.Red;
			this.fundOutMarkLabel.Location = new System.Drawing.Point(0, 0);
			this.fundOutMarkLabel.Name = "fundOutMarkLabel";
			this.fundOutMarkLabel.Size = new System.Drawing.Size(425, 23);
			this.fundOutMarkLabel.TabIndex = 1;
			this.fundOutMarkLabel.Text = "{0} 后不能出金";
			this.fundOutMarkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button1
			// 
			button1.Dock = System.Windows.Forms.DockStyle.Right;
			button1.Location = new System.Drawing.Point(425, 0);
			button1.Name = "button1";
			button1.Size = new System.Drawing.Size(75, 23);
			button1.TabIndex = 0;
			button1.Text = "出金";
			button1.UseVisualStyleBackColor = true;
			button1.Click += new System.EventHandler(this.OnFundOutButtonClick);
			// 
			// tabPage4
			// 
			tabPage4.Controls.Add(this.detailListView);
			tabPage4.Controls.Add(tableLayoutPanel3);
			tabPage4.Location = new System.Drawing.Point(4, 26);
			tabPage4.Name = "tabPage4";
			tabPage4.Size = new System.Drawing.Size(506, 261);
			tabPage4.TabIndex = 3;
			tabPage4.Text = "出入金查询";
			tabPage4.UseVisualStyleBackColor = true;
			// 
			// detailListView
			// 
			this.detailListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader3,
            columnHeader4,
            columnHeader5,
            columnHeader6});
			this.detailListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailListView.FullRowSelect = true;
			this.detailListView.GridLines = true;
			this.detailListView.HideSelection = false;
			this.detailListView.Location = new System.Drawing.Point(0, 57);
			this.detailListView.Name = "detailListView";
			this.detailListView.ShowItemToolTips = true;
			this.detailListView.Size = new System.Drawing.Size(506, 204);
			this.detailListView.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.detailListView.TabIndex = 1;
			this.detailListView.UseCompatibleStateImageBehavior = false;
			this.detailListView.View = System.Windows.Forms.View.Details;
			this.detailListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnDetailListViewColumnClick);
			this.detailListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnDetailListViewMouseClick);
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "转账时间";
			columnHeader1.Width = 130;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "币种";
			columnHeader2.Width = 50;
			// 
			// columnHeader3
			// 
			columnHeader3.Text = "金额";
			columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			columnHeader3.Width = 110;
			// 
			// columnHeader4
			// 
			columnHeader4.Text = "出/入金";
			columnHeader4.Width = 54;
			// 
			// columnHeader5
			// 
			columnHeader5.Text = "状态";
			columnHeader5.Width = 80;
			// 
			// columnHeader6
			// 
			columnHeader6.Text = "备注";
			// 
			// tableLayoutPanel3
			// 
			tableLayoutPanel3.ColumnCount = 5;
			tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			tableLayoutPanel3.Controls.Add(label19, 0, 0);
			tableLayoutPanel3.Controls.Add(label20, 2, 0);
			tableLayoutPanel3.Controls.Add(label21, 0, 1);
			tableLayoutPanel3.Controls.Add(label22, 2, 1);
			tableLayoutPanel3.Controls.Add(this.inoutTypeComboBox, 1, 0);
			tableLayoutPanel3.Controls.Add(this.inoutStateComboBox, 1, 1);
			tableLayoutPanel3.Controls.Add(this.beginDateTimePicker, 3, 0);
			tableLayoutPanel3.Controls.Add(this.endDateTimePicker, 3, 1);
			tableLayoutPanel3.Controls.Add(button2, 4, 0);
			tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
			tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel3.Name = "tableLayoutPanel3";
			tableLayoutPanel3.RowCount = 2;
			tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel3.Size = new System.Drawing.Size(506, 57);
			tableLayoutPanel3.TabIndex = 0;
			// 
			// label19
			// 
			label19.Dock = System.Windows.Forms.DockStyle.Fill;
			label19.Location = new System.Drawing.Point(3, 0);
			label19.Name = "label19";
			label19.Size = new System.Drawing.Size(54, 28);
			label19.TabIndex = 0;
			label19.Text = "类型：";
			label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label20
			// 
			label20.Dock = System.Windows.Forms.DockStyle.Fill;
			label20.Location = new System.Drawing.Point(206, 0);
			label20.Name = "label20";
			label20.Size = new System.Drawing.Size(74, 28);
			label20.TabIndex = 0;
			label20.Text = "开始时间：";
			label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label21
			// 
			label21.Dock = System.Windows.Forms.DockStyle.Fill;
			label21.Location = new System.Drawing.Point(3, 28);
			label21.Name = "label21";
			label21.Size = new System.Drawing.Size(54, 29);
			label21.TabIndex = 0;
			label21.Text = "状态：";
			label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label22
			// 
			label22.Dock = System.Windows.Forms.DockStyle.Fill;
			label22.Location = new System.Drawing.Point(206, 28);
			label22.Name = "label22";
			label22.Size = new System.Drawing.Size(74, 29);
			label22.TabIndex = 0;
			label22.Text = "结束时间：";
			label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// inoutTypeComboBox
			// 
			this.inoutTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inoutTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.inoutTypeComboBox.FormattingEnabled = true;
			this.inoutTypeComboBox.Location = new System.Drawing.Point(63, 3);
			this.inoutTypeComboBox.Name = "inoutTypeComboBox";
			this.inoutTypeComboBox.Size = new System.Drawing.Size(137, 25);
			this.inoutTypeComboBox.TabIndex = 1;
			this.inoutTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnInoutTypeComboBoxSelectedIndexChanged);
			// 
			// inoutStateComboBox
			// 
			this.inoutStateComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inoutStateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.inoutStateComboBox.FormattingEnabled = true;
			this.inoutStateComboBox.Location = new System.Drawing.Point(63, 31);
			this.inoutStateComboBox.Name = "inoutStateComboBox";
			this.inoutStateComboBox.Size = new System.Drawing.Size(137, 25);
			this.inoutStateComboBox.TabIndex = 1;
			// 
			// beginDateTimePicker
			// 
			this.beginDateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
			this.beginDateTimePicker.Location = new System.Drawing.Point(286, 3);
			this.beginDateTimePicker.Name = "beginDateTimePicker";
			this.beginDateTimePicker.Size = new System.Drawing.Size(137, 23);
			this.beginDateTimePicker.TabIndex = 2;
			this.beginDateTimePicker.ValueChanged += new System.EventHandler(this.OnDateTimePickerValueChanged);
			// 
			// endDateTimePicker
			// 
			this.endDateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
			this.endDateTimePicker.Location = new System.Drawing.Point(286, 31);
			this.endDateTimePicker.Name = "endDateTimePicker";
			this.endDateTimePicker.Size = new System.Drawing.Size(137, 23);
			this.endDateTimePicker.TabIndex = 2;
			this.endDateTimePicker.ValueChanged += new System.EventHandler(this.OnDateTimePickerValueChanged);
			// 
			// button2
			// 
			button2.Dock = System.Windows.Forms.DockStyle.Bottom;
			button2.Location = new System.Drawing.Point(429, 26);
			button2.Name = "button2";
			tableLayoutPanel3.SetRowSpan(button2, 2);
			button2.Size = new System.Drawing.Size(74, 28);
			button2.TabIndex = 3;
			button2.Text = "查询";
			button2.UseVisualStyleBackColor = true;
			button2.Click += new System.EventHandler(this.OnFundInoutQueryButtonClick);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(tabPage1);
			this.tabControl.Controls.Add(tabPage2);
			this.tabControl.Controls.Add(tabPage3);
			this.tabControl.Controls.Add(tabPage4);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.ShowToolTips = true;
			this.tabControl.Size = new System.Drawing.Size(514, 291);
			this.tabControl.TabIndex = 0;
			this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
			// 
			// BankForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(514, 291);
			this.Controls.Add(this.tabControl);
			this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "BankForm";
			tabPage1.ResumeLayout(false);
			tabPage1.PerformLayout();
			tabPage2.ResumeLayout(false);
			tabPage2.PerformLayout();
			groupBox1.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			tabPage3.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			panel1.ResumeLayout(false);
			tabPage4.ResumeLayout(false);
			tableLayoutPanel3.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sorts on the first column, the transfer time, as text. SortOrder.None keeps the existing
		/// item order.
		/// </summary>
		private class ListViewComparer : IComparer
		{
			/// <summary>
			/// Compares two list rows for the list view's sort.
			/// </summary>
			public int Compare(Object x, Object y)
			{
				// A null on either side counts as equal.
				if (x == null || y == null)
					return 0;
				ListViewItem xi = x as ListViewItem;
				ListViewItem yi = y as ListViewItem;
				// The direction is read from the owning list view on every call, so changing
				// Sorting and then calling Sort is enough to flip the order.
				switch (xi.ListView.Sorting)
				{
					case SortOrder.Ascending:
						// The yyyy/MM/dd HH:mm:ss text has fixed-width fields, so text order
						// follows time order for dated rows.
						return string.Compare(xi.Text, yi.Text);
					case SortOrder.Descending:
						// The arguments are swapped for the descending order.
						return string.Compare(yi.Text, xi.Text);
					default:
						// Comparing the current indexes leaves rows in their existing order.
						return xi.Index.CompareTo(yi.Index);
				}
			}
		}
	}
}
