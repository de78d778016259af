/*
 * Captures real loopback traffic with WorkerCaptura and checks the per-connection counters it
 * writes into the shared table. Entries are keyed by a Conexiune of source, destination and port.
 * They are read under the table's SyncRoot because the capture worker writes from its own thread.
 * The test sends UDP datagrams and a TCP SYN, then waits for the TCP entry to count two packets.
 * It then stops capture and waits for the worker to end before checking the counts.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Xunit;
using static Project1.Tests.Ajutor;

namespace Project1.Tests
{
    public class WorkerCapturaTests
    {
        /// <summary>
        /// The lookup uses a new Conexiune with the same fields, so it finds an entry only if
        /// Conexiune keys compare by value; otherwise it returns null.
        /// </summary>
        static InformatiiConexiune Intrare(Hashtable date, int port)
        {
            Conexiune c = new Conexiune();
            c.sursa = "127.0.0.1";
            c.destinatie = "127.0.0.1";
            c.port = port;
            lock (date.SyncRoot)
                return (InformatiiConexiune)date[c];
        }

        [Fact]
        public void CaptareaPeLoNumaraConexiunile()
        {
            Hashtable date = new Hashtable();
            WorkerCaptura captura = new WorkerCaptura(date);
            captura.setAdresa("127.0.0.1");
            captura.Initializare("lo");
            captura.Incepe();

            Udp(30401, 3, 100);
            Udp(30402, 1, 10);
            TcpSyn(30403);
            // The TCP entry is the last traffic sent, so it is used as the sign that capture has
            // caught up; a timeout is left for the assertions below to report.
            Asteapta(() => Intrare(date, 30403) != null && Intrare(date, 30403).nr_pachete == 2, 3000);
            captura.Termina();
            BackgroundWorker worker = Camp<BackgroundWorker>(captura, "worker");
            Assert.True(Asteapta(() => !worker.IsBusy, 3000));

            // 100 bytes of data behind the Ethernet, IPv4 and UDP headers.
            InformatiiConexiune udp = Intrare(date, 30401);
            Assert.Equal("UDP 30401", udp.tip_trafic);
            Assert.Equal(0, udp.directie);
            Assert.Equal(3, udp.nr_pachete);
            // Each frame is 100 data bytes plus 14 + 20 + 8 header bytes, which is 142, so three
            // make 426 bytes, and the date field holds 426 / 1024 KB.
            Assert.Equal(3 * 142, udp.date_perioada);
            Assert.Equal(3 * 142 / 1024.0, udp.date, 6);

            Assert.Equal("UDP 30402", Intrare(date, 30402).tip_trafic);
            Assert.Equal(1, Intrare(date, 30402).nr_pachete);

            // The SYN and the reset that answers it; only the SYN counts.
            InformatiiConexiune tcp = Intrare(date, 30403);
            Assert.Equal("TCP 30403", tcp.tip_trafic);
            Assert.Equal(2, tcp.nr_pachete);
            Assert.Equal(1, tcp.numar_syn);

            // The closed UDP ports answer with ICMP port unreachable.
            Assert.Equal("ICMP", Intrare(date, 100000).tip_trafic);
        }
    }
}
