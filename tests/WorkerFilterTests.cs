/*
 * Tests WorkerFilter on hand-built connection entries instead of captured traffic. It covers
 * starting and stopping, a single pass that turns over-limit traffic into rules and attack
 * patterns into alerts, and the removal of rules once they age. The tests fill the data, profile
 * and attack tables the filter shares and start it on 127.0.0.1. They then wait for a "Perioada"
 * line in the console list box and read the filter's reguli and alerte lists. Every test stops the
 * filter through Opreste, which also waits for both workers to end.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Project1.Tests.Ajutor;

namespace Project1.Tests
{
    public class WorkerFilterTests
    {
        readonly Hashtable date = new Hashtable();
        readonly Hashtable profiluri = new Hashtable();
        readonly Hashtable atacuri = new Hashtable();
        readonly ListBox consola = new ListBox();
        readonly WorkerFilter filtru;

        public WorkerFilterTests()
        {
            filtru = new WorkerFilter(date, profiluri, atacuri, consola);
            filtru.setAdresa("127.0.0.1");
        }

        void Profil(string trafic, int limita)
        {
            // All three periods span the whole day, so the limit holds at any hour.
            Perioada p = new Perioada();
            p.trafic = trafic;
            p.perioada1_ora_terminare = p.perioada2_ora_terminare = 24;
            p.perioada1_threshold = p.perioada2_threshold = p.perioada3_threshold = limita;
            profiluri[trafic] = p;
        }

        /// <summary>
        /// Registers an entry stamped with the current time and returns its info, so the test can
        /// set counters on it afterwards.
        /// </summary>
        InformatiiConexiune Conexiune(string sursa, string destinatie, int port, string trafic, int directie)
        {
            Conexiune c = new Conexiune();
            c.sursa = sursa;
            c.destinatie = destinatie;
            c.port = port;
            InformatiiConexiune i = new InformatiiConexiune();
            i.tip_trafic = trafic;
            i.directie = directie;
            i.data_ultimei_capturi = DateTime.Now;
            date[c] = i;
            return i;
        }

        string Opreste()
        {
            string rez = filtru.Termina();
            Assert.True(FiltrulSaOprit(filtru));
            return rez;
        }

        /// <summary>Waits for a pass: it holds the table's lock from its first line to its end.</summary>
        void Trecere()
        {
            Assert.True(Asteapta(() => consola.Items.Cast<string>().Any(l => l.StartsWith("Perioada")), 15000));
            // The empty lock returns only once the pass that printed the line has released the
            // table.
            lock (date.SyncRoot) { }
            // The condition never holds, so this is a fixed 500 ms wait.
            Asteapta(() => false, 500);
        }

        [Fact]
        public void PornesteSiOpresteFiltrul()
        {
            // A filter without an address set refuses to start.
            Assert.Equal("Nu este selectata interfata.", new WorkerFilter(date, profiluri, atacuri, consola).Incepe());
            // Shortens the main worker's sleep between passes so that it ends soon after Termina.
            SetCamp(filtru, "catSaDoarma", 100);
            Assert.Equal("Filtrul a fost setat pe interfata.", filtru.Incepe());
            Assert.Equal("Filtrul a fost setat deja pe interfata.", filtru.Incepe());
            Assert.True(filtru.Ocupat());
            Asteapta(() => false, 500);
            Assert.Equal("Filtrul a fost scos de pe interfata.", filtru.Termina());
            // The main worker ends after its short sleep; the rule worker is still in its 7 s one.
            Assert.True(Asteapta(() => !filtru.Ocupat(), 5000));
            // While the rule worker is still running, Incepe keeps refusing; the filter starts
            // again only once both workers have ended.
            Assert.Equal("Filtrul a fost setat deja pe interfata.", filtru.Incepe());
            Assert.True(FiltrulSaOprit(filtru));
            Assert.Equal("Filtrul a fost setat pe interfata.", filtru.Incepe());
            Assert.Equal("Filtrul a fost scos de pe interfata.", Opreste());
        }

        [Fact]
        public void OTrecereAplicaReguliSiAlerte()
        {
            // There is no "TCP 80" profile, yet a rule is expected for TCP 80, so the plain "TCP"
            // profile covers it: 5000 bytes against a limit of 1000.
            Profil("TCP", 1000);
            Profil("UDP 5001", 1000);
            Profil("ICMP", 5);
            atacuri["PORTSCAN"] = 2;
            atacuri["SYN"] = 3;
            atacuri["UDP_FLOOD"] = 5;
            InformatiiConexiune web = Conexiune("10.0.0.1", "10.0.0.2", 80, "TCP 80", 2);
            web.date_perioada = 5000;
            web.numar_syn = 3;
            Conexiune("10.0.0.1", "10.0.0.2", 5001, "UDP 5001", 2).nr_pachete_perioada = 5;
            // No profile matches "UDP 6002", so the pass reports it as unmatched traffic.
            Conexiune("10.0.0.1", "10.0.0.2", 6002, "UDP 6002", 2);
            // The .255 destination raises the Broadcast alert.
            Conexiune("10.0.0.3", "10.0.0.255", 100000, "ICMP", 2);
            // Six packets pass the ICMP limit of 5, which gives the only protocol 1 rule, and the
            // six replies raise the tunnelling alert.
            InformatiiConexiune ping = Conexiune("10.0.0.4", "10.0.0.5", 100000, "ICMP", 2);
            ping.icmp_reply = 6;
            ping.nr_pachete_perioada = 6;
            Conexiune("10.0.0.5", "10.0.0.4", 100000, "ICMP", 2);

            filtru.Incepe();
            Trecere();
            Opreste();

            Assert.Equal(2, filtru.reguli.Cast<Regula>().Single(r => r.protocol == 1).directie);
            Regula regula = filtru.reguli.Cast<Regula>().Single(r => r.protocol == 0);
            Assert.Equal("10.0.0.2", regula.destinatie_ip);
            Assert.Equal(80, regula.destinatie_port);
            Assert.Equal(2, regula.directie);
            Assert.Equal(5000, regula.nr_pachete);
            Assert.Contains(consola.Items.Cast<string>(), l => l.StartsWith("Regula!") && l.EndsWith("10.0.0.2:80,rez 0"));

            string[] alerte = filtru.alerte.Cast<Alerta>().Select(a => a.tip + " " + a.sursa_ip + ">" + a.destinatie_ip).OrderBy(a => a).ToArray();
            // The reverse entry may raise its own tunnelling alert too, as the hash order falls.
            Assert.Contains("ICMP Tunelling 10.0.0.4>10.0.0.5", alerte);
            Assert.Equal(new[] {
                "Broadcast 10.0.0.3>10.0.0.255",
                "Port Scan / Conexiuni deschise 10.0.0.1>10.0.0.2",
                "SYN Flood 10.0.0.1>10.0.0.2",
                "UDP Flood 10.0.0.1>10.0.0.2" }, alerte.Where(a => !a.StartsWith("ICMP Tunelling")));
            Assert.Contains("trafic neincadrat - UDP 6002", consola.Items.Cast<string>());
            // The pass resets the period byte counter to 0 after checking it.
            Assert.Equal(0, web.date_perioada);
        }

        [Fact]
        public void ReguliExpirateSuntScoase()
        {
            Profil("TCP", 1000);
            Conexiune("10.0.0.1", "10.0.0.2", 80, "TCP 80", 2).date_perioada = 5000;
            Conexiune("10.0.0.1", "10.0.0.2", 443, "TCP 443", 2).date_perioada = 5000;

            filtru.Incepe();
            Trecere();
            // Ages every rule by three minutes under the same lock the filter uses for the list.
            lock (filtru.reguli.SyncRoot)
                foreach (Regula r in filtru.reguli)
                    r.data = r.data.AddMinutes(-3);

            // Waits up to 10 s for the rule worker to notice that the rules have expired and
            // remove them.
            Assert.True(Asteapta(() => consola.Items.Cast<string>().Any(l => l.StartsWith("Regula! (scoasa)")), 10000));
            lock (filtru.reguli.SyncRoot)
                Assert.Empty(filtru.reguli);
            Opreste();
            // One line for each rule; rez 0: the filter held the rule.
            Assert.Equal(new[] { "rez 0", "rez 0" }, consola.Items.Cast<string>().Where(l => l.StartsWith("Regula! (scoasa)")).Select(l => l.Split(',').Last()));
        }
    }
}
