// Stand-in for SharpPcap 4's WinPcap classes (WinPcapDeviceList, WinPcapDevice, DeviceMode), which
// SharpPcap 6.3.1 no longer has. Only the members QuaviZa calls; each hands on to SharpPcap 6.3.1's
// LibPcap classes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using SharpPcap.LibPcap;

namespace SharpPcap
{
    public enum DeviceMode
    {
        Normal = 0,
        Promiscuous = 1
    }
}

namespace SharpPcap.WinPcap
{
    /// <summary>One shared list of the capture devices; Refresh reads them again.</summary>
    public class WinPcapDeviceList : ReadOnlyCollection<WinPcapDevice>
    {
        private static WinPcapDeviceList instance;

        public static WinPcapDeviceList Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WinPcapDeviceList();
                }
                return instance;
            }
        }

        private WinPcapDeviceList() : base(new List<WinPcapDevice>())
        {
            Refresh();
        }

        public void Refresh()
        {
            Items.Clear();
            foreach (PcapInterface pcapInterface in PcapInterface.GetAllPcapInterfaces())
            {
                Items.Add(new WinPcapDevice(pcapInterface));
            }
        }
    }

    public class WinPcapDevice : LibPcapLiveDevice
    {
        private int readTimeoutMilliseconds;

        public WinPcapDevice(PcapInterface pcapInterface) : base(pcapInterface)
        {
        }

        public void Open(DeviceMode mode, int read_timeout)
        {
            readTimeoutMilliseconds = read_timeout;
            Open(new DeviceConfiguration
            {
                Mode = mode == DeviceMode.Promiscuous ? DeviceModes.Promiscuous : DeviceModes.None,
                ReadTimeout = read_timeout,
                // hands each packet on when it arrives, not when libpcap's buffer block times out
                Immediate = true
            });
            // SharpPcap's GetNextPacket takes an interrupted poll (a signal, such as a child
            // process ending) for a ready packet and then waits in pcap_next_ex, which in
            // immediate mode returns only with a packet; non-blocking, it returns at once.
            NonBlockingMode = true;
        }

        public void SendPacket(byte[] p)
        {
            SendPacket(new ReadOnlySpan<byte>(p));
        }

        /// <summary>
        /// Waits up to the read timeout given to Open, as WinPcap did, and returns null when no
        /// packet arrived in it (SharpPcap 6.3.1 gives up after 500 ms whatever the timeout).
        /// </summary>
        public RawCapture GetNextPacket()
        {
            Stopwatch waited = Stopwatch.StartNew();
            do
            {
                PacketCapture capture;
                if (GetNextPacket(out capture) == GetPacketStatus.PacketRead)
                {
                    return capture.GetPacket();
                }
            } while (waited.ElapsedMilliseconds < readTimeoutMilliseconds);
            return null;
        }
    }
}
