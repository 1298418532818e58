/*
 * Opens the bank fund management window for a trading client, picking a bank-specific control from
 * OperateParam.BankType. The Show overloads all lead to the four-argument version, which checks
 * the parameters and brings forward the window it opened earlier if that one is still alive;
 * otherwise it builds a new one. NSFUND, OLDICBC, PF and ABC go straight into a FundMangement
 * window. CITIC, NEWICBC, JSBANK, YZF and PINGAN first show a ModifyPass form when no password is
 * supplied, or a VerifyPassWord form when one is, and the FundMangement window is built in that
 * form's FormClosed handler only if its success flag is set. The shared static FormBank field
 * records the window most recently opened, and WindowAttributes are copied onto every form this
 * code creates.
 */
using System;
using JALRITIA.Utils;
using System.Windows.Forms;
using JALRITIA.Net;
using System.Drawing;
using BankData;

namespace BankFund
{
    /// <summary>
    /// Static entry point, so the window it tracks is shared by every caller in the process,
    /// whichever client or parameters they pass.
    /// </summary>
    public static class ClientShow
    {
        /// <summary>
        /// The window last opened by Show: either a password form or a FundMangement window. It is
        /// set just before each form is shown and cleared from FormClosed handlers. Show reuses it
        /// while it is not disposed, so a closed form that was left here does not block a new one.
        /// </summary>
        static BaseForm FormBank = null;
        static VerifyPassWord passForm;
        /// <summary>
        /// 按照指定参数显示“银行业务管理”窗口
        /// </summary>
        /// <param name="client">交易商实例</param>
        /// <param name="param">操作参数</param>
        /// <returns>时候指定参数足够成功显示窗口</returns>
        public static bool Show(BankData.Client client, OperateParam param)
        {
            // Passes a null owner, so whatever window ends up shown is displayed without an owner.
            return Show(null, client, param);
        }
        /// <summary>
        /// 按照指定参数显示“银行业务管理”窗口
        /// </summary>
        /// <param name="client">交易商实例</param>
        /// <param name="param">操作参数</param>
        /// <returns>时候指定参数足够成功显示窗口</returns>
        public static bool Show(IWin32Window owner, BankData.Client client, OperateParam param)
        {
            // Passes null attributes, so every form keeps its own default icon, start position,
            // size and location.
            return Show(owner, client, param, null);
        }
        /// <summary>
        /// 按照指定参数显示“银行业务管理”窗口
        /// </summary>
        /// <param name="owner">拥有者</param>
        /// <param name="client">交易商实例</param>
        /// <param name="param">操作参数</param>
        /// <param name="attributes">窗口属性</param>
        /// <returns>时候指定参数足够成功显示窗口</returns>
        public static bool Show(IWin32Window owner, BankData.Client client, OperateParam param, WindowAttributes attributes)
        {
            // Rejects the call before touching FormBank when any required piece is missing. Only
            // MarketId and OperatorId are checked here; ClientId, ClientName and the merchant
            // fields are checked later by the ABC case only, if at all. A MarketId of only spaces
            // passes, because IsNullOrEmpty treats whitespace as content.
            if (client == null || param == null || String.IsNullOrEmpty(param.MarketId)||String.IsNullOrEmpty(param.OperatorId))
                return false;
            // Reuse path: while the tracked window is alive, the new client and param are ignored.
            // For example, a call asking for PINGAN while a CITIC fund window is open simply
            // brings the CITIC window forward and returns true.
            if (FormBank != null && FormBank.IsDisposed == false)
            {
                // A visible window only needs focus. A hidden but undisposed one is shown again,
                // with the new owner if one was given.
                if (FormBank.Visible)
                    FormBank.Activate();
                else if (owner != null)
                    FormBank.Show(owner);
                else
                    FormBank.Show();
                // Returns true because a window is on screen, even though none of this call's bank
                // settings were used.
                return true;
            }
            // Stays null unless one of the cases that break out of the switch assigns it. The
            // password-gated cases return from inside the switch and never reach the shared
            // FundMangement code below.
            BaseControl ctrlBank = null;
            switch (param.BankType)
            {
                // ABC opens directly, with no password step, but needs merchant and client details
                // up front.
                case BankClassEnum.ABC:
                    // ClientName, MerchantId and MerchantName must be non-empty. ClientId is
                    // passed on without a check, so it may be null or empty here.
                    if (String.IsNullOrEmpty(param.ClientName)||String.IsNullOrEmpty(param.MerchantId)||String.IsNullOrEmpty(param.MerchantName))
                        return false;
                    // The argument order is merchant id, merchant name, client id, client name.
                    // The password-gated paths build ABC in the same order from the gate form's
                    // properties.
                    ctrlBank = new ABC(param.MerchantId, param.MerchantName, param.ClientId, param.ClientName);

                    break;
                // NSFUND is also what a freshly constructed OperateParam carries, because the
                // enum's zero value is NSFUND = 0.
                case BankClassEnum.NSFUND:
                    ctrlBank = new NSFund();
                    break;
                // Like NSFUND, OLDICBC needs no extra fields and skips the password step.
                case BankClassEnum.OLDICBC:
                    ctrlBank = new OldICBC();
                    break;
                // CITIC is gated by a password form; the fund window is only created after that
                // form closes successfully.
                case BankClassEnum.CITIC:
                    // An empty or null PassWord means there is no password to check, so the user
                    // is sent to ModifyPass instead of VerifyPassWord.
                    if (String.IsNullOrEmpty(param.PassWord))
                    {
                        // The bank type goes to the gate form as the decimal string of the enum
                        // value, CITIC = 4 giving "4". The FormClosed handler later matches
                        // vpwf.BankType against such strings to decide which bank control to
                        // build.
                        ModifyPass vpwf = new ModifyPass(client, param.MarketId, param.PassWord,param.IsClearing, owner, param.OperatorId, ((int)param.BankType).ToString(),param.ClientId);
                        // Icon and StartPosition are copied even when null or default. Size and
                        // Location are copied only when they have values, and WinForms honours
                        // Location only when StartPosition is Manual.
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        
                        // Tracking the gate form means a second Show call while it is open
                        // re-activates it instead of stacking another password prompt.
                        FormBank = vpwf;
                        // Runs once, after the user closes the password form. It captures client,
                        // param, attributes and vpwf from this call, so the fund window uses the
                        // values supplied when the gate was opened.
                        vpwf.FormClosed += (s, e) =>
                        {
                            // Cleared first, so if ModifyFlag is false nothing is tracked and the
                            // next Show call starts a fresh flow.
                            FormBank = null;
                            // The fund window is built only when ModifyFlag is true; otherwise
                            // closing the form just ends the flow and nothing else opens.
                            if (vpwf.ModifyFlag)
                            {
                                // Compares the string the gate form reports with the enum value's
                                // decimal string, so "4" selects CITIC. A BankType string matching
                                // none of the three branches leads to no window.
                                if (vpwf.BankType.Equals(((int)BankClassEnum.CITIC).ToString()))
                                {
                                    // In this ModifyPass path the client id and operator id come
                                    // from the gate form's own ClientID and OperatortId
                                    // properties, not from param.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new CITIC(vpwf.ClientID), vpwf.OperatortId) ;
                                    // Replaces the cleared tracker with the fund window, so later
                                    // Show calls bring this window forward.
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    // Clears the tracker when the fund window closes, which lets
                                    // the next Show call create a new one.
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    // Uses the gate form's Owner, so the fund window keeps the
                                    // same parent the password form had.
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals(((int)BankClassEnum.NEWICBC).ToString()))
                                {
                                    // NewICBC takes no constructor arguments; everything else it
                                    // gets comes through the FundMangement constructor.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new NewICBC(), vpwf.OperatortId);
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals(((int)BankClassEnum.ABC).ToString()))
                                {
                                    // ABC data here comes from the gate form's MerchantID,
                                    // MerchantName, ClientID and ClientName, not from param.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new ABC(vpwf.MerchantID, vpwf.MerchantName, vpwf.ClientID, vpwf.ClientName), vpwf.OperatortId);
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    // In this branch the tracker is set after the attributes are
                                    // applied. Both steps finish before Show, so the order has no
                                    // visible effect.
                                    FormBank = fm;
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        // Show is modeless and returns at once. The fund window appears later,
                        // from the FormClosed handler above.
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    else
                    {
                        // VerifyPassWord takes IsClearing before PassWord, while ModifyPass takes
                        // PassWord before IsClearing. Keep this order if either call is edited.
                        VerifyPassWord vpwf = new VerifyPassWord(client, param.MarketId, param.IsClearing, param.PassWord, owner, param.OperatorId, ((int)param.BankType).ToString(),param.ClientId);
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        // Tracked so that repeat Show calls re-activate the prompt while it is
                        // open.
                        FormBank = vpwf;
                        // Unlike the ModifyPass handler, this one does not clear FormBank. After a
                        // failed verification it keeps pointing at the closed form, and the
                        // IsDisposed test in the reuse check lets the next call build anew once
                        // that form is disposed.
                        vpwf.FormClosed += (s, e) =>
                        {
                            // VerfyFlag gates the fund window the same way ModifyFlag does in the
                            // other branch; when it is false the handler does nothing.
                            if (vpwf.VerfyFlag)
                            {
                                if (vpwf.BankType.Equals(((int)BankClassEnum.CITIC).ToString()))
                                {
                                    // The verify path takes the client id and operator id from
                                    // param, whereas the ModifyPass path above takes them from the
                                    // gate form.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new CITIC(param.ClientId), param.OperatorId) ;
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals(((int)BankClassEnum.NEWICBC).ToString()))
                                {
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new NewICBC(), param.OperatorId);
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals(((int)BankClassEnum.ABC).ToString()))
                                {
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new ABC(vpwf.MerchantID, vpwf.MerchantName, vpwf.ClientID, vpwf.ClientName), vpwf.OperatortId);
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    FormBank = fm;
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    // True here means only that the password form is on screen. Whether the fund
                    // window follows depends on how that form closes.
                    return true;
                // NEWICBC uses the same two-way password flow as CITIC; the matching on the
                // BankType string decides which control is built.
                case BankClassEnum.NEWICBC:
                    if (String.IsNullOrEmpty(param.PassWord))
                    {
                        // BankType becomes "2" for NEWICBC, which is what the second branch of the
                        // handler below matches.
                        ModifyPass vpwf = new ModifyPass(client, param.MarketId, param.PassWord,param.IsClearing, owner, param.OperatorId, ((int)param.BankType).ToString(),param.ClientId);
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        FormBank = vpwf;
                        vpwf.FormClosed += (s, e) =>
                        {
                            FormBank = null;
                            // No fund window is built when ModifyFlag is false, and the tracker
                            // was already cleared on the line above.
                            if (vpwf.ModifyFlag)
                            {
                                if (vpwf.BankType.Equals(((int)BankClassEnum.CITIC).ToString()))
                                {
                                    // This CITIC branch takes the client id from param but the
                                    // operator id from the gate form.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new CITIC(param.ClientId), vpwf.OperatortId);
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals(((int)BankClassEnum.NEWICBC).ToString()))
                                {
                                    // The NEWICBC fund window uses the gate form's market,
                                    // clearing flag and operator id.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new NewICBC(), vpwf.OperatortId);
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals(((int)BankClassEnum.ABC).ToString()))
                                {
                                    // The ABC branch expects the gate form to expose the merchant
                                    // and client fields; none are taken from param.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new ABC(vpwf.MerchantID, vpwf.MerchantName, vpwf.ClientID, vpwf.ClientName), vpwf.OperatortId);
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    FormBank = fm;
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        // Modeless display: control returns to the caller at once and the switch
                        // returns true below.
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    else
                    {
                        // The verification form gets the supplied PassWord, while the bank type
                        // travels as the string "2".
                        VerifyPassWord vpwf = new VerifyPassWord(client, param.MarketId, param.IsClearing, param.PassWord, owner, param.OperatorId, ((int)param.BankType).ToString(),param.ClientId);
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        FormBank = vpwf;
                        vpwf.FormClosed += (s, e) =>
                        {
                            // Only a successful verification leads on; a failed one leaves the
                            // disposed form in FormBank for the reuse check to skip.
                            if (vpwf.VerfyFlag)
                            {
                                if (vpwf.BankType.Equals(((int)BankClassEnum.CITIC).ToString()))
                                {
                                    // CITIC is built from param.ClientId here, with the operator
                                    // id also taken from param.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new CITIC(param.ClientId), param.OperatorId) ;
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals(((int)BankClassEnum.NEWICBC).ToString()))
                                {
                                    // NEWICBC in the verify path takes the operator id from param
                                    // rather than from the gate form.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new NewICBC(), param.OperatorId) ;
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals(((int)BankClassEnum.ABC).ToString()))
                                {
                                    // ABC fields still come from the gate form, even in the verify
                                    // path.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new ABC(vpwf.MerchantID, vpwf.MerchantName, vpwf.ClientID, vpwf.ClientName), vpwf.OperatortId);
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    FormBank = fm;
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    // Returns once the password form is displayed; the fund window is created
                    // later if at all.
                    return true;
                // JSBANK follows the same password flow, and its handlers add a fourth branch for
                // its own control.
                case BankClassEnum.JSBANK:
                    if (String.IsNullOrEmpty(param.PassWord))
                    {
                        // BankType is sent as "9", the decimal value of JSBANK, which the literal
                        // comparisons below rely on.
                        ModifyPass vpwf = new ModifyPass(client, param.MarketId, param.PassWord,param.IsClearing, owner, param.OperatorId, ((int)param.BankType).ToString(),param.ClientId);
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        FormBank = vpwf;
                        vpwf.FormClosed += (s, e) =>
                        {
                            // Cleared before the flag test, so a cancelled password change leaves
                            // nothing tracked.
                            FormBank = null;
                            if (vpwf.ModifyFlag)
                            {
                                // Literal "4" is the same string as the decimal value of CITIC; if
                                // the enum values change, these literals will no longer match.
                                if (vpwf.BankType.Equals("4"))
                                {
                                    // CITIC takes its client id from param in this branch.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new CITIC(param.ClientId), vpwf.OperatortId);
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals("2"))
                                {
                                    // "2" equals the decimal value of NEWICBC.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new NewICBC(), vpwf.OperatortId);
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals("3"))
                                {
                                    // "3" equals the decimal value of ABC, with the merchant and
                                    // client data taken from the gate form.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new ABC(vpwf.MerchantID, vpwf.MerchantName, vpwf.ClientID, vpwf.ClientName), vpwf.OperatortId);
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    FormBank = fm;
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();

                                }else if (vpwf.BankType.Equals("9"))
                                {
                                    // "9" equals the decimal value of JSBANK. JSBANK receives the
                                    // whole OperateParam, so it can read fields such as
                                    // BankAccount, LimitTime and the sign-bank values.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new JSBANK(param), vpwf.OperatortId);
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        // Shows the ModifyPass form with the caller's owner when one was given,
                        // otherwise without an owner.
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    else
                    {
                        // In the verify path the bank type is also sent as "9", and the literals
                        // in the handler below select the control.
                        VerifyPassWord vpwf = new VerifyPassWord(client, param.MarketId, param.IsClearing, param.PassWord, owner, param.OperatorId, ((int)param.BankType).ToString(),param.ClientId);
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        FormBank = vpwf;
                        vpwf.FormClosed += (s, e) =>
                        {
                            // A failed verification opens nothing, and FormBank keeps the closed
                            // prompt until the next Show call finds it disposed.
                            if (vpwf.VerfyFlag)
                            {
                                // Same literal matching as in the ModifyPass handler: "4" means
                                // CITIC.
                                if (vpwf.BankType.Equals("4"))
                                {
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new CITIC(param.ClientId), param.OperatorId) ;
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals("2"))
                                {
                                    // "2" leads to NewICBC, with the operator id from param.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new NewICBC(), param.OperatorId) ;
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                                else if (vpwf.BankType.Equals("3"))
                                {
                                    // "3" leads to ABC, built from the gate form's merchant and
                                    // client properties.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new ABC(vpwf.MerchantID, vpwf.MerchantName, vpwf.ClientID, vpwf.ClientName), vpwf.OperatortId);
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    FormBank = fm;
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }else if (vpwf.BankType.Equals("9"))
                                {
                                    // "9" leads to JSBANK, built from param and using
                                    // param.OperatorId.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new JSBANK(param), param.OperatorId) ;
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    // Returns after the verification form is displayed.
                    return true;
                // YZF has a single branch in each handler, keyed to the caller's own bank type.
                case BankClassEnum.YZF:
                    if (String.IsNullOrEmpty(param.PassWord))
                    {
                        // The bank type goes to the form as "7", the decimal value of YZF.
                        ModifyPass vpwf = new ModifyPass(client, param.MarketId, param.PassWord, param.IsClearing, owner, param.OperatorId, ((int)param.BankType).ToString(), param.ClientId);
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        FormBank = vpwf;
                        vpwf.FormClosed += (s, e) =>
                        {
                            FormBank = null;
                            // If ModifyFlag is false, no fund window follows and nothing remains
                            // tracked.
                            if (vpwf.ModifyFlag)
                            {
                                // Compares against the caller's own type string, so the branch
                                // runs only when the gate form reports back the same "7" it was
                                // given.
                                if (vpwf.BankType.Equals(((int)param.BankType).ToString()))
                                {
                                    // YZF is built from ClientId, MemberType and the full param,
                                    // so MemberType may be null if the caller left it unset.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new YZF(param.ClientId, param.MemberType,param), vpwf.OperatortId);
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        // Shows the password-change form modelessly; the result is handled in the
                        // FormClosed handler above.
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    else
                    {
                        // The verify path receives the supplied password together with the bank
                        // type string "7".
                        VerifyPassWord vpwf = new VerifyPassWord(client, param.MarketId, param.IsClearing, param.PassWord, owner, param.OperatorId, ((int)param.BankType).ToString(), param.ClientId);
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        FormBank = vpwf;
                        vpwf.FormClosed += (s, e) =>
                        {
                            // A true VerfyFlag is needed before the YZF fund window is created.
                            if (vpwf.VerfyFlag)
                            {
                                if (vpwf.BankType.Equals(((int)param.BankType).ToString()))
                                {
                                    // Here the operator id comes from param, while the ModifyPass
                                    // branch above uses the gate form's OperatortId.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new YZF(param.ClientId, param.MemberType, param), param.OperatorId);
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    // True means the YZF password form is showing.
                    return true;
                // PF is created with no arguments and goes straight into the shared FundMangement
                // code below.
                case BankClassEnum.PF:
                    ctrlBank = new PF();
                    break;
                // PINGAN uses the password flow, and its fund window is made resizable.
                case BankClassEnum.PINGAN:
                    if (String.IsNullOrEmpty(param.PassWord))
                    {
                        // The bank type is sent as "11", the decimal value of PINGAN.
                        ModifyPass vpwf = new ModifyPass(client, param.MarketId, param.PassWord, param.IsClearing, owner, param.OperatorId, ((int)param.BankType).ToString(), param.ClientId);
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        FormBank = vpwf;
                        vpwf.FormClosed += (s, e) =>
                        {
                            FormBank = null;
                            // Without a successful password change no PingAn window is created.
                            if (vpwf.ModifyFlag)
                            {
                                // Matches only when the gate form reports "11", the string it was
                                // given.
                                if (vpwf.BankType.Equals(((int)param.BankType).ToString()))
                                {
                                    // PingAn receives the whole param. Even in this ModifyPass
                                    // path the operator id comes from param, not from the gate
                                    // form.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new PingAn(param), param.OperatorId);
                                    // Only the PingAn fund window is made resizable with a
                                    // maximize box. These two lines come before the attributes, so
                                    // a Size in attributes still applies.
                                    fm.MaximizeBox = true;
                                    fm.FormBorderStyle = FormBorderStyle.Sizable;
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        // Shows the ModifyPass prompt modelessly with the caller's owner when one
                        // was given.
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    else
                    {
                        // The supplied password is checked by this form before the PingAn window
                        // can open.
                        VerifyPassWord vpwf = new VerifyPassWord(client, param.MarketId, param.IsClearing, param.PassWord, owner, param.OperatorId, ((int)param.BankType).ToString(), param.ClientId);
                        if (attributes != null)
                        {
                            vpwf.Icon = attributes.Icon;
                            vpwf.StartPosition = attributes.FormStartPosition;
                            if (attributes.Size.HasValue)
                                vpwf.Size = attributes.Size.Value;
                            if (attributes.Location.HasValue)
                                vpwf.Location = attributes.Location.Value;
                        }
                        FormBank = vpwf;
                        vpwf.FormClosed += (s, e) =>
                        {
                            // A failed verification opens nothing, and the disposed prompt stays
                            // in FormBank until the reuse check skips it.
                            if (vpwf.VerfyFlag)
                            {
                                if (vpwf.BankType.Equals(((int)param.BankType).ToString()))
                                {
                                    // The verify path builds the same PingAn window, also
                                    // resizable, from param.
                                    FundMangement fm = new FundMangement(client, vpwf.MarketId, vpwf.IsClearing, new PingAn(param), param.OperatorId);
                                    fm.MaximizeBox = true;
                                    fm.FormBorderStyle = FormBorderStyle.Sizable;
                                    FormBank = fm;
                                    if (attributes != null)
                                    {
                                        fm.Icon = attributes.Icon;
                                        fm.StartPosition = attributes.FormStartPosition;
                                        if (attributes.Size.HasValue)
                                            fm.Size = attributes.Size.Value;
                                        if (attributes.Location.HasValue)
                                            fm.Location = attributes.Location.Value;
                                    }
                                    fm.FormClosed += (ss, ee) => { FormBank = null; };
                                    if (vpwf.Owner != null)
                                        fm.Show(vpwf.Owner);
                                    else
                                        fm.Show();
                                }
                            }
                        };
                        if (owner != null)
                            vpwf.Show(owner);
                        else
                            vpwf.Show();
                    }
                    // Returns true once the PingAn password form is on screen.
                    return true;
                // Any value with no case gets here. For example, (BankClassEnum)5 returns false
                // without showing a form or changing FormBank.
                default:
                    return false;
            }
            // Guard before wrapping: only the NSFUND, OLDICBC, PF and ABC cases reach this point.
            if(ctrlBank == null)
                return false;
            // Direct path: market, clearing mode and operator all come from param, with no
            // password step.
            FundMangement fm1 = new FundMangement(client, param.MarketId,param.IsClearing, ctrlBank,param.OperatorId);
            if (attributes != null)
            {
                // Same attribute copying as for the gated forms; Location only takes effect when
                // FormStartPosition is Manual.
                fm1.Icon = attributes.Icon;
                fm1.StartPosition = attributes.FormStartPosition;
                if (attributes.Size.HasValue)
                    fm1.Size = attributes.Size.Value;
                if (attributes.Location.HasValue)
                    fm1.Location = attributes.Location.Value;
            }
            // Tracked so that repeat Show calls bring this window forward rather than opening a
            // duplicate.
            FormBank = fm1;
            // Clearing on close lets the next call build a new window, perhaps for another bank.
            fm1.FormClosed += (s, e) => { FormBank = null; };
            // Shows the window modelessly, with the caller's owner when one was supplied.
            if (owner != null)
                fm1.Show(owner);
            else
                fm1.Show();
            // For these direct banks, true means the fund window itself is on screen.
            return true;
        }
        /// <summary>
        /// 操作参数
        /// </summary>
        public class OperateParam
        {
            /// <summary>
            /// Sets nothing, so string properties start null and bools false. BankType starts as 0,
            /// which is NSFUND, so a param with only MarketId and OperatorId set opens the NSFUND
            /// window.
            /// </summary>
            public OperateParam(){
            }
            /// <summary>
            /// 银行类别
            /// </summary>
            public BankClassEnum BankType { get; set; }
            /// <summary>
            /// 市场标识
            /// </summary>
            public string MarketId { get; set; }
            /// <summary>
            /// 是否清算代理模式
            /// </summary>
            public bool IsClearing { get; set; }
            /// <summary>
            /// 商户号
            /// </summary>
            public string MerchantId { get; set; }
            /// <summary>
            /// 商户号名称
            /// </summary>
            public string MerchantName { get; set; }
            /// <summary>
            /// 客户号
            /// </summary>
            public string ClientId { get; set; }
            /// <summary>
            /// 客户号名称
            /// </summary>
            public string ClientName { get; set; }
            /// <summary>
            /// 密码
            /// </summary>
            public string PassWord { get; set; }
            /// <summary>
            /// 操作者
            /// </summary>
            public string OperatorId { get; set; }
            /// <summary>
            /// 会员类型
            /// </summary>
            public string MemberType { get; set; }
            /// <summary>
            /// 银行账号
            /// </summary>
            public string BankAccount { get; set; }
            /// <summary>
            /// 交易时限
            /// </summary>
            public string LimitTime { get; set; }
            /// <summary>
            /// 是否用光大银行账号
            /// </summary>
            public bool IsJSBankAccount { get; set; }
            /// <summary>
            /// 签约银行名称
            /// </summary>
            public string SignBankName { get; set; }
            /// <summary>
            /// 签约银行网点编码
            /// </summary>
            public string SignBankBranchCode { get; set; }
        };
        /// <summary>
        /// 窗口属性
        /// </summary>
        public class WindowAttributes
        {
            /// <summary>
            /// 图标
            /// </summary>
            public Icon Icon { get; set; }
            /// <summary>
            /// 起始位置
            /// </summary>
            public FormStartPosition FormStartPosition { get; set; }
            /// <summary>
            /// 大小
            /// </summary>
            public Size? Size { get; set; }
            /// <summary>
            /// 位置 
            /// </summary>
            public Point? Location { get; set; }
        }
        /// <summary>
        /// 银行类型枚举
        /// </summary>
        public enum BankClassEnum
        {
            /// <summary>
            /// Show sends these numbers to the password forms as decimal strings. The values are
            /// not contiguous, so unlisted numbers such as 5, 6 or 10 fall to the default case and
            /// Show returns false.
            /// </summary>
            PF = 8,
            YZF = 7,
            ABC = 3,
            /// <summary>
            /// 中信银行
            /// </summary>
            CITIC = 4,
            /// <summary>
            /// 新工商银行
            /// </summary>
            NEWICBC = 2,
            /// <summary>
            /// 老工商银行
            /// </summary>
            OLDICBC = 1,
            /// <summary>
            /// 支付宝
            /// </summary>
            NSFUND = 0,
            /// <summary>
            /// 光大银行
            /// </summary>
            JSBANK = 9,
            /// <summary>
            /// 中国平安
            /// </summary>
            PINGAN = 11
        }
    }
}
