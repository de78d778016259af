using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Utils
{
    /// <summary>
    /// Opaque capture handle of the packet-capture library (WinPcap's wpcap.dll; libpcap
    /// elsewhere, mapped in the program's config file).
    /// </summary>
    public struct pcap
    {
    }

    /// <summary>
    /// Header that the capture library puts before each packet; the time stamp is two C longs.
    /// </summary>
    public struct pcap_pkthdr
    {
        public IntPtr tv_sec;
        public IntPtr tv_usec;
        public uint caplen;
        public uint len;
    }

    /// <summary>
    /// One capture device in the list that pcap_findalldevs returns.
    /// </summary>
    public struct pcap_if
    {
        public IntPtr next;
        public IntPtr name;
        public IntPtr description;
        public IntPtr addresses;
        public uint flags;
    }

    /// <summary>
    /// One address of a capture device; each field points to a sockaddr or is null.
    /// </summary>
    public struct pcap_addr
    {
        public IntPtr next;
        public IntPtr addr;
        public IntPtr netmask;
        public IntPtr broadaddr;
        public IntPtr dstaddr;
    }

    public unsafe class Utils
    {
        /// <summary>
        /// Codes that Filtru returns; 0 is success.
        /// </summary>
        public enum ErrorCodes
        {
            ERROR_NOERROR = 0,
            ERROR_CREATE_INTERFACE,
            ERROR_BIND_INTERFACE,
            ERROR_ADD_FILTER,
            ERROR_REMOVE_FILTER,
            ERROR_UNBIND_INTERFACE,
            ERROR_DELETE_INTERFACE
        }

        /// <summary>
        /// Protocol numbers as the Windows packet filter takes them; 0 matches any protocol.
        /// </summary>
        public enum Protocol
        {
            PROTOCOL_ANY = 0,
            PROTOCOL_ICMP = 1
        }

        [DllImport("wpcap.dll", CharSet = CharSet.Ansi)]
        public static extern int pcap_findalldevs(out IntPtr alldevs, StringBuilder errbuf);

        [DllImport("wpcap.dll")]
        public static extern void pcap_freealldevs(IntPtr alldevs);

        [DllImport("wpcap.dll", CharSet = CharSet.Ansi)]
        public static extern pcap* pcap_open_live(string device, int snaplen, int promisc, int to_ms, StringBuilder errbuf);

        [DllImport("wpcap.dll")]
        public static extern int pcap_next_ex(pcap* p, pcap_pkthdr** pkt_header, byte** pkt_data);

        [DllImport("wpcap.dll", CharSet = CharSet.Ansi)]
        public static extern int pcap_setnonblock(pcap* p, int nonblock, StringBuilder errbuf);

        [DllImport("wpcap.dll")]
        public static extern void pcap_close(pcap* p);
    }
}
