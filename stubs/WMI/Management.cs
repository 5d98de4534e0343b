// Stand-in for System.Management (WMI), written for this project: Mono's System.Management only
// throws NotImplementedException. It answers the one query the pages make,
// Win32_NetworkAdapterConfiguration with IPEnabled and MacAddress, from the machine's real adapters.
using System.Collections;
using System.Net.NetworkInformation;

namespace System.Management
{
	public class ManagementObject
	{
		private readonly Hashtable properties = new Hashtable();
		public object this[string name] { get { return properties[name]; } }
		internal ManagementObject(NetworkInterface nic)
		{
			properties["IPEnabled"] = nic.OperationalStatus == OperationalStatus.Up && nic.GetIPProperties().UnicastAddresses.Count > 0 && nic.GetPhysicalAddress().GetAddressBytes().Length > 0;
			byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
			properties["MacAddress"] = mac.Length == 0 ? null : BitConverter.ToString(mac).Replace('-', ':');
		}
	}

	public class ManagementObjectCollection : ReadOnlyCollectionBase
	{
		internal ManagementObjectCollection(ICollection items) { InnerList.AddRange(items); }
	}

	public class ManagementClass
	{
		private readonly string path;
		public ManagementClass(string path) { this.path = path; }

		public ManagementObjectCollection GetInstances()
		{
			ArrayList found = new ArrayList();
			if (path == "Win32_NetworkAdapterConfiguration")
				foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
					if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback) found.Add(new ManagementObject(nic));
			return new ManagementObjectCollection(found);
		}
	}
}
