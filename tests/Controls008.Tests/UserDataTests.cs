/*
 * Checks the per-user files that survive a reload: the settings saved by UserSetData, bulletins
 * stored, counted, marked read and loaded by day through BulletinData, and the sound choices
 * SoundData.Get builds from a user file laid over a default file. Each test names a new random
 * user, so nothing stored by earlier runs is found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JALRITIA.DORVITEC.Trade;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using Xunit;

namespace Controls008.Tests
{
    /// <summary>
    /// The per-user files under HOME/data/&lt;user&gt;/ that the pages read: settings, bulletins, sounds.
    /// </summary>
    public class UserDataTests
    {
        private static string NewUser()
        {
            // "t" plus the first 12 hex digits of a GUID without hyphens, so each call gives a
            // user with no stored data yet.
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        [Fact]
        public void UserSetIsKeptAcrossReload()
        {
            string user = NewUser();
            UserSet set = UserSetData.GetUserSet(user);
            // With nothing saved, IsCheckOnOrder comes back true; the last assert checks this
            // again for another new user.
            Assert.True(set.IsCheckOnOrder);

            set.IsCheckOnOrder = false;
            set.IsKeepOrderQtt = true;
            UserSetData.Save(user, set);

            UserSet again = UserSetData.GetUserSet(user);
            // The reload gives a new object, so the values checked below come from what Save wrote
            // and not from the instance in memory.
            Assert.NotSame(set, again);
            Assert.False(again.IsCheckOnOrder);
            Assert.True(again.IsKeepOrderQtt);
            // IsQotationLinkage was never changed, so it must keep its default of true through the
            // save.
            Assert.True(again.IsQotationLinkage);
            Assert.True(UserSetData.GetUserSet(NewUser()).IsCheckOnOrder);
        }

        [Fact]
        public void BulletinsAreCountedAndMarkedRead()
        {
            string user = NewUser();
            DateTime day = new DateTime(2024, 5, 6, 9, 0, 0);
            // The deal's first flag is true and it counts as read; the two notices are unread,
            // which gives 3 bulletins and 2 unread.
            var deal = new BulletinInfo(BulletinType.Deal, "E1", "C1", "成交回报", "a", day, true, false);
            var notice = new BulletinInfo(BulletinType.System, null, null, "公告", "line1\r\nline2", day.AddHours(1), false, false);
            // Dated a day later, so a Load for the first day leaves it out and returns 2
            // bulletins.
            var next = new BulletinInfo(BulletinType.System, null, null, "公告", "b", day.AddDays(1), false, false);
            BulletinData.Save(user, deal);
            BulletinData.Save(user, notice);
            BulletinData.Save(user, next);

            int count, unread;
            BulletinData.GetCount(user, out count, out unread);
            Assert.Equal(3, count);
            Assert.Equal(2, unread);

            notice.IsRead = true;
            // The count stays 3 after Modify, so the stored notice is replaced and not added
            // again.
            BulletinData.Modify(user, notice);
            BulletinData.GetCount(user, out count, out unread);
            Assert.Equal(3, count);
            Assert.Equal(1, unread);

            var loaded = new List<BulletinInfo>();
            // Load calls the callback once for each bulletin of that day; the asserts expect the
            // deal first, then the notice.
            BulletinData.Load(user, day.Date, loaded.Add);
            Assert.Equal(2, loaded.Count);
            Assert.Equal(deal.Id, loaded[0].Id);
            Assert.Equal(BulletinType.Deal, loaded[0].BulletinType);
            Assert.Equal(notice.Id, loaded[1].Id);
            Assert.True(loaded[1].IsRead);
        }

        [Fact]
        public void SoundSettingsPickTheFileForEachEvent()
        {
            string home = UserConfig.HOME;
            // Each sound file holds a single zero byte, which is enough for it to exist.
            Directory.CreateDirectory(home + SoundData.SOUND_DIR);
            foreach (string f in new[] { "bulletin.wav", "ok.wav", "fail.wav", "mine.wav" })
                File.WriteAllBytes(home + SoundData.SOUND_DIR + f, new byte[] { 0 });
            // Defaults: market bulletin, order success and order fail; the other five are off.
            File.WriteAllText(home + "SoundSettingsDefault",
                "1data/Sounds/bulletin.wav\01data/Sounds/ok.wav\01data/Sounds/fail.wav\00\00\00\00\00");
            string user = NewUser();
            Directory.CreateDirectory(home + "data/" + user);
            // The user's own success sound, no fail sound (so the default), a deleted bulletin sound.
            File.WriteAllText(home + "data/" + user + "/SoundSettings",
                "1data/Sounds/gone.wav\01data/Sounds/mine.wav\01\00\00\00\00\00");

            // Each of the eight entries is a flag character followed by a path. The user's entry
            // with no path falls back to the default fail.wav.
            SoundData sd = SoundData.Get(user);

            Assert.Equal("data/Sounds/mine.wav", sd.OrderSuccessSound.FileLocation);
            Assert.False(sd.OrderSuccessSound.Mute);
            Assert.Equal("data/Sounds/fail.wav", sd.OrderFailSound.FileLocation);
            Assert.False(sd.OrderFailSound.Mute);
            // gone.wav was never written, so the market bulletin sound is empty and muted rather
            // than taking the default bulletin.wav.
            Assert.Equal(string.Empty, sd.MarketBulletinSound.FileLocation);
            Assert.True(sd.MarketBulletinSound.Mute);
            Assert.True(sd.DealBulletinSound.Mute);
            // Play on a muted sound returns false.
            Assert.False(sd.DealBulletinSound.Play());
        }
    }
}
