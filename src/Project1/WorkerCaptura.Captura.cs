using System;
using System.Text;
using System.ComponentModel;
using System.Threading;

namespace Project1
{
    public partial class WorkerCaptura
    {
        /// <summary>
        /// Opens the device for live capture, promiscuous, with packets handed on at least once a
        /// second. A running capture is left alone.
        /// </summary>
        public unsafe void Initializare(string nume)
        {
            if (worker.IsBusy)
                return;
            StringBuilder eroare = new StringBuilder(256);
            adhandle = Utils.Utils.pcap_open_live(nume, 65536, 1, 1000, eroare);
            // libpcap on Linux does not end a read on its timeout while no packet comes, so the
            // loop polls instead and still sees a cancel.
            if (adhandle != null)
                Utils.Utils.pcap_setnonblock(adhandle, 1, eroare);
        }

        /// <summary>
        /// Reads packets until Termina asks for a cancel, then closes the device. Each IPv4
        /// packet over Ethernet updates its connection's entry in the shared table.
        /// </summary>
        private unsafe void DoWork(object sender, DoWorkEventArgs e)
        {
            Utils.pcap_pkthdr* antet;
            byte* pachet;

            if (adhandle == null)
                return;
            while (!worker.CancellationPending)
            {
                int rez = Utils.Utils.pcap_next_ex(adhandle, &antet, &pachet);
                if (rez < 0)
                    break;
                if (rez == 0)
                {
                    Thread.Sleep(100);
                    continue;
                }
                // 0x0800 is the IPv4 Ethernet type.
                if (antet->caplen < 34 || pachet[12] != 0x08 || pachet[13] != 0x00)
                    continue;
                adauga(pachet + 14, antet->len);
            }
            Utils.Utils.pcap_close(adhandle);
            adhandle = null;
        }

        /// <summary>
        /// Counts one IPv4 packet: TCP and UDP under the lower of their ports (the service's
        /// port), DNS under 999999 and ICMP under 100000; other protocols are not counted.
        /// </summary>
        private unsafe void adauga(byte* ip, uint lungime)
        {
            byte* urmator = ip + (ip[0] & 0x0f) * 4;
            int protocol = ip[9];
            Conexiune con = new Conexiune();
            con.sursa = ip[12] + "." + ip[13] + "." + ip[14] + "." + ip[15];
            con.destinatie = ip[16] + "." + ip[17] + "." + ip[18] + "." + ip[19];
            string tip;

            if (protocol == 1)
            {
                con.port = 100000;
                tip = "ICMP";
            }
            else if (protocol == 6 || protocol == 17)
            {
                int port_sursa = (urmator[0] << 8) | urmator[1];
                int port_destinatie = (urmator[2] << 8) | urmator[3];
                con.port = Math.Min(port_sursa, port_destinatie);
                tip = (protocol == 6 ? "TCP " : "UDP ") + con.port;
                if (port_sursa == 53 || port_destinatie == 53)
                {
                    con.port = 999999;
                    tip = "DNS";
                }
            }
            else
                return;

            DateTime acum = DateTime.Now;
            lock (date.SyncRoot)
            {
                InformatiiConexiune info = (InformatiiConexiune)date[con];
                if (info == null)
                {
                    info = new InformatiiConexiune();
                    info.tip_trafic = tip;
                    info.directie = con.destinatie == adresa_interfata ? 0 : con.sursa == adresa_interfata ? 1 : 2;
                    info.data_primei_capturi = acum;
                    date[con] = info;
                }
                info.nr_pachete++;
                info.nr_pachete_perioada++;
                info.date += lungime / 1024.0;
                info.date_perioada += (int)lungime;
                info.data_ultimei_capturi = acum;
                // TCP flags: SYN 0x02 without ACK 0x10 opens a connection.
                if (protocol == 6 && (urmator[13] & 0x12) == 0x02)
                    info.numar_syn++;
                // ICMP type 8 is an echo request, type 0 its reply.
                if (protocol == 1 && urmator[0] == 8)
                    info.icmp_echo++;
                if (protocol == 1 && urmator[0] == 0)
                    info.icmp_reply++;
            }
        }
    }
}
