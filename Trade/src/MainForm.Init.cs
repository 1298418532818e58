using System;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;

namespace JALRITIA.DORVITEC.Trade
{
    public partial class MainForm
    {
        /// <summary>
        /// Runs each time the gateway has loaded the session (OnGatewayInited, off the UI thread): fills the
        /// exchanges combo and selects the local exchange (again, after a reconnect), activates the shown
        /// pages with the new data, and syncs the server time now and once a minute.
        /// </summary>
        private void ActiveInit()
        {
            BeginInvoke(new MethodInvoker(() =>
            {
                string localId = datas.LocalExchange == null ? null : datas.LocalExchange.ExchangeId;
                ExchangeNetInfo.Load(datas, Datas.TradeConfig.ExchangeMultiUrl, exs => BeginInvoke(new MethodInvoker(() =>
                {
                    ExchangeNetInfo local = Array.Find(exs, x => x.ExchangeInfo != null && x.ExchangeInfo.ExchangeId == localId)
                        ?? Array.Find(exs, x => x.ExchangeInfo != null);
                    // Cleared first: under Mono, removing an entry before the selected one reports another entry
                    // as chosen, and the combo's handler would take it for the user's choice.
                    exchanges.Items.Clear();
                    exchanges.Items.AddRange(exs);
                    if (local != null) exchanges.SelectedIndex = Array.IndexOf(exs, local);

                    if (lastLeftPage != null) DORVITECControl.FireInactive(lastLeftPage, this);
                    if (lastRightPage != null) DORVITECControl.FireInactive(lastRightPage, this);
                    lastLeftPage = lastRightPage = null;
                    leftTools_SelectedIndexChanged(this, EventArgs.Empty);
                    rightTools_SelectedIndexChanged(this, EventArgs.Empty);
                })));
                MainTimerElapsed -= datas.SyncServerTime;
                MainTimerElapsed += datas.SyncServerTime;
                datas.SyncServerTime();
            }));
        }
    }
}
