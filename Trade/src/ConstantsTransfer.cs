using System;
using System.Collections.Generic;
using System.Drawing;
using JALRITIA.DORVITEC.Trade.Quotation;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Texts and images the main window shows for connection messages, load steps and market states.
    /// </summary>
    static class ConstantsTransfer
    {
        static readonly Dictionary<BoxMessage, string> boxMessages = new Dictionary<BoxMessage, string>()
        {
            { BoxMessage.Connecting, "[交易接入] 正在连接服务器..." },
            { BoxMessage.Connected, "[交易接入] 已连接服务器" },
            { BoxMessage.ConnectFailed, "[交易接入] 连接服务器失败" },
            { BoxMessage.ConnectIniting, "[交易接入] 正在初始化连接..." },
            { BoxMessage.ConnectInited, "[交易接入] 连接初始化完成" },
            { BoxMessage.DisConnected, "[交易接入] 与服务器的连接已断开" },
            { BoxMessage.ConnectError, "[交易接入] 连接发生错误" },
            { BoxMessage.ConnectingA, "[身份认证] 正在连接服务器..." },
            { BoxMessage.ConnectedA, "[身份认证] 已连接服务器" },
            { BoxMessage.ConnectFailedA, "[身份认证] 连接服务器失败" },
            { BoxMessage.ConnectInitingA, "[身份认证] 正在初始化连接..." },
            { BoxMessage.ConnectInitedA, "[身份认证] 连接初始化完成" },
            { BoxMessage.ReLoginA, "[身份认证] 正在重新登录..." },
            { BoxMessage.LoginSuccessA, "[身份认证] 重新登录成功" },
            { BoxMessage.LoginFailedA, "[身份认证] 重新登录失败" },
            { BoxMessage.ChangePasswordSuccess, "修改密码成功" },
            { BoxMessage.ChangePasswordFail, "修改密码失败" },
            { BoxMessage.ChangePasswordFail_10260, "修改密码失败：原密码错误" },
            { BoxMessage.ChangePasswordFail_10261, "修改密码失败：登录已失效，请重新登录" },
            { BoxMessage.ChangePasswordFail_10265, "修改密码失败：新密码不能为空或含有空格" },
            { BoxMessage.CheckTicketFail, "[交易接入] 登录验证失败，正在重新验证..." },
            { BoxMessage.IllegalForceOut, "[交易接入] 非法登录，已被强制退出" },
            { BoxMessage.ForceOut, "[交易接入] 已被交易所强制退出" },
            { BoxMessage.OtherLoginToOut, "[交易接入] 该账号已在其他地方登录" },
        };

        public static string GetBoxMessage(BoxMessage message)
        {
            string text;
            return boxMessages.TryGetValue(message, out text) ? text : "[交易接入] " + message;
        }

        /// <summary>
        /// Quotation states carry the names of the gateway's connection messages; the caller swaps the
        /// "[交易接入]" prefix for its own.
        /// </summary>
        public static string GetBoxMessage(QuotationState state)
        {
            return GetBoxMessage((BoxMessage)Enum.Parse(typeof(BoxMessage), state.ToString()));
        }

        /// <summary>
        /// Step 0 is the ticket check; every later step is one block of the session's data.
        /// </summary>
        public static string GetInit(int step)
        {
            return step == 0 ? "[交易接入] 正在验证登录信息..." : "[交易接入] 正在加载交易数据...";
        }

        /// <summary>
        /// Market states: T trading, P paused, C closed; any other code is shown as it comes.
        /// </summary>
        public static KeyValuePair<Bitmap, string> GetMarketState(string state)
        {
            switch (state)
            {
                case "T": return new KeyValuePair<Bitmap, string>(Dot(Color.LimeGreen), "交易中");
                case "P": return new KeyValuePair<Bitmap, string>(Dot(Color.Gold), "暂停交易");
                case "C": return new KeyValuePair<Bitmap, string>(Dot(Color.Gray), "已收市");
                default: return new KeyValuePair<Bitmap, string>(Dot(Color.Gray), state);
            }
        }

        static Bitmap Dot(Color color)
        {
            Bitmap b = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(b))
            using (Brush brush = new SolidBrush(color))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.FillEllipse(brush, 3, 3, 10, 10);
            }
            return b;
        }
    }
}
