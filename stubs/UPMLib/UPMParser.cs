// Stand-in for UPMLib, the USB Type-C analyzer's library. The real one reads the analyzer
// hardware, which these machines lack; this one reads a capture recorded as a plain text file
// instead, one record a line, numbers separated by spaces:
//   V <time ns> <voltage mV> <current mA>                 a VBUS sample
//   F <group> <start ns> <EOP ns> <bit0 ns> <bit1 ns>     a captured PD frame
// It holds only the members that TypeC_Monitor calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace UPMLib
{
    public class PDPower
    {
        public UInt64 TimeLine;
        public UInt64 Voltage;
        public Int64 Current;
    }

    public class PDPackage
    {
        public ulong PackageStartTimelineTime;
        public ulong EOPTimeLineTime;
        public ulong bit0Duration;
        public ulong bit1Duration;
    }

    public class UPMParser
    {
        // List 0 exists from construction: the VBUS window and Statistic may read it before a
        // capture is loaded.
        public List<List<PDPower>> g_pdPowerList = new List<List<PDPower>> { new List<PDPower>() };
        public List<List<PDPackage>> g_pdPackageList = new List<List<PDPackage>> { new List<PDPackage>() };

        /// <summary>
        /// Replaces what was read before with the records of the capture file, in file order.
        /// A frame of group N makes sure groups 0 to N exist.
        /// </summary>
        public void LoadCapture(string path)
        {
            g_pdPowerList[0].Clear();
            g_pdPackageList.RemoveRange(1, g_pdPackageList.Count - 1);
            g_pdPackageList[0].Clear();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] field = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (field.Length == 0)
                    continue;
                if (field[0] == "V" && field.Length == 4)
                {
                    g_pdPowerList[0].Add(new PDPower { TimeLine = UInt64.Parse(field[1]), Voltage = UInt64.Parse(field[2]), Current = Int64.Parse(field[3]) });
                }
                else if (field[0] == "F" && field.Length == 6)
                {
                    int group = int.Parse(field[1]);
                    while (g_pdPackageList.Count <= group)
                        g_pdPackageList.Add(new List<PDPackage>());
                    g_pdPackageList[group].Add(new PDPackage { PackageStartTimelineTime = ulong.Parse(field[2]), EOPTimeLineTime = ulong.Parse(field[3]),
                                                               bit0Duration = ulong.Parse(field[4]), bit1Duration = ulong.Parse(field[5]) });
                }
                else
                {
                    throw new FormatException("Not a capture record: " + line);
                }
            }
        }
    }
}
