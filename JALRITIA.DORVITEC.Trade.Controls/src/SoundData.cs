/*
 * Stores, per user, which of eight trade and market notifications should play a sound and the path
 * of each sound file, and turns those settings into Sound objects. Get is the entry point: on
 * first use it loads a shared default settings file, then loads or reuses a per-user settings file
 * through Load, which calls Parse and then InitSound. Parse reads the text that ToString writes,
 * falling back to the default entries for blank paths and clearing any path whose file cannot be
 * found. Save writes a user's settings back and replaces the cached entry, and SaveSoundFile
 * copies a chosen audio file into the shared sounds folder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 声音数据类
    /// </summary>
    public class SoundData
    {
        /// <summary>
        /// Per-user settings path relative to UserConfig.HOME; {0} is the user id passed to Get or
        /// Save.
        /// </summary>
        private const string FILE = "data/{0}/SoundSettings";
        public const string SOUND_DIR = "data/Sounds/";
        /// <summary>
        /// Format used by SaveSoundFile to place copied sound files under SOUND_DIR.
        /// </summary>
        private const string SOUND = "data/Sounds/{0}";

        /// <summary>
        /// Shared defaults file, read from UserConfig.HOME itself rather than from a per-user
        /// folder.
        /// </summary>
        private const string FILE_DEFAULT = "SoundSettingsDefault";
        /// <summary>
        /// Cache of loaded settings keyed by user id; every read and write of it goes through lock
        /// (dic).
        /// </summary>
        private static Dictionary<string, SoundData> dic = new Dictionary<string, SoundData>();

        /// <summary>
        /// Set only when the defaults file exists; Parse consults defaults for blank entries only
        /// when this is true.
        /// </summary>
        private static Boolean HasDefault = false;
        /// <summary>
        /// Created by LoadDefault even when the defaults file is missing, so the non-null check in
        /// Get runs LoadDefault once per process.
        /// </summary>
        private static SoundData DefaultSound = null;

        #region 属性 Properties

        /// <summary>
        /// 市场公告提醒
        /// </summary>
        public Boolean IsMarketBulletin { get; internal set; }
        /// <summary>
        /// Sound file path relative to UserConfig.HOME; the same flag, path and Sound layout
        /// repeats for each of the eight notifications below.
        /// </summary>
        public string MarketBulletin { get; internal set; }
        /// <summary>
        /// Built only by InitSound from the path and flag above, so it is stale after either
        /// changes until InitSound runs again.
        /// </summary>
        public Sound MarketBulletinSound { get; private set; }

        public Boolean IsOrderSuccess { get; internal set; }
        public string OrderSuccess { get; internal set; }
        public Sound OrderSuccessSound { get; private set; }

        public Boolean IsOrderFail { get; internal set; }
        public string OrderFail { get; internal set; }
        public Sound OrderFailSound { get; private set; }

        public Boolean IsDealBulletin { get; internal set; }
        public string DealBulletin { get; internal set; }
        public Sound DealBulletinSound { get; private set; }

        public Boolean IsCancelBulletin { get; internal set; }
        public string CancelBulletin { get; internal set; }
        public Sound CancelBulletinSound { get; private set; }

        public Boolean IsOtherOrderBulletin { get; internal set; }
        public string OtherOrderBulletin { get; internal set; }
        public Sound OtherOrderBulletinSound { get; private set; }

        public Boolean IsOtherDealBulletin { get; internal set; }
        public string OtherDealBulletin { get; internal set; }
        public Sound OtherDealBulletinSound { get; private set; }

        public Boolean IsOtherCancelBulletin { get; internal set; }
        public string OtherCancelBulletin { get; internal set; }
        public Sound OtherCancelBulletinSound { get; private set; }
        #endregion

        /// <summary>
        /// Produces the format that Parse reads: eight segments joined by a null character, each a
        /// '1' or '0' enabled digit followed directly by the path. For example, an enabled market
        /// bulletin at data/Sounds/a.wav becomes the segment "1data/Sounds/a.wav".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(IsMarketBulletin ? "1" : "0");
            sb.Append(MarketBulletin);
            sb.Append("\0");
            sb.Append(IsOrderSuccess ? "1" : "0");
            sb.Append(OrderSuccess);
            sb.Append("\0");
            sb.Append(IsOrderFail ? "1" : "0");
            sb.Append(OrderFail);
            sb.Append("\0");
            sb.Append(IsDealBulletin ? "1" : "0");
            sb.Append(DealBulletin);
            sb.Append("\0");
            sb.Append(IsCancelBulletin ? "1" : "0");
            sb.Append(CancelBulletin);
            sb.Append("\0");
            sb.Append(IsOtherOrderBulletin ? "1" : "0");
            sb.Append(OtherOrderBulletin);
            sb.Append("\0");
            sb.Append(IsOtherDealBulletin ? "1" : "0");
            sb.Append(OtherDealBulletin);
            sb.Append("\0");
            sb.Append(IsOtherCancelBulletin ? "1" : "0");
            sb.Append(OtherCancelBulletin);
            // The last segment has no trailing separator, so splitting the result gives exactly
            // the eight parts Parse requires.
            return sb.ToString();
        }

        /// <summary>
        /// Returns true when the text had eight segments, or when it did not but non-default values
        /// could be copied from DefaultSound. Any exception returns false and keeps the fields
        /// assigned before it; for instance, an empty segment makes the [0] index throw.
        /// IsDefaultSount is true only when reading the defaults file itself, which turns off every
        /// fallback to DefaultSound.
        /// </summary>
        private Boolean Parse(string str,Boolean IsDefaultSount)
        {
            try
            {
                string[] ary = str.Split(new string[] { "\0" }, StringSplitOptions.None);
                if (ary.Length == 8)
                {
                    // The first character is the enabled flag and the remainder is the path, so
                    // "0data/Sounds/b.wav" gives false and "data/Sounds/b.wav".
                    IsMarketBulletin = ary[0][0] == '1';
                    MarketBulletin = ary[0].Substring(1);
                    // A blank path in a user file takes both the flag and the path from the
                    // defaults, which overrides the user's own flag.
                    if (!IsDefaultSount 
                        && String.IsNullOrEmpty(MarketBulletin) 
                        && HasDefault)
                    { 
                        IsMarketBulletin = DefaultSound.IsMarketBulletin;
                        MarketBulletin = DefaultSound.MarketBulletin;
                    }
                    // Runs after the default fallback, so a default path is checked too; a path
                    // with no file behind it is cleared and disabled.
                    if (!File.Exists(UserConfig.HOME + MarketBulletin))
                    {
                        MarketBulletin = String.Empty;
                        IsMarketBulletin=false;
                    }

                    IsOrderSuccess = ary[1][0] == '1';
                    OrderSuccess = ary[1].Substring(1);
                    if (!IsDefaultSount
                        && String.IsNullOrEmpty(OrderSuccess)
                        && HasDefault)
                    {
                        IsOrderSuccess = DefaultSound.IsOrderSuccess;
                        OrderSuccess = DefaultSound.OrderSuccess;
                    }
                    if (!File.Exists(UserConfig.HOME + OrderSuccess))
                    {
                        OrderSuccess = String.Empty;
                        IsOrderSuccess=false;
                    }

                    IsOrderFail = ary[2][0] == '1';
                    OrderFail = ary[2].Substring(1);
                    if (!IsDefaultSount
                        && String.IsNullOrEmpty(OrderFail)
                        && HasDefault)
                    {
                        IsOrderFail = DefaultSound.IsOrderFail;
                        OrderFail = DefaultSound.OrderFail;
                    }
                    if (!File.Exists(UserConfig.HOME + OrderFail))
                    {
                        OrderFail = String.Empty;
                        IsOrderFail=false;
                    }

                    IsDealBulletin = ary[3][0] == '1';
                    DealBulletin = ary[3].Substring(1);
                    if (!IsDefaultSount
                        && String.IsNullOrEmpty(DealBulletin)
                        && HasDefault)
                    {
                        IsDealBulletin = DefaultSound.IsDealBulletin;
                        DealBulletin = DefaultSound.DealBulletin;
                    }
                    if (!File.Exists(UserConfig.HOME + DealBulletin))
                    {
                        DealBulletin = String.Empty;
                        IsDealBulletin=false;
                    }

                    IsCancelBulletin = ary[4][0] == '1';
                    CancelBulletin = ary[4].Substring(1);
                    if (!IsDefaultSount
                        && String.IsNullOrEmpty(CancelBulletin)
                        && HasDefault)
                    {
                        IsCancelBulletin = DefaultSound.IsCancelBulletin;
                        CancelBulletin = DefaultSound.CancelBulletin;
                    }
                    if (!File.Exists(UserConfig.HOME + CancelBulletin))
                    {
                        CancelBulletin = String.Empty;
                        IsCancelBulletin=false;
                    }

                    IsOtherOrderBulletin = ary[5][0] == '1';
                    OtherOrderBulletin = ary[5].Substring(1);
                    if (!IsDefaultSount
                        && String.IsNullOrEmpty(OtherOrderBulletin)
                        && HasDefault)
                    {
                        IsOtherOrderBulletin = DefaultSound.IsOtherOrderBulletin;
                        OtherOrderBulletin = DefaultSound.OtherOrderBulletin;
                    }
                    if (!File.Exists(UserConfig.HOME + OtherOrderBulletin))
                    {
                        OtherOrderBulletin = String.Empty;
                        IsOtherOrderBulletin=false;
                    }

                    IsOtherDealBulletin = ary[6][0] == '1';
                    OtherDealBulletin = ary[6].Substring(1);
                    if (!IsDefaultSount
                        && String.IsNullOrEmpty(OtherDealBulletin)
                        && HasDefault)
                    {
                        IsOtherDealBulletin = DefaultSound.IsOtherDealBulletin;
                        OtherDealBulletin = DefaultSound.OtherDealBulletin;
                    }
                    if (!File.Exists(UserConfig.HOME + OtherDealBulletin))
                    {
                        OtherDealBulletin = String.Empty;
                        IsOtherDealBulletin=false;
                    }

                    IsOtherCancelBulletin = ary[7][0] == '1';
                    OtherCancelBulletin = ary[7].Substring(1);
                    if (!IsDefaultSount
                        && String.IsNullOrEmpty(OtherCancelBulletin)
                        && HasDefault)
                    {
                        IsOtherCancelBulletin = DefaultSound.IsOtherCancelBulletin;
                        OtherCancelBulletin = DefaultSound.OtherCancelBulletin;
                    }
                    if (!File.Exists(UserConfig.HOME + OtherCancelBulletin))
                    {
                        OtherCancelBulletin = String.Empty;
                        IsOtherCancelBulletin=false;
                    }


                    return true;
                }
                
                // Reached only when the split count is not eight; ary.Length != 8 always holds
                // here. For user files, including a newly created empty file that splits into one
                // segment, every entry is taken from DefaultSound. Get makes sure DefaultSound
                // exists before Load runs.
                if (ary.Length != 8 && !IsDefaultSount)
                {
                    IsMarketBulletin = DefaultSound.IsMarketBulletin;
                    MarketBulletin = DefaultSound.MarketBulletin;
                    // Each copied default is checked against the disk as well, clearing the path
                    // and flag when its file is missing.
                    if (!File.Exists(UserConfig.HOME + MarketBulletin))
                    {
                        MarketBulletin = String.Empty;
                        IsMarketBulletin = false;
                    }

                    IsOrderSuccess = DefaultSound.IsOrderSuccess;
                    OrderSuccess = DefaultSound.OrderSuccess;
                    if (!File.Exists(UserConfig.HOME + OrderSuccess))
                    {
                        OrderSuccess = String.Empty;
                        IsOrderSuccess = false;
                    }

                    IsOrderFail = DefaultSound.IsOrderFail;
                    OrderFail = DefaultSound.OrderFail;
                    if (!File.Exists(UserConfig.HOME + OrderFail))
                    {
                        OrderFail = String.Empty;
                        IsOrderFail = false;
                    }

                    IsDealBulletin = DefaultSound.IsDealBulletin;
                    DealBulletin = DefaultSound.DealBulletin;
                    if (!File.Exists(UserConfig.HOME + DealBulletin))
                    {
                        DealBulletin = String.Empty;
                        IsDealBulletin = false;
                    }

                    IsCancelBulletin = DefaultSound.IsCancelBulletin;
                    CancelBulletin = DefaultSound.CancelBulletin;
                    if (!File.Exists(UserConfig.HOME + CancelBulletin))
                    {
                        CancelBulletin = String.Empty;
                        IsCancelBulletin = false;
                    }

                    IsOtherOrderBulletin = DefaultSound.IsOtherOrderBulletin;
                    OtherOrderBulletin = DefaultSound.OtherOrderBulletin;
                    if (!File.Exists(UserConfig.HOME + OtherOrderBulletin))
                    {
                        OtherOrderBulletin = String.Empty;
                        IsOtherOrderBulletin = false;
                    }

                    IsOtherDealBulletin = DefaultSound.IsOtherDealBulletin;
                    OtherDealBulletin = DefaultSound.OtherDealBulletin;
                    if (!File.Exists(UserConfig.HOME + OtherDealBulletin))
                    {
                        OtherDealBulletin = String.Empty;
                        IsOtherDealBulletin = false;
                    }

                    IsOtherCancelBulletin = DefaultSound.IsOtherCancelBulletin;
                    OtherCancelBulletin = DefaultSound.OtherCancelBulletin;
                    if (!File.Exists(UserConfig.HOME + OtherCancelBulletin))
                    {
                        OtherCancelBulletin = String.Empty;
                        IsOtherCancelBulletin = false;
                    }


                    return true;
                }
            }
            catch
            {
            }
            // Reached after a caught exception, or when the defaults file does not have eight
            // segments.
            return false;
        }

        /// <summary>
        /// Must run after the paths and flags are final, since each Sound gets the path and the
        /// negated enabled flag as they are at this moment.
        /// </summary>
        public void InitSound()
        {
            MarketBulletinSound = new Sound(MarketBulletin, !IsMarketBulletin);
            OrderSuccessSound = new Sound(OrderSuccess, !IsOrderSuccess);
            OrderFailSound = new Sound(OrderFail, !IsOrderFail);
            DealBulletinSound = new Sound(DealBulletin, !IsDealBulletin);
            CancelBulletinSound = new Sound(CancelBulletin, !IsCancelBulletin);
            OtherOrderBulletinSound = new Sound(OtherOrderBulletin, !IsOtherOrderBulletin);
            OtherDealBulletinSound = new Sound(OtherDealBulletin, !IsOtherDealBulletin);
            OtherCancelBulletinSound = new Sound(OtherCancelBulletin, !IsOtherCancelBulletin);
        }

        /// <summary>
        /// Copies file into the sounds folder under the name tofile and returns the full
        /// destination path, or null when the source does not exist. The source extension is added
        /// unless tofile already contains it as a substring: C:\x\ding.wav with tofile "order"
        /// becomes HOME + data/Sounds/order.wav.
        /// </summary>
        public static string SaveSoundFile(String file, String tofile)
        {
            FileInfo file1 = new FileInfo(file);
            if (file1.Exists)
            {
                string tofile1 = UserConfig.HOME + string.Format(SOUND, tofile.Contains(file1.Extension) ? tofile : tofile + file1.Extension);
                FileInfo file2 = new FileInfo(tofile1);
                // The sounds folder is created on first use and marked hidden and system.
                if (!file2.Directory.Exists)
                {
                    file2.Directory.Create();
                    file2.Directory.Attributes = FileAttributes.Hidden | FileAttributes.System;
                }
                // A failed copy is ignored, and the destination path is still returned whether or
                // not a file is there.
                try
                {
                    file1.CopyTo(file2.FullName, true);
                }
                catch
                {
                }
                return file2.FullName;
            }
            else return null;
        }


        /// <summary>
        /// Loads the defaults once, then returns the cached settings for userId, loading them from
        /// disk on first request. Repeat calls for the same id return the same instance.
        /// </summary>
        public static SoundData Get(String userId)
        {
            // This check and LoadDefault run outside the lock, so concurrent first calls can each
            // reload the defaults.
            if (DefaultSound == null) LoadDefault();

            SoundData ret;
            lock (dic)
            {
                if (!dic.TryGetValue(userId, out ret))
                {
                    // Load runs inside the lock, so a first load holds up Get and Save calls for
                    // every user.
                    dic[userId] = ret = Load(userId);
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes data in ToString format to the user's settings file, creating the folder and file
        /// as needed, then makes data the cached instance. InitSound is not called here, so the
        /// cached object keeps whatever Sound properties the caller gave it.
        /// </summary>
        public static void Save(String userId, SoundData data)
        {
            FileInfo file = new FileInfo(UserConfig.HOME + String.Format(FILE, userId));
            if (!file.Directory.Exists) file.Directory.Create();
            if (!file.Exists) file.Create().Close();
            File.WriteAllText(file.FullName, data.ToString(), Encoding.UTF8);

            lock (dic)
            {
                dic[userId] = data;
            }
        }

        /// <summary>
        /// Reads the user's file, creating an empty one when missing; an empty file then takes all
        /// its values from the defaults in Parse. The result of Parse is ignored, so a failed parse
        /// still returns the partly filled object with its sounds built.
        /// </summary>
        private static SoundData Load(String userId)
        {
            FileInfo file = new FileInfo(UserConfig.HOME + String.Format(FILE, userId));
            if (!file.Directory.Exists) file.Directory.Create();
            if (!file.Exists) file.Create().Close();
            string str = File.ReadAllText(file.FullName, Encoding.UTF8);
            SoundData ret = new SoundData();
            ret.Parse(str, false);
            ret.InitSound();
            return ret;
        }

        /// <summary>
        /// Only flags and paths are read for the defaults; InitSound is not called because Parse
        /// copies only paths and flags from this object.
        /// </summary>
        private static void LoadDefault()
        {
            DefaultSound = new SoundData();
            FileInfo file = new FileInfo(UserConfig.HOME + FILE_DEFAULT);
            // Without a file, DefaultSound keeps its initial values and HasDefault stays false.
            if (!file.Exists) return;
            HasDefault = true;
            string str = File.ReadAllText(file.FullName, Encoding.UTF8);
            DefaultSound.Parse(str, true);
        }
    }
}
