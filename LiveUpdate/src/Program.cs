/*
 * Sets the shared MessageBox's colour and title-bar images from the resources, then turns on
 * visual styles and runs MainForm on this thread until it closes.
 */
using System;
using JALRITIA.DORVITEC.Controls;

namespace JALRITIA.DORVITEC.LiveUpdate
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {

            // The skin is set before any window exists, so message boxes shown from MainForm
            // already use it.
            MessageBox.BackColor = System.Drawing.Color.FromArgb(255, 139, 139, 139);
            MessageBox.TopWindowBackgroundImage = Properties.Resources.Skin_TopWindowBar;
            MessageBox.TopWindowBackgroundLayout = System.Windows.Forms.ImageLayout.Stretch;
            MessageBox.TopWindowBottomBackgroundImage = Properties.Resources.Skin_Favorites;

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new MainForm());
        }
    }
}
