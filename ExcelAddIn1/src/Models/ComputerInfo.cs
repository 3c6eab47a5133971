/*
 * Gathers processor, disk, memory and system details through WMI on a background task so the
 * caller is not held up. Each property gets the values of one WMI property over all matching
 * instances, joined by commas, or an empty string if that query fails. Readers should wait until
 * InitState is true before using the values, since they are filled in one by one.
 */
using System;
using System.Linq;
using System.Management;
using System.Threading.Tasks;

namespace ExcelAddIn1.Models
{
    /// <summary>
    /// 本机信息，供账号校验使用
    /// </summary>
    public class ComputerInfo
    {
        public string CPUNumber { get; set; }
        public string HardDiskNumber { get; set; }
        public string MemoryNumber { get; set; }
        public string MachineName { get; set; }
        public string OSInfo { get; set; }
        public string MemoryInfo { get; set; }
        public string CpuInfo { get; set; }
        public string DiskInfo { get; set; }

        /// <summary>
        /// Set once every value has been read, also where WMI fails.
        /// </summary>
        public bool InitState { get; set; }

        public void InitComputerAsync()
        {
            // The task is neither returned nor awaited, so polling InitState is the only way to
            // learn it has ended.
            Task.Run(() =>
            {
                try
                {
                    CPUNumber = Read("Win32_Processor", "ProcessorId");
                    HardDiskNumber = Read("Win32_DiskDrive", "SerialNumber");
                    MemoryNumber = Read("Win32_PhysicalMemory", "SerialNumber");
                    MachineName = Environment.MachineName;
                    OSInfo = Read("Win32_OperatingSystem", "Caption");
                    MemoryInfo = Read("Win32_ComputerSystem", "TotalPhysicalMemory");
                    CpuInfo = Read("Win32_Processor", "Name");
                    DiskInfo = Read("Win32_DiskDrive", "Model");
                }
                finally
                {
                    InitState = true;
                }
            });
        }

        private static string Read(string wmiClass, string property)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher($"SELECT {property} FROM {wmiClass}"))
                {
                    // Two disks whose serials read "A " and "B" give "A,B"; an instance with a
                    // null value adds an empty item, as in "A,,B".
                    return string.Join(",", searcher.Get().Cast<ManagementObject>().Select(m => m[property]?.ToString()?.Trim()));
                }
            }
            catch (Exception)
            {
                // Any error in the query or the read is swallowed here, so one failing class never
                // stops the others.
                return string.Empty;
            }
        }
    }
}
