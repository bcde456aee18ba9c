/*
 * Builds a small binary trace in memory and checks that the trace viewer reads it the same way
 * from a file, an appended file, a saved copy and online chunks. It does this by printing each
 * record to text lines and comparing them with Printed. Further tests cover the number-format and
 * save-to-disk settings, which one TraceMain saves and the next one created loads, along with the
 * time formats, a message record with information elements, and the hex dump. Settings changed by
 * a test are restored in finally, so other tests keep the default output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonUtils;
using TracePrintGenerated;
using Wrapper;
using Wrapper.Trace;
using Wrapper.TracePrint;
using Xunit;

namespace Tests
{
    public class TraceTests
    {
        /// <summary>
        /// All test files go in one folder under the temp directory.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "trace-tests");

        // One record: u16 body length, u16 core, u32 ms tick, i16 trace id, u16 0, body.
        static byte[] Rec(KerDefinesTraceIds id, uint time, byte[] body)
        {
            // A twelve-byte head is followed by the body, so a 4-byte body gives a 16-byte record.
            // The core and the field after the id stay zero because a new array starts zeroed,
            // which puts every record on core 0. BitConverter writes in the machine's byte order.
            byte[] r = new byte[12 + body.Length];
            BitConverter.GetBytes((ushort)body.Length).CopyTo(r, 0);
            BitConverter.GetBytes(time).CopyTo(r, 4);
            BitConverter.GetBytes((short)id).CopyTo(r, 8);
            body.CopyTo(r, 12);
            return r;
        }

        /// <summary>
        /// Five records: TIME, STRING, BINARY, LOST and an id with no name. Their lengths are 16,
        /// 38, 18, 16 and 15 bytes, 103 in all. The STRING body is 26 bytes including its line
        /// break and closing zero, so that record runs from offset 16 to 53.
        /// </summary>
        static readonly byte[] Trace = new[] {
            Rec(KerDefinesTraceIds.TIME, 5000, BitConverter.GetBytes(1700000000u)),
            Rec(KerDefinesTraceIds.STRING, 6000, System.Text.Encoding.ASCII.GetBytes("Hello {trace}\nsecond line\0")),
            Rec(KerDefinesTraceIds.BINARY, 7500, new byte[] { 1, 2, 3, 4, 0x41, 0x42 }),
            Rec(KerDefinesTraceIds.LOST, 8000, BitConverter.GetBytes(255u)),
            Rec((KerDefinesTraceIds)32000, 9000, new byte[] { 9, 8, 7 }),
        }.SelectMany(b => b).ToArray();

        /// <summary>
        /// The lines for each record, in order; trailing spaces are part of the expected text. The
        /// string is split at its line break, with the second line indented four spaces. The
        /// unnamed id prints as its number, with the same hex dump as BINARY.
        /// </summary>
        static readonly string[][] Printed = {
            new[] { "TIME 1700000000" },
            new[] { "Hello {trace} ", "    second line " },
            new[] { "BINARY (len 6) ", "    0000 : 01 02 03 04 41 42  : ....AB " },
            new[] { "LOST 255" },
            new[] { "32000 (len 3) ", "    0000 : 09 08 07  : ... " },
        };

        // TraceMain as the host creates it and WrapperMain.Init starts it.
        static TraceMain NewTraceMain()
        {
            // The storage is static and kept once set, so only the first call creates it.
            if (WrapperMain.m_AppStorage == null)
                WrapperMain.m_AppStorage = new WinUtils.WinAppStorage("Tests.exe", "v1", "1.0", "CONTOSO", "Contoso IP Audio", "Tests", AppStorageType.WorkingDir, AppStorageType.WorkingDir);
            TraceMain tm = new TraceMain();
            // Every instance uses the same settings file, which is how settings saved by one
            // instance reach the next.
            tm.IniFileName = "TraceMain.xml";
            tm.Init();
            return tm;
        }

        static string File(string name, byte[] data)
        {
            Directory.CreateDirectory(Dir);
            string path = Path.Combine(Dir, name);
            System.IO.File.WriteAllBytes(path, data);
            return path;
        }

        static List<string[]> Print(TraceMain tm)
        {
            List<string[]> res = new List<string[]>();
            foreach (TraceRecordBase rec in tm.Records)
            {
                // PrintRecord leaves the record's text in Lines, which is read right after each
                // call.
                tm.PrintRecord(rec, true, false);
                res.Add(tm.Lines);
            }
            return res;
        }

        [Fact]
        public void Trace_file_loads_and_prints_its_records()
        {
            TraceMain tm = NewTraceMain();
            tm.OfflineLogFromFile(new OpenFileDialog { FileName = File("load.bin", Trace) });

            Assert.Equal(Printed, Print(tm));
            // Time from start is the tick itself, so 8000 ms prints as 00:00:08.000. The TIME
            // record says its 5000 ms tick is 1700000000 seconds after 1970. The LOST record at
            // 8000 ms is therefore at 1700000000 - 5 + 8 seconds, shown in local time.
            Assert.Equal("00:00:08.000", tm.PrintRecordTime(tm.Records[3], TracePrintTimeFormat.TimeFromStart));
            DateTime at = new DateTime(1970, 1, 1).AddSeconds(1700000000 - 5 + 8).ToLocalTime();
            Assert.Equal(at.ToString("dd.MM.yyyy HH:mm:ss") + ".000", tm.PrintRecordTime(tm.Records[3], TracePrintTimeFormat.DateDayTime));
            tm.PrintRecord(tm.Records[1], false, true);
            // Printing with the other flags collects addresses. All records use core 0, so one
            // core id is listed.
            Assert.Equal(1, tm.Address[(int)KerDefinesTraceAddresses.CoreId].Count);
        }

        [Fact]
        public void Appended_and_saved_trace_reads_back_to_the_same_lines()
        {
            TraceMain tm = NewTraceMain();
            tm.OfflineLogFromFile(new OpenFileDialog { FileName = File("first.bin", Trace) });
            // The appended file holds one LOG record whose body is A plus a closing zero, printed
            // as an extra last record.
            tm.AppendLogFromFile(new OpenFileDialog { FileName = File("second.bin", Rec(KerDefinesTraceIds.LOG, 100, new byte[] { 0x41, 0 })) });
            Assert.Equal(Printed.Concat(new[] { new[] { "A " } }), Print(tm));

            string saved = Path.Combine(Dir, "saved.bin");
            tm.SaveLogToFile(new SaveFileDialog { FileName = saved });
            TraceMain back = NewTraceMain();
            back.OfflineLogFromFile(new OpenFileDialog { FileName = saved });
            // Only the last records of the reloaded log are compared, as many as the original has,
            // so any records the reload puts before them are ignored.
            Assert.Equal(Print(tm), Print(back).Skip(back.Records.Count - tm.Records.Count));
        }

        [Theory]
        [InlineData(2)]   // inside a record head
        [InlineData(30)]  // inside a record body
        public void Online_chunks_give_the_records_of_the_file(int split)
        {
            TraceMain tm = NewTraceMain();
            // Split 2 cuts the first record's head. Split 30 falls 2 bytes into the STRING body,
            // which starts at offset 28. In both cases a record cut by a chunk must be joined with
            // the rest from the next chunk.
            tm.OnlineTrace(Trace.Take(split).ToArray(), split);
            byte[] rest = Trace.Skip(split).Concat(new byte[10]).ToArray();
            // Ten zero bytes pad the buffer, but the count leaves them out, so only the given
            // count is read.
            tm.OnlineTrace(rest, rest.Length - 10);
            Assert.Equal(Printed, Print(tm));
        }

        [Fact]
        public void Number_format_is_saved_and_applied()
        {
            TraceMain tm = NewTraceMain();
            tm.Preferences.m_NumFormat = TraceNumFormat.ForceHex;
            tm.SaveSettings();
            try
            {
                TraceMain loaded = NewTraceMain();
                loaded.OnlineTrace(Trace, Trace.Length);
                loaded.PrintRecord(loaded.Records[3], true, false);
                // 255 prints as 0xff once a new instance has loaded ForceHex.
                Assert.Equal(new[] { "LOST 0xff" }, loaded.Lines);
            }
            finally
            {
                // Restores the default so other tests get their expected output, such as LOST 255.
                tm.Preferences.m_NumFormat = TraceNumFormat.DontChange;
                tm.SaveSettings();
            }
        }

        [Fact]
        public void Online_records_are_saved_to_disk_only_while_saving_is_on()
        {
            string dir = Path.Combine(Dir, "online" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, "trace0000.bin");
            TraceMain tm = NewTraceMain();
            string defaultDir = tm.Preferences.m_FileDirectory;
            tm.Preferences.m_FileDirectory = dir;
            tm.Preferences.m_SaveToBin = true;
            tm.SaveSettings();
            try
            {
                tm.OnlineTrace(Trace, Trace.Length);
                tm.Preferences.m_SaveToBin = false;
                tm.SaveSettings();
                // The file's length after the first batch, which was fed while saving was on.
                long saved = new FileInfo(file).Length;
                tm.OnlineTrace(Trace, Trace.Length);
                tm.Preferences.m_SaveToBin = true;
                tm.SaveSettings();
                Assert.True(new FileInfo(file).Length > saved);   // writing starts again
            }
            finally
            {
                tm.Preferences.m_SaveToBin = false;
                tm.Preferences.m_FileDirectory = defaultDir;
                tm.SaveSettings();
            }
            TraceMain back = NewTraceMain();
            back.OfflineLogFromFile(new OpenFileDialog { FileName = file });
            // The read-back holds the STRING record only once, so the batch fed while saving was
            // off did not reach the file.
            Assert.Equal(1, Print(back).Count(l => l[0] == "Hello {trace} "));
        }

        [Theory]
        [InlineData(TracePrintTimeFormat.Counter, "[0038CEFC]", "0038CEFC")]
        [InlineData(TracePrintTimeFormat.TimeFromStart, "01:02:03.004", "01:02:03.004")]
        [InlineData(TracePrintTimeFormat.DateDayTime, "14.11.2023 23:15:23.004", "14.11.2023 23:15:23.004")]
        public void Trace_time_formats_and_parses_back(TracePrintTimeFormat format, string text, string typed)
        {
            DateTime start = new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Local);
            // 3723004 ms is 1 h 2 min 3 s 4 ms. Counter prints it as eight hex digits in brackets
            // (0x0038CEFC = 3723004) and TimeFromStart as 01:02:03.004. DateDayTime adds it to the
            // start time: 22:13:20 + 01:02:03.004 = 23:15:23.004. Parsing the typed text against
            // the same start returns the tick; the counter is typed without brackets.
            Assert.Equal(text, TraceTimePrint.FormatTraceTime(3723004, start, format));
            Assert.Equal(3723004u, TraceTimePrint.ParseTraceTime(typed, start, format));
        }

        [Fact]
        public void Message_record_prints_its_head_and_information_elements()
        {
            byte[] body = new byte[] { 4, 0, 2, 0, 7, 0, 0, 0, 9, 0, 0, 0 }
                .Concat(BitConverter.GetBytes((int)KerDefinesIEs.IE_ZSTR)).Concat(BitConverter.GetBytes(4)).Concat(new byte[] { 0x61, 0x62, 0x63, 0 })
                .Concat(BitConverter.GetBytes((int)KerDefinesIEs.IE_DEBUG)).Concat(BitConverter.GetBytes(2)).Concat(new byte[] { 5, 6 }).ToArray();
            byte[] rec = Rec(KerDefinesTraceIds.MSGB_MNG_MESS, 0, body);
            TraceMain tm = NewTraceMain();
            tm.OnlineTrace(rec, rec.Length);
            tm.PrintRecord(tm.Records[0], true, false);
            // The body is the message head bytes followed by two information elements, each an int
            // id, an int length and that many data bytes. The head gives the first line and each
            // element gets its own indented line. IE_DEBUG's data is dumped on a further indented
            // line that ends with the closing parenthesis.
            Assert.Equal(new[] { "Msg ( 7 -> 9 ) : CONNECT_IND  ", "    IE_ZSTR (abc)", "    IE_DEBUG (", "        0000 : 05 06  : .. )" }, tm.Lines);
        }

        [Fact]
        public void Dump_shows_head_and_tail_of_long_data()
        {
            TracePrintDump dump = new TracePrintDump(null, 16, 16, 16);
            // 64 bytes make four rows of 16. With these settings only the first and last rows
            // show, and ... stands for the rows between them.
            List<string> lines = dump.Dump(Enumerable.Range(0, 64).Select(i => (byte)i).ToArray());
            Assert.Equal(new[] {
                "0000 : 00 01 02 03 04 05 06 07 08 09 0a 0b 0c 0d 0e 0f  : ................",
                " ... ",
                "0030 : 30 31 32 33 34 35 36 37 38 39 3a 3b 3c 3d 3e 3f  : 0123456789:;<=>?" }, lines);
        }
    }
}
