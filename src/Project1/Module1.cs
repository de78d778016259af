/*
 * Lists the pcap capture devices and reads each one's first IPv4 address, mask and broadcast out
 * of the raw socket address structures. It also declares the iphlpapi.dll packet filter functions
 * and the descriptor they take. nume_interfete walks pcap's linked list of devices and, inside
 * each device, its linked list of addresses. It copies everything it needs into managed hashtables
 * before it frees the native list, so no native pointer outlives the call. ipv4 is its helper that
 * turns one sockaddr pointer into dotted text.
 */
using System;
using System.Text;
using System.Collections;
using System.Net;
using System.Runtime.InteropServices;
using Utils;

namespace Project1
{
    /// <summary>
    /// Every member is static, so callers use the class without creating an instance.
    /// </summary>
    public class Module1
    {
        /// <summary>
        /// Filter descriptor of the Windows packet filter; the addresses and masks point to four
        /// bytes each in network order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PF_FILTER_DESCRIPTOR
        {
            public uint dwFilterFlags;
            public uint dwRule;
            public int pfatType;
            public IntPtr SrcAddr;
            public IntPtr SrcMask;
            public IntPtr DstAddr;
            public IntPtr DstMask;
            public uint dwProtocol;
            public uint fLateBound;
            public ushort wSrcPort;
            public ushort wDstPort;
            public ushort wSrcPortHighRange;
            public ushort wDstPortHighRange;
        }

        [DllImport("iphlpapi.dll")]
        public static extern uint PfCreateInterface(uint dwName, int inAction, int outAction, bool bUseLog, bool bMustBeUnique, IntPtr ppInterface);

        [DllImport("iphlpapi.dll")]
        public static extern uint PfBindInterfaceToIPAddress(int pInterface, int pfatLinkType, byte[] IPAddr);

        [DllImport("iphlpapi.dll")]
        public static extern uint PfAddFiltersToInterface(int ih, uint cInFilters, ref PF_FILTER_DESCRIPTOR pfiltIn, uint cOutFilters, ref PF_FILTER_DESCRIPTOR pfiltOut, IntPtr pfHandle);

        [DllImport("iphlpapi.dll")]
        public static extern uint PfRemoveFiltersFromInterface(int ih, uint cInFilters, ref PF_FILTER_DESCRIPTOR pfiltIn, uint cOutFilters, ref PF_FILTER_DESCRIPTOR pfiltOut);

        [DllImport("iphlpapi.dll")]
        public static extern uint PfUnBindInterface(int pInterface);

        [DllImport("iphlpapi.dll")]
        public static extern uint PfDeleteInterface(int pInterface);

        /// <summary>
        /// The capture devices keyed by the name that pcap_open_live takes; each value holds the
        /// device's description, loopback flag and its IPv4 address, mask and broadcast. A device
        /// with no IPv4 address keeps "Adresa" null.
        /// </summary>
        public static Hashtable nume_interfete()
        {
            Hashtable interfete = new Hashtable();
            IntPtr toate;
            StringBuilder eroare = new StringBuilder(256);

            // If pcap reports an error, its message in the buffer is dropped and the empty table
            // comes back, the same result a machine with no devices would give.
            if (Utils.Utils.pcap_findalldevs(out toate, eroare) == -1)
                return interfete;

            // The loop advances at its end through the next pointer, which is read from the
            // marshalled copy of the current node.
            for (IntPtr p = toate; p != IntPtr.Zero; )
            {
                // PtrToStructure copies the native node, but its string and address fields still
                // point into pcap's list, so they must be read before the list is freed.
                pcap_if dispozitiv = (pcap_if)Marshal.PtrToStructure(p, typeof(pcap_if));
                Hashtable info = new Hashtable();
                info["Descriere"] = Marshal.PtrToStringAnsi(dispozitiv.description);
                // Only bit 0 of the flags is tested; any other bits leave the value at "nu".
                info["Loopback"] = (dispozitiv.flags & 1) != 0 ? "da" : "nu";

                // The inner loop stops at the first IPv4 address, so a device with several keeps
                // only the first, and one with none gets no address keys at all.
                for (IntPtr a = dispozitiv.addresses; a != IntPtr.Zero; )
                {
                    pcap_addr adresa = (pcap_addr)Marshal.PtrToStructure(a, typeof(pcap_addr));
                    // sockaddr_in: the family in the first two bytes (AF_INET = 2), the address
                    // at offset 4.
                    if (adresa.addr != IntPtr.Zero && Marshal.ReadInt16(adresa.addr) == 2)
                    {
                        info["Tip adresa"] = "AF_INET";
                        info["Adresa"] = ipv4(adresa.addr);
                        info["Masca"] = ipv4(adresa.netmask);
                        info["Broadcast"] = ipv4(adresa.broadaddr);
                        break;
                    }
                    a = adresa.next;
                }
                // The indexer overwrites, so a repeated device name would keep the info of the
                // later device.
                interfete[Marshal.PtrToStringAnsi(dispozitiv.name)] = info;
                p = dispozitiv.next;
            }
            // The list is freed only after every string and address has been copied out; the early
            // return above frees nothing.
            Utils.Utils.pcap_freealldevs(toate);
            return interfete;
        }

        private static string ipv4(IntPtr sockaddr)
        {
            if (sockaddr == IntPtr.Zero)
                return null;
            byte[] octeti = new byte[4];
            Marshal.Copy(sockaddr + 4, octeti, 0, 4);
            return new IPAddress(octeti).ToString();
        }
    }
}
