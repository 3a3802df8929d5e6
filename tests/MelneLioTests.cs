/*
 * Tests call the library's static members directly: the response list and sort table loaders,
 * registry settings, trace numbers, tag lookup in request strings and the native driver wrappers.
 * Several tests change shared state: files beside the assembly, DCCAPI.mstrPath and values under
 * the current user's registry key. None of them restores mstrPath or the registry afterwards.
 */
using System;
using System.IO;
using MelneLio;
using Microsoft.Win32;
using Xunit;

namespace Aldeto.Tests
{
    public class MelneLioTests
    {
        [Fact]
        public void ResponseListAndSortTableLoadFromDataFolder()
        {
            // errors.ini beside the assembly is loaded when DCCAPI is first used
            string assemblyDir = Path.GetDirectoryName(typeof(AldetoLibrary).Assembly.Location);
            // The file must exist before DCCAPI is first touched, because its static constructor
            // loads the list only once; each line is a message, a comma, then its index.
            File.WriteAllText(Path.Combine(assemblyDir, "errors.ini"), "Declined,51\n");
            try
            {
                Assert.Equal("Declined", DCCAPI.arrErrorList[51]);
            }
            finally
            {
                File.Delete(Path.Combine(assemblyDir, "errors.ini"));
            }

            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Pointing mstrPath at a new, empty folder leaves no sort table file, and
            // SortTblLoader reports that as "error".
            DCCAPI.mstrPath = dir;
            Assert.Equal("error", Utility.SortTblLoader());

            // Index 2 appears twice, and the later line, Refer, is expected to win.
            File.WriteAllText(Path.Combine(dir, "errors.ini"), "Approved,0\nCall Issuer,2\nRefer,2\n");
            Utility.errLoader();
            Assert.Equal("Approved", DCCAPI.arrErrorList[0]);
            Assert.Equal("Refer", DCCAPI.arrErrorList[2]);

            File.WriteAllText(Path.Combine(dir, "szSortTable.txt"), "AB\nCD\n");
            // The two lines come back joined, with no line breaks between them.
            Assert.Equal("ABCD", Utility.SortTblLoader());
        }

        [Fact]
        public void RegistrySettingsRoundTrip()
        {
            // The key is created before the set calls and is never deleted, so COM3 and the CVV
            // flag stay in the current user's registry after the run.
            Registry.CurrentUser.CreateSubKey("Software\\MelneLio").Close();
            AldetoLibrary.SetRegistryKey(AldetoLibrary.REG_PW_COM, "COM3");
            AldetoLibrary.SetRegistryKey(AldetoLibrary.REG_ALLOW_CVV, "1");

            Assert.Equal("COM3", AldetoLibrary.GetRegistryKeyStr(AldetoLibrary.REG_PW_COM));
            Assert.True(AldetoLibrary.GetRegistryKey(AldetoLibrary.REG_ALLOW_CVV));
            // A value that does not exist reads as false.
            Assert.False(AldetoLibrary.GetRegistryKey("noSuchValue"));
        }

        [Fact]
        public void TraceNumberIsTenDigitsEndingInSequence()
        {
            // The trace is ten digits: a 9, seven more digits, then the sequence padded to two
            // digits, so 7 gives 07 and 100 keeps only its last two digits, 00.
            string trace = AldetoLibrary.GenerateAldetoTraceNumber(7);
            Assert.Matches("^9[0-9]{7}07$", trace);
            Assert.EndsWith("00", AldetoLibrary.GenerateAldetoTraceNumber(100));
        }

        [Fact]
        public void GetXmlValueReadsTagOrGivesEmpty()
        {
            Assert.Equal("12.50", AldetoLibrary.GetXmlValue("<AMOUNT>12.50</AMOUNT><URL>2</URL>", "AMOUNT"));
            Assert.Equal("", AldetoLibrary.GetXmlValue("<AMOUNT>12.50</AMOUNT>", "INVOICE"));
        }

        [Fact]
        public void NativeDriverCallsReachTheirStandIns()
        {
            Assert.Equal("ProcessOnDemand:<AMOUNT>1.00</AMOUNT>", AldetoLibrary.Ext_Ingenico_ProcessOnDemand("<AMOUNT>1.00</AMOUNT>"));
            Assert.Equal("ProcessCardRead:swipe", AldetoLibrary.Ext_Ingenico_ProcessCardRead("swipe"));
            Assert.Equal("PwCustom:beep", AldetoLibrary.Ext_Ingenico_PwCustom("beep"));
            AldetoLibrary.Ext_CitrixVCCom_Service_Run("start");
        }
    }
}
