using System;
using System.Windows;
using System.Management;
namespace GID
{
    class Program
    {

        public static string m_str_CPU_ID = "";
        public static string m_str_Disk_Model1 = "";
        public static string m_str_Disk_ID1 = "";
        public static string m_str_Disk_Model2 = "";
        public static string m_str_Disk_ID2 = ""; 
        static void Main(string[] args)
        {
            // GetDiskID sets only the drives it finds, so an absent drive leaves its pair as an
            // empty string.
            m_str_CPU_ID = "";
            m_str_Disk_Model1 = "";
            m_str_Disk_ID1 = "";
            m_str_Disk_Model2 = "";
            m_str_Disk_ID2 = "";
            m_str_CPU_ID = GetCpuID();
            GetDiskID();

            // Cleaning runs after all reads because every value becomes part of a file name.
            m_str_CPU_ID = str_solve(m_str_CPU_ID);
            m_str_Disk_Model1 = str_solve(m_str_Disk_Model1);
            m_str_Disk_ID1 = str_solve(m_str_Disk_ID1);
            m_str_Disk_Model2 = str_solve(m_str_Disk_Model2);
            m_str_Disk_ID2 = str_solve(m_str_Disk_ID2);

            string str_Path = System.Windows.Forms.Application.StartupPath;
            int n_month = DateTime.Now.Month;
            int n_day = DateTime.Now.Day;
            string str_data = "";
            // Three letters A-Z from month and day. For 15 March: (9+60)%26=17 gives R,
            // (3+30)%26=7 gives H, (21+45)%26=14 gives O, so "RHO".
            int n_index = (n_month * 3 + n_day * 4) % 26;
            str_data += (char)(65 + n_index);
            n_index = (n_month + n_day * 2) % 26;
            str_data += (char)(65 + n_index);
            n_index = (n_month*7 + n_day*3) % 26;
            str_data += (char)(65 + n_index);
            // Each name is the date code, a digit 0-4 that tells the five values apart, then the
            // value itself. Even when a value is empty the digit keeps the names distinct.
            // FileMode.Create overwrites a file of the same name.
            string str_GID = str_Path + "\\" + str_data + "0" + m_str_CPU_ID + ".stmp";
            System.IO.FileStream myStream;
            System.IO.StreamWriter myWriter ;
            myStream = new System.IO.FileStream(str_GID, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
            myWriter = new System.IO.StreamWriter(myStream);
            myWriter.Write(m_str_CPU_ID);
            myWriter.Flush();
            myWriter.Close();
            myStream.Close();

            str_GID = str_Path + "\\" + str_data + "1" + m_str_Disk_Model1 + ".stmp";
            myStream = new System.IO.FileStream(str_GID, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
            myWriter = new System.IO.StreamWriter(myStream);
            myWriter.Write(m_str_Disk_Model1);
            myWriter.Flush();
            myWriter.Close();
            myStream.Close();

            str_GID = str_Path + "\\" + str_data + "2" + m_str_Disk_ID1 + ".stmp";
            myStream = new System.IO.FileStream(str_GID, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
            myWriter = new System.IO.StreamWriter(myStream);
            myWriter.Write(m_str_Disk_ID1);
            myWriter.Flush();
            myWriter.Close();
            myStream.Close();

            str_GID = str_Path + "\\" + str_data + "3" + m_str_Disk_Model2 + ".stmp";
            myStream = new System.IO.FileStream(str_GID, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
            myWriter = new System.IO.StreamWriter(myStream);
            myWriter.Write(m_str_Disk_Model2);
            myWriter.Flush();
            myWriter.Close();
            myStream.Close();

            str_GID = str_Path + "\\" + str_data + "4" + m_str_Disk_ID2 + ".stmp";
            myStream = new System.IO.FileStream(str_GID, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
            myWriter = new System.IO.StreamWriter(myStream);
            myWriter.Write(m_str_Disk_ID2);
            myWriter.Flush();
            myWriter.Close();
            myStream.Close();
        }
        //串处理
        static string str_solve(string str)
        {
            str = str.Replace(" ", string.Empty);
            str = str.Replace("<", string.Empty);
            str = str.Replace(">", string.Empty);
            str = str.Replace("\\", string.Empty);
            str = str.Replace("|", string.Empty);
            str = str.Replace("/", string.Empty);
            str = str.Replace("*", string.Empty);
            str = str.Replace("\"", string.Empty);
            str = str.Replace("?", string.Empty);
            str = str.Replace(":", string.Empty);
            str = str.Replace(".", string.Empty);
            str = str.Replace("_", string.Empty);
            str = str.Replace("-", string.Empty);
            return str;
        }
        static string GetCpuID()
        {
            try
            {
                //获取CPU序列号代码
                string cpuInfo = "";//cpu序列号
                // Returns an empty string when no processor is listed or any query step throws.
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();
                // With several processors, the last one's ProcessorId is kept.
                foreach (ManagementObject mo in moc)
                {
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                }
                moc = null;
                mc = null;
                return cpuInfo;
            }
            catch
            {
                return "";
            }
        }
        static void GetDiskID()
        {
            // Any exception ends the scan, and values set before it stay.
            try
            {
                //获取硬盘ID
                string HDid = "";
                ManagementClass mc = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    HDid = mo.ToString();
                    HDid.ToUpper();
                    // Drive 0 fills the first model and serial pair and drive 1 the second. Other
                    // drives are ignored.
                    if(HDid.Contains(@"PHYSICALDRIVE0"))
                    {
                        m_str_Disk_Model1 = (string)mo.Properties["Model"].Value ?? "";
                        m_str_Disk_ID1 = (string)mo.Properties["SerialNumber"].Value ?? "";
                    }
                    else if(HDid.Contains(@"PHYSICALDRIVE1")) 
                    {
                        m_str_Disk_Model2 = (string)mo.Properties["Model"].Value ?? "";
                        m_str_Disk_ID2 = (string)mo.Properties["SerialNumber"].Value ?? "";
                    }
                }
                moc = null;
                mc = null;
            }
            catch
            {
            }

        }
    }

}
