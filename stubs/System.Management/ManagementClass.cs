// A stand-in for Windows' WMI, which this machine does not have. It holds only what src/Program.cs
// calls. The instances come from the text file that the environment variable WMI_DATA names: a line
// [ClassName] opens an instance of that class, and each Name=Value line under it is one of its
// properties, the value being the rest of the line after the first '='. A line that is only a Name is
// a property with no value (null), as WMI gives for one that the instance leaves unset.
using System;
using System.Collections.Generic;
namespace System.Management
{
    public class ManagementClass
    {
        string m_str_ClassName;
        public ManagementClass(string str_ClassName)
        {
            m_str_ClassName = str_ClassName;
        }
        // Throws when WMI_DATA is unset or names no file.
        public ManagementObjectCollection GetInstances()
        {
            ManagementObjectCollection moc = new ManagementObjectCollection();
            ManagementObject mo = null;
            foreach (string str_Line in System.IO.File.ReadAllLines(Environment.GetEnvironmentVariable("WMI_DATA")))
            {
                int n_index = str_Line.IndexOf('=');
                if (str_Line.StartsWith("[") && str_Line.EndsWith("]"))
                {
                    mo = new ManagementObject(str_Line.Substring(1, str_Line.Length - 2));
                    if (mo.m_str_ClassName == m_str_ClassName)
                    {
                        moc.Add(mo);
                    }
                }
                else if (mo != null && n_index > 0)
                {
                    mo.Properties[str_Line.Substring(0, n_index)] = new PropertyData { Value = str_Line.Substring(n_index + 1) };
                }
                else if (mo != null && n_index < 0 && str_Line != "")
                {
                    mo.Properties[str_Line] = new PropertyData();
                }
            }
            return moc;
        }
    }
    public class ManagementObjectCollection : List<ManagementObject>
    {
    }
    public class ManagementObject
    {
        public string m_str_ClassName;
        // Asking for a property that the instance does not have throws, as WMI does.
        public Dictionary<string, PropertyData> Properties = new Dictionary<string, PropertyData>();
        public ManagementObject(string str_ClassName)
        {
            m_str_ClassName = str_ClassName;
        }
        // The object's path, naming its class and its DeviceID.
        public override string ToString()
        {
            return m_str_ClassName + ".DeviceID=\"" + Properties["DeviceID"].Value + "\"";
        }
    }
    public class PropertyData
    {
        public object Value;
    }
}
