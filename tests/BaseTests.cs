/*
 * Unit tests for the shared libraries, each standing alone: the style plugin lookup, the
 * expression parser and evaluator, IPv6 address handling, SNMP key derivation, volume conversion,
 * storage paths, MP3 header scanning, single-instance start and the digit-only text box. The
 * expression tests use a small subclass that resolves one symbol and records the last error code.
 * Tests that touch files write temporary files and delete them again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApplicationStyle;
using CommonUtils;
using CommonUtils.Components;
using CommonUtils.Expressions;
using WinUtils;
using Xunit;
using static CommonUtils.Expressions.NumericExpresion;

namespace Tests
{
    public class BaseTests
    {
        [Fact]
        public void Style_plugin_is_found_beside_the_factory()
        {
            // The factory's singleton chooses the style. The assertions pin the plugin's full type
            // name and the names it reports.
            IApplicationStyle style = ApplicationStyleFactoryManager.Instance.Style;
            Assert.Equal("ZenvoFenConsoleApplicationStyle.ZenvoFenConsoleApplicationStyle", style.GetType().FullName);
            Assert.Equal("CONTOSO", style.CompanyName);
            Assert.Equal("Contoso IP Audio", style.ProductName);
        }

        class Expr : NumericExpresion
        {
            /// <summary>
            /// Holds the last code passed to OnError. It stays null when nothing failed, so the
            /// malformed-expression tests can compare it with the expected code.
            /// </summary>
            public NumericExpresionError? Error;
            protected override void OnError(NumericExpresionError code, int position, params object[] pars) { Error = code; }
            /// <summary>
            /// Resolves only the symbol whose full name is port[2], giving the long 5060. Returning
            /// false for every other name makes the evaluator report UnknownSymbol, as the x * 2
            /// case expects.
            /// </summary>
            protected override bool OnGetSymbolValue(Symbol symbol, ref IType value)
            {
                if (symbol.Fullname != "port[2]") return false;
                value = new CommonUtils.Expressions.Types.LongType(5060);
                return true;
            }
        }

        [Theory]
        [InlineData("1 + 2*3", 7L)]
        [InlineData("(1+2)*3", 9L)]
        [InlineData("0x10 | 1 << 4 >> 4", 17L)]
        [InlineData("-5 % 3", -2L)]
        [InlineData("port[2] - 60", 5000L)]
        [InlineData("10.0.0.1 < 10.0.0.2", true)]
        [InlineData("10.1.2.3 == 10.0.0.0/8", true)]
        [InlineData("11.1.2.3 > 10.0.0.0/8 && true", true)]
        [InlineData("10.1.2.3 != 10.0.0.0/8 || 3 >= 4", false)]
        [InlineData("fe80::1 == fe80:0:0:0:0:0:0:1", true)]
        [InlineData("::ffff:10.1.2.3 == ::ffff:10.0.0.0/104", true)]
        [InlineData("0xFFFFFFFF + 0x100000000", 8589934591L)]
        [InlineData("10.0.0.0/8 == 192.168.0.0/16", false)]
        [InlineData("fe80::/16 == 2001::/16", false)]
        public void Expression_is_parsed_and_evaluated(string text, object expected)
        {
            Expr e = new Expr();
            IType value = null;
            bool ok = e.Parse(text) && e.EvaluateExpression(ref value);
            Assert.Equal(expected != null, ok);
            if (ok)
                Assert.Equal(expected, value.RealValue);
        }

        [Theory]
        [InlineData("1 +", NumericExpresionError.OperandNeeded)]
        [InlineData("(1 + 2", NumericExpresionError.ExpectingCharacter)]
        [InlineData("1 $ 2", NumericExpresionError.UnexpectedCharacter)]
        [InlineData("1 + true", NumericExpresionError.TypeError)]
        [InlineData("x * 2", NumericExpresionError.UnknownSymbol)]
        [InlineData("1 + :", NumericExpresionError.UnexpectedCharacter)]
        [InlineData("1 < 2", NumericExpresionError.TypeError)]
        public void Malformed_expression_reports_its_error(string text, NumericExpresionError error)
        {
            Expr e = new Expr();
            long value = 0;
            // Either step may fail, and Error holds the code from whichever step did. Ordering two
            // plain numbers reports TypeError, as does adding a number to a bool, while ordering
            // two addresses succeeds in the test above.
            Assert.False(e.Parse(text) && e.Evaluate(ref value));
            Assert.Equal(error, e.Error);
        }

        [Fact]
        public void IPv6_address_formats_and_compares()
        {
            // Each group prints as four hex digits, with no shortening of zero runs. In the array
            // form the last element becomes the first printed group, so the array ending 0xfe80,
            // 0x2001 prints as 2001:fe80:...:0000/16.
            IPv6Address a = new IPv6Address(0xfe80, 0, 0, 0, 0, 0, 0, 1);
            IPv6Address net = new IPv6Address(new[] { 0, 0, 0, 0, 0, 0, 0xfe80, 0x2001 }, 2, 0, 16);
            Assert.Equal("fe80:0000:0000:0000:0000:0000:0000:0001", a.ToString());
            Assert.Equal("2001:fe80:0000:0000:0000:0000:0000:0000/16", net.ToString());
            Assert.Equal(IPv6Address.Greater, a.CompareTo(net));
            Assert.Equal(IPv6Address.Less, net.CompareTo(a));
            // Equals holds for any address inside the /16 network, here any address that starts
            // with 2001. The group 0x10000 does not fit in 16 bits, so that address is not valid.
            Assert.True(new IPv6Address(0x2001, 0xffff, 0, 0, 0, 0, 0, 9).Equals(net));
            Assert.True(net.IsValid);
            Assert.False(new IPv6Address(0x10000, 0, 0, 0, 0, 0, 0, 0).IsValid);
        }

        /// <summary>
        /// Turns the bytes into lower-case hex, two digits each, so digests can be compared as
        /// text.
        /// </summary>
        static string Hex(byte[] b) => string.Concat(b.Select(x => x.ToString("x2")));

        [Fact]
        public void Snmp_password_to_key_matches_rfc3414()
        {
            // The engine id is twelve bytes, all zero except the last, which is 2.
            byte[] engine = new byte[12];
            engine[11] = 2;
            SnmpSecurityService s = new SnmpSecurityService();
            Assert.Equal("9fd9e9ce2eefe8ee2b4e8fd37572d4c7", Hex(s.EncryptPasswordMd5("maplesyrup")));
            // LocalizePasswordMd5 takes only the engine id, so it works from what the service kept
            // from the EncryptPasswordMd5 call before it. The same call repeated after the SHA-1
            // derivation gives the same key, which shows the SHA-1 call leaves that state as it
            // was.
            Assert.Equal("527cd6c33166676ce127404e62603443", Hex(s.LocalizePasswordMd5(engine)));
            Assert.Equal("66601d078ded15c201cd9c0d751b652881f35eba", Hex(s.EncryptLocalizePasswordSha1("maplesyrup", engine)));
            Assert.Equal("527cd6c33166676ce127404e62603443", Hex(s.LocalizePasswordMd5(engine)));
        }

        [Theory]
        [InlineData(1000, 2768)]
        public void Volume_converts_between_linear_and_logarithmic(int linear, int log)
        {
            // Both directions use a 4096 range. Linear 1000 maps to 2768 and back to exactly 1000,
            // so this value survives the round trip without rounding loss.
            Assert.Equal(log, AudioUtils.LinearToLogaritmic(linear, AudioUtils.N64, AudioUtils.lnDivider64, 4096));
            Assert.Equal(linear, AudioUtils.LogaritmicToLinear(log, AudioUtils.N64, 4096));
        }

        [Theory]
        [InlineData(AppStorageType.CurrentUser, AppStorageType.CurrentUserVersion, "CONTOSO/Contoso IP Audio/Tests/v1")]
        [InlineData(AppStorageType.WorkingDir, AppStorageType.CurrentUser, "CONTOSO/Contoso IP Audio/Tests")]
        public void Storage_paths_are_usable(AppStorageType config, AppStorageType data, string dataEnd)
        {
            // The two storage types choose the config and data locations separately. Each case
            // writes, reads back and deletes one file in each location, creating its folder first
            // since it may not exist yet. It then checks that a file path joins the folder with
            // the name, and that the data folder ends with the company, product and program parts,
            // plus the version for the versioned type.
            WinAppStorage storage = new WinAppStorage("Tests.exe", "v1", "1.0", "CONTOSO", "Contoso IP Audio", "Tests", config, data);
            foreach (string file in new[] { storage.GetConfigFilePath("a.xml"), storage.GetDataFilePath("b.xml") })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, "x");
                Assert.Equal("x", File.ReadAllText(file));
                File.Delete(file);
            }
            Assert.Equal(storage.GetConfigFilePath("a.xml"), Path.Combine(storage.GetConfigPath(), "a.xml"));
            Assert.EndsWith(dataEnd, storage.GetDataPath());
        }

        [Theory]
        [InlineData(new byte[] { 0, 0xFF, 0xFB, 0x90, 0x64 }, true)]
        [InlineData(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0 }, false)]
        [InlineData(new byte[] { 0xFF, 0x20, 0xFF, 0xFB, 0x90, 0x64 }, true)]
        [InlineData(new byte[] { 0, 0, 0xFF }, false)]
        public void Mp3_header_is_found_and_checked(byte[] data, bool valid)
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, data);
            // Parse returns true for every input here, even when no header is found; a missing
            // header shows up as null. The first and third inputs carry the same four bytes at
            // offsets 1 and 2, so the parser scans forward past leading bytes instead of reading
            // only the start.
            Assert.True(Mp3HeaderParser.Parse(file, out Mp3Header header));
            Assert.Equal(valid, header != null);
            File.Delete(file);
        }

        [Fact]
        public void Unique_program_runs_once_per_id()
        {
            // A fresh GUID in the id keeps other runs and tests from sharing this instance check.
            string id = "BaseTests-" + Guid.NewGuid();
            List<string> calls = new List<string>();
            UniqueProgram.StartUnique(id, false, () =>
            {
                calls.Add("new");
                // Starts again with the same id while the first start's callback is still running,
                // so this new-instance callback must not run. The running-instance callback may
                // add "running" entries, which the first assertion skips.
                UniqueProgram.StartUnique(id, false, () => calls.Add("second new"), handle => calls.Add("running"));
            }, null);
            Assert.Equal("new", calls.First(c => c != "running"));
            Assert.DoesNotContain("second new", calls);
        }

        class KeyBox : NumberTextBox
        {
            /// <summary>
            /// Exposes the protected key handler. Handled set to true means the box rejected the
            /// key.
            /// </summary>
            public bool Refuses(char key) { KeyPressEventArgs e = new KeyPressEventArgs(key); OnKeyPress(e); return e.Handled; }
        }

        [Fact]
        public void Number_text_box_takes_only_digits_and_backspace()
        {
            using (KeyBox box = new KeyBox())
            {
                Assert.False(box.Refuses('7'));
                // Character 8 is backspace, which must pass just like a digit.
                Assert.False(box.Refuses((char) 8));
                Assert.True(box.Refuses('a'));
            }
        }
    }
}
