/*
 * Drives a packet filter interface through Module1's Pf* functions. deschide creates the interface
 * and binds it to an IP address, adauga_filtru and scoate_filtru add or take off single filters,
 * and inchide unbinds and then deletes the interface. The interface handle sits in a small
 * unmanaged buffer that deschide allocates and every later call reads back with Marshal.ReadInt32,
 * so deschide has to run first. Results come back as Utils.Utils.ErrorCodes values cast to int.
 */
using System;
using Utils;
using System.Runtime.InteropServices;
using System.Net;
using Project1;


namespace Project1
{



    public class Filtru
    {

        /// <summary>
        /// Unmanaged buffer of IntPtr.Size bytes into which the native create call writes the
        /// handle; IntPtr.Zero until deschide allocates it.
        /// </summary>
        private IntPtr interface_handle;
        public Filtru()
        {
            this.interface_handle = IntPtr.Zero;
        }

        /// <summary>
        /// Creates a filter interface that forwards by default and binds it to the address.
        /// </summary>
        public int deschide(string adresa)
        {
            // Allocated only once, so calling deschide again reuses the buffer and overwrites the
            // stored handle.
            if (interface_handle == IntPtr.Zero)
                interface_handle = Marshal.AllocHGlobal(IntPtr.Size);

            if (Module1.PfCreateInterface(0, 0, 0, false, true, interface_handle) != 0)
                return (int)Utils.Utils.ErrorCodes.ERROR_CREATE_INTERFACE;

            // IPAddress.Parse throws FormatException on a malformed address; nothing here catches
            // it.
            if (Module1.PfBindInterfaceToIPAddress(Marshal.ReadInt32(interface_handle), 0, IPAddress.Parse(adresa).GetAddressBytes()) != 0)
                return (int)Utils.Utils.ErrorCodes.ERROR_BIND_INTERFACE;

            return (int)Utils.Utils.ErrorCodes.ERROR_NOERROR;
        }

        /// <summary>
        /// Any nonzero native status from filtreaza becomes ERROR_ADD_FILTER; scoate_filtru does
        /// the same with ERROR_REMOVE_FILTER.
        /// </summary>
        public int adauga_filtru(string sursa, string sursa_masca, string destinatie, string destinatie_masca, int sursa_port, int destinatie_port, int protocol, int directie)
        {
            if (filtreaza(true, sursa, sursa_masca, destinatie, destinatie_masca, sursa_port, destinatie_port, protocol, directie) != 0)
                return (int)Utils.Utils.ErrorCodes.ERROR_ADD_FILTER;
            return (int)Utils.Utils.ErrorCodes.ERROR_NOERROR;
        }

        public int scoate_filtru(string sursa, string sursa_masca, string destinatie, string destinatie_masca, int sursa_port, int destinatie_port, int protocol, int directie)
        {
            if (filtreaza(false, sursa, sursa_masca, destinatie, destinatie_masca, sursa_port, destinatie_port, protocol, directie) != 0)
                return (int)Utils.Utils.ErrorCodes.ERROR_REMOVE_FILTER;
            return (int)Utils.Utils.ErrorCodes.ERROR_NOERROR;
        }

        /// <summary>
        /// Adds or takes off one filter; directie 0 is inbound, 1 outbound and 2 both.
        /// </summary>
        private unsafe uint filtreaza(bool adauga, string sursa, string sursa_masca, string destinatie, string destinatie_masca, int sursa_port, int destinatie_port, int protocol, int directie)
        {
            // The two flags are the counts passed for each side: directie 0 gives 1 and 0, 1 gives
            // 0 and 1, 2 gives 1 and 1; any other value also gives 1 and 1.
            uint intrare = directie != 1 ? 1u : 0u;
            uint iesire = directie != 0 ? 1u : 0u;
            // fixed pins the four address byte arrays, so the raw pointers stored in the
            // descriptor stay valid for the native call inside this block.
            fixed (byte* s = IPAddress.Parse(sursa).GetAddressBytes(), sm = IPAddress.Parse(sursa_masca).GetAddressBytes(),
                d = IPAddress.Parse(destinatie).GetAddressBytes(), dm = IPAddress.Parse(destinatie_masca).GetAddressBytes())
            {
                Module1.PF_FILTER_DESCRIPTOR f = new Module1.PF_FILTER_DESCRIPTOR();
                f.SrcAddr = (IntPtr)s;
                f.SrcMask = (IntPtr)sm;
                f.DstAddr = (IntPtr)d;
                f.DstMask = (IntPtr)dm;
                f.dwProtocol = (uint)protocol;
                // Low and high port are set equal, so each filter covers exactly one port, e.g. 80
                // gives the range 80 to 80; the ushort cast truncates values above 65535.
                f.wSrcPort = f.wSrcPortHighRange = (ushort)sursa_port;
                f.wDstPort = f.wDstPortHighRange = (ushort)destinatie_port;
                if (adauga)
                    return Module1.PfAddFiltersToInterface(Marshal.ReadInt32(interface_handle), intrare, ref f, iesire, ref f, IntPtr.Zero);
                return Module1.PfRemoveFiltersFromInterface(Marshal.ReadInt32(interface_handle), intrare, ref f, iesire, ref f);
            }
        }

        /// <summary>
        /// Unbinds, then deletes, and stops at the first failure, so a failed unbind leaves the
        /// interface undeleted; the handle buffer is not freed here.
        /// </summary>
        public int inchide()
        {
        if (Module1.PfUnBindInterface(Marshal.ReadInt32(interface_handle)) != 0)
             return (int)Utils.Utils.ErrorCodes.ERROR_UNBIND_INTERFACE;

        if (Module1.PfDeleteInterface(Marshal.ReadInt32(interface_handle)) != 0)
            return (int)Utils.Utils.ErrorCodes.ERROR_DELETE_INTERFACE;

         return (int)Utils.Utils.ErrorCodes.ERROR_NOERROR;
        }

        /// <summary>
        /// Frees the handle buffer if deschide allocated it; it does not unbind or delete the
        /// interface.
        /// </summary>
        protected void finalize()
        {


            if (this.interface_handle != IntPtr.Zero)
                Marshal.FreeHGlobal(this.interface_handle);
        }
    }
}
