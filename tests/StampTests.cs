using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace GID.Tests
{
    public class StampTests
    {
        // Runs the built GID.exe under mono from a fresh folder, fed with str_Data (or, when it is
        // null, with a data file that does not exist), and returns the .stmp files it wrote there.
        static Dictionary<string, string> Run(string str_Data)
        {
            // The folder above the test output is taken as the build configuration, so the tests
            // pick up the program built in the same configuration.
            string str_Build = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "src", "bin",
                new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net48");
            string str_Dir = Directory.CreateTempSubdirectory("gid").FullName;
            File.Copy(Path.Combine(str_Build, "GID.exe"), Path.Combine(str_Dir, "GID.exe"));
            File.Copy(Path.Combine(str_Build, "System.Management.dll"), Path.Combine(str_Dir, "System.Management.dll"));
            string str_DataFile = Path.Combine(str_Dir, "wmi.txt");
            if (str_Data != null)
            {
                File.WriteAllText(str_DataFile, str_Data);
            }
            ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(str_Dir, "GID.exe"));
            // The working directory is the temp root, not str_Dir, so finding the .stmp files in
            // str_Dir shows they are written beside the exe.
            info.WorkingDirectory = Path.GetTempPath();
            info.Environment["MONO_IOMAP"] = "all";
            // When str_Data is null the path is still passed but no file exists there.
            info.Environment["WMI_DATA"] = str_DataFile;
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                // A missing or partial data file must still end with exit code 0.
                Assert.Equal(0, process.ExitCode);
            }
            Dictionary<string, string> files = Directory.GetFiles(str_Dir, "*.stmp")
                .ToDictionary(Path.GetFileName, File.ReadAllText);
            Directory.Delete(str_Dir, true);
            return files;
        }

        // The three letters that Main's comment describes, for today.
        static string DayCode()
        {
            int n_month = DateTime.Now.Month;
            int n_day = DateTime.Now.Day;
            // Example for 5 March: (9+20)%26=3, (3+10)%26=13 and (21+15)%26=10 give "DNK".
            return new string(new[]
            {
                (char)('A' + (n_month * 3 + n_day * 4) % 26),
                (char)('A' + (n_month + n_day * 2) % 26),
                (char)('A' + (n_month * 7 + n_day * 3) % 26),
            });
        }

        static void AssertStamps(Dictionary<string, string> files, params string[] values)
        {
            Dictionary<string, string> expected = new Dictionary<string, string>();
            for (int n_i = 0; n_i < values.Length; n_i++)
            {
                // Name is day code, index and value, e.g. "DNK0BFEBFBFF000906EA.stmp"; an empty
                // value gives "DNK0.stmp".
                expected[DayCode() + n_i + values[n_i] + ".stmp"] = values[n_i];
            }
            // Sorting by key makes the check independent of enumeration order, and extra or
            // missing files both fail.
            Assert.Equal(expected.OrderBy(p => p.Key), files.OrderBy(p => p.Key));
        }

        [Fact]
        public void WritesFiveCleanedStampsForProcessorAndDrivesZeroAndOne()
        {
            Dictionary<string, string> files = Run(
                "[Win32_Processor]\n" +
                "DeviceID=CPU0\n" +
                "ProcessorId=BFEB FBFF-0009.06EA\n" +
                "[Win32_DiskDrive]\n" +
                "DeviceID=\\\\.\\PHYSICALDRIVE1\n" +
                "Model=WDC WD10EZEX-08WN4A0\n" +
                "SerialNumber=WD-WCC6Y0_AB:CD\n" +
                "[Win32_DiskDrive]\n" +
                "DeviceID=\\\\.\\PHYSICALDRIVE0\n" +
                "Model=Samsung SSD 870 EVO 500GB\n" +
                "SerialNumber=S6P<Y>N|X/0*T\"1?2\\34\n" +
                "[Win32_DiskDrive]\n" +
                "DeviceID=\\\\.\\PHYSICALDRIVE2\n" +
                "Model=Spare Disk\n" +
                "SerialNumber=ZZ99\n");

            // Drives come in DeviceID order, not data order; PHYSICALDRIVE2 is not stamped, and
            // spaces and punctuation are dropped.
            AssertStamps(files, "BFEBFBFF000906EA", "SamsungSSD870EVO500GB", "S6PYNX0T1234",
                "WDCWD10EZEX08WN4A0", "WDWCC6Y0ABCD");
        }

        [Fact]
        public void MissingDataOrPropertyLeavesValuesEmpty()
        {
            AssertStamps(Run(null), "", "", "", "", "");

            Dictionary<string, string> files = Run(
                "[Win32_DiskDrive]\n" +
                "DeviceID=\\\\.\\PHYSICALDRIVE0\n" +
                "Model=Samsung SSD\n" +
                "[Win32_DiskDrive]\n" +
                "DeviceID=\\\\.\\PHYSICALDRIVE1\n" +
                "Model=WDC\n" +
                "SerialNumber=WD1\n");
            // Drive 0 lacking SerialNumber leaves drive 1's values empty too.
            AssertStamps(files, "", "SamsungSSD", "", "", "");

            files = Run(
                "[Win32_DiskDrive]\n" +
                "DeviceID=\\\\.\\PHYSICALDRIVE0\n" +
                "Model=Samsung SSD\n" +
                "SerialNumber\n" +
                "[Win32_DiskDrive]\n" +
                "DeviceID=\\\\.\\PHYSICALDRIVE1\n" +
                "Model\n" +
                "SerialNumber=WD1\n");
            // A key without '=' empties only that one value.
            AssertStamps(files, "", "SamsungSSD", "", "", "WD1");
        }
    }
}
