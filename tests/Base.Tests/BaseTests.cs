/*
 * Checks three base utilities on their own. Coder64 must turn the joined login hand-off text into
 * one argument without spaces and decode it back exactly. Properities must parse a key=value file.
 * The shipped images file must hold the image names the programs use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRITIA.Utils;
using PRINETOR;
using Xunit;

namespace Base.Tests
{
    public class BaseTests
    {
        [Fact]
        public void LoginHandOffSurvivesCoder64AsOneToken()
        {
            // Login joins its 16 fields with "\0" and passes the encoded text as one argument;
            // Trade decodes args[0] and splits it back into exactly 16 fields.
            string[] fields = { "TICKET-1", "42", "张三", "127.0.0.1", "17003", "127.0.0.1", "17004", "zh-CN", "密码 pw",
                "127.0.0.1", "17002", @"C:\交易\Login.exe", "M01", "20240102", "20240101", "-12345" };
            // Joining with NUL lets fields contain spaces, as the password field does.
            string arg = Coder64.Encode(string.Join("\0", fields));

            // The encoded text must have no space so that it stays a single command-line argument.
            Assert.DoesNotContain(" ", arg);
            // StringSplitOptions.None keeps empty fields, so the array comparison checks all 16
            // positions exactly.
            Assert.Equal(fields, Coder64.Decode(arg).Split(new string[] { "\0" }, StringSplitOptions.None));
        }

        [Fact]
        public void PropertiesFileIsReadAsKeyValuePairs()
        {
            string path = Path.GetTempFileName();
            // The asserts require comment and blank lines to be skipped, spaces around '=' to be
            // trimmed, and only the first '=' to split the line, so a value may itself contain
            // '='.
            File.WriteAllText(path, "# comment\r\n\r\nSUCCESS_RUN = Trade.exe\r\nURL_PARAMS=a=1&b=2\r\n名称=交易\r\n");
            Properities config = new Properities();
            config.ReLoad(path);
            File.Delete(path);

            Assert.Equal("Trade.exe", config["SUCCESS_RUN"]);
            Assert.Equal("a=1&b=2", config["URL_PARAMS"]);
            Assert.Equal("交易", config["名称"]);
            // The count of 3 proves that the comment and blank lines produced no entries.
            Assert.Equal(3, config.Count);
            // A missing key throws rather than returning null.
            Assert.Throws<KeyNotFoundException>(() => config["DOWNLOAD"]);
        }

        [Fact]
        public void ShippedImagesFileHoldsEveryNameTheProgramsUse()
        {
            ImagesReader images = ImagesReader.NewInstance(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "images.ss"));

            // Only names that come after RiskReadMe in enum order are required.
            foreach (ImageNames name in Enum.GetValues(typeof(ImageNames)).Cast<ImageNames>().Where(n => n > ImageNames.RiskReadMe))
                Assert.True(images.ContainsKey(name), name.ToString());
            Assert.NotNull(images[ImageNames.TopWindowBackground].GetImage());
            Assert.NotNull(images[ImageNames.ClientIco].GetIcon());
            Assert.False(string.IsNullOrEmpty(images[ImageNames.RiskStatement].GetString()));
            // This entry must exist, yet hold no images.
            Assert.Empty(images[ImageNames.TAB皮肤].GetImages());
        }
    }
}
