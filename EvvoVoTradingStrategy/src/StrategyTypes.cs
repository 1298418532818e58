using System.Drawing;

namespace EvvoVo.Trading.Strategy {
    /// <summary>
    /// Comparison of a strategy condition: "≤" or "≥" (StrategyUtils.GetCompares).
    /// </summary>
    public enum CompareUnit {
        LESS_EQUAL,
        GREATER_EQUAL,
    }

    /// <summary>
    /// Which orders a strategy may place: 自动, 平仓 only or 开仓 only (StrategyUtils.GetOrderTypes).
    /// </summary>
    public enum OrderTypes {
        Auto,
        CloseOnly,
        OpenOnly,
    }

    /// <summary>
    /// State a timed entry sets on the strategy; saved by its number (ServerTimeCollections.Save).
    /// </summary>
    public enum ServerTimeStates {
        Start,
        Stop,
    }

    /// <summary>
    /// Close a timed entry orders; saved by its number.
    /// </summary>
    public enum CloseTypes {
        Close,
        CloseToday,
    }

    /// <summary>
    /// Whether a timed entry makes the strategy valid or invalid; saved by its number.
    /// </summary>
    public enum Valids {
        Valid,
        Invalid,
    }

    /// <summary>
    /// Display texts of the timed-entry values (ServerTimeCollections.Value.ToString).
    /// </summary>
    public static class ServerTimeStatesUtils {
        public static string GetState(ServerTimeStates state) {
            return state == ServerTimeStates.Start ? "启动" : "停止";
        }

        public static string GetCloseType(CloseTypes type) {
            return type == CloseTypes.CloseToday ? "平今" : "平仓";
        }

        public static string GetValid(Valids valid) {
            return valid == Valids.Valid ? "有效" : "无效";
        }
    }

    /// <summary>
    /// Colours of money values: gains red, losses green, as the quotation screens show rises and falls.
    /// </summary>
    public static class ColorUtils {
        public static Color ForeColor(long value) {
            return value > 0 ? Color.Red : value < 0 ? Color.Green : SystemColors.ControlText;
        }
    }
}
