/*
 * Tests ActualizareParametri against a live MySQL database. The tests cover loading profiles and
 * attack thresholds into shared hashtables, publishing rules and alerts into the results table,
 * deleting results, and recovering after a failed query. xUnit builds a new instance for each
 * test, and the constructor empties the three tables, so no test depends on another's rows. The
 * Sql helper opens its own connection for each command, which lets it prepare rows and check
 * results without going through the class under test. The last test drives Form1 to check that
 * filtering needs an update first and that updates are refused while filtering runs.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;
using static Project1.Tests.Ajutor;

namespace Project1.Tests
{
    /// <summary>Runs on the database that the program's settings name (sql/proiect_ap.sql).</summary>
    public class ActualizareParametriTests
    {
        /// <summary>
        /// The instance under test fills these same tables, so the tests read its results straight
        /// from them.
        /// </summary>
        readonly Hashtable profiluri = new Hashtable();
        readonly Hashtable atacuri = new Hashtable();
        readonly ActualizareParametri actualizare;

        public ActualizareParametriTests()
        {
            actualizare = new ActualizareParametri(profiluri, atacuri, ConfigurationManager.AppSettings["host"],
                ConfigurationManager.AppSettings["user"], ConfigurationManager.AppSettings["parola"], ConfigurationManager.AppSettings["bd"]);
            Sql("DELETE FROM profiluri");
            Sql("DELETE FROM parametri");
            Sql("DELETE FROM rezultate");
        }

        static object Sql(string comanda, params object[] valori)
        {
            using (MySqlConnection c = new MySqlConnection("Database=proiect_ap;Data Source=" + ConfigurationManager.AppSettings["host"] +
                ";User Id=" + ConfigurationManager.AppSettings["user"] + ";Password=" + ConfigurationManager.AppSettings["parola"]))
            {
                c.Open();
                MySqlCommand cmd = new MySqlCommand(comanda, c);
                for (int i = 0; i < valori.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, valori[i]);
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void ActualizareaIncarcaProfilurileSiAtacurile()
        {
            // Column order is the traffic name, then start hour, end hour and threshold for each
            // of the three periods, which is how the assertion below reads them back.
            Sql("INSERT INTO profiluri VALUES (@p0, 0, 8, 100, 8, 20, 200, 20, 0, 300)", "TCP 80");
            Sql("INSERT INTO profiluri VALUES (@p0, 0, 8, 1, 8, 20, 2, 20, 0, 3)", "ICMP");
            Sql("INSERT INTO parametri VALUES (@p0, @p1)", "SYN", 40);

            Assert.StartsWith("Ultima actualizare a profilurilor", actualizare.actualizare());
            Assert.True(actualizare.Actualizat());
            Perioada p = (Perioada)profiluri["TCP 80"];
            Assert.Equal(new[] { 0, 8, 100, 8, 20, 200, 20, 0, 300 }, new[] {
                p.perioada1_ora_incepere, p.perioada1_ora_terminare, p.perioada1_threshold,
                p.perioada2_ora_incepere, p.perioada2_ora_terminare, p.perioada2_threshold,
                p.perioada3_ora_incepere, p.perioada3_ora_terminare, p.perioada3_threshold });
            // The threshold is stored as a boxed int, so it equals 40 only as an int.
            Assert.Equal(40, atacuri["SYN"]);

            // Once the ICMP row is deleted, a second update leaves only "TCP 80", which shows that
            // an update replaces the table's contents instead of merging into them.
            Sql("DELETE FROM profiluri WHERE trafic = @p0", "ICMP");
            actualizare.actualizare();
            Assert.Equal(new[] { "TCP 80" }, profiluri.Keys);
        }

        [Fact]
        public void PublicaReguliSiAlerteApoiSterge()
        {
            DateTime data = new DateTime(2026, 3, 5, 14, 7, 9);
            // An empty list is answered with this message, and no row is written.
            Assert.Equal("Nu exista reguli de publicat in baza de date.", actualizare.publicaReguli(new ArrayList()));

            // The first rule (protocol 0, port 80) is stored as "depasire limita" with its port.
            // The second (protocol 1) is stored as "depasire limita ICMP" with a NULL port, as the
            // two queries below check.
            ArrayList reguli = new ArrayList {
                new Regula("10.0.0.1", "255.255.255.255", "10.0.0.2", "255.255.255.255", 0, 80, 0, 2, data, 1000, 5000),
                new Regula("10.0.0.3", "255.255.255.255", "10.0.0.4", "255.255.255.255", 0, 100000, 1, 0, data, 5, 9) };
            Assert.Equal("Regulile au fost publicate in baza de date.", actualizare.publicaReguli(reguli));
            Assert.Equal(80, Sql("SELECT port FROM rezultate WHERE tip = @p0 AND sursa = @p1 AND limita = 1000 AND pachete = 5000 AND data = @p2", "depasire limita", "10.0.0.1", data));
            Assert.Equal(DBNull.Value, Sql("SELECT port FROM rezultate WHERE tip = @p0 AND destinatie = @p1", "depasire limita ICMP", "10.0.0.4"));

            ArrayList alerte = new ArrayList {
                new Alerta("SYN Flood", "10.0.0.1", "10.0.0.2", 1000, 7, data),
                new Alerta("Broadcast", "10.0.0.3", "10.0.0.255", 0, 2, data) };
            Assert.Equal("Alertele au fost publicate in baza de date.", actualizare.publicaAlerte(alerte));
            // Alerts go into the same results table, with the alert type as tip, so two rules plus
            // two alerts give 4 rows.
            Assert.Equal(1L, Sql("SELECT COUNT(*) FROM rezultate WHERE tip = @p0 AND pachete = 7", "SYN Flood"));
            Assert.Equal(4L, Sql("SELECT COUNT(*) FROM rezultate"));

            Assert.Equal("Rezultatele au fost sterse din baza de date.", actualizare.stergeRezultate());
            Assert.Equal(0L, Sql("SELECT COUNT(*) FROM rezultate"));
        }

        [Fact]
        public void DupaOEroareConexiuneaSeInchide()
        {
            ArrayList reguli = new ArrayList { new Regula("10.0.0.1", "255.255.255.255", "10.0.0.2", "255.255.255.255", 0, 80, 0, 2, DateTime.Now, 1000, 5000) };
            ArrayList alerte = new ArrayList { new Alerta("SYN Flood", "10.0.0.1", "10.0.0.2", 1000, 7, DateTime.Now) };
            // Each step fails on a missing table, then must reach the database again.
            foreach (Tuple<string, Func<string>> pas in new[] {
                Tuple.Create("rezultate", (Func<string>)actualizare.stergeRezultate),
                Tuple.Create("rezultate", (Func<string>)(() => actualizare.publicaReguli(reguli))),
                Tuple.Create("rezultate", (Func<string>)(() => actualizare.publicaAlerte(alerte))),
                Tuple.Create("parametri", (Func<string>)actualizare.actualizare) })
            {
                // Renaming the table makes the step's query fail, and the finally block restores
                // the name even when the assertion throws, so the other tests still find the
                // table.
                Sql("RENAME TABLE " + pas.Item1 + " TO lipsa");
                try
                {
                    Assert.StartsWith("eroare: ", pas.Item2());
                }
                finally
                {
                    Sql("RENAME TABLE lipsa TO " + pas.Item1);
                }
                // The second call must succeed on the restored table, which shows the failed call
                // left no broken connection behind.
                Assert.DoesNotContain("eroare", pas.Item2());
            }
        }

        [Fact]
        public void Form1CereActualizareaSiOpresteUpdateInTimpulFiltrarii()
        {
            using (Form1 f = Porneste())
            {
                Click(f, "label_StartFiltrare_Click");
                // Filtering is refused until parameters have been loaded at least once.
                Assert.Equal("Nu este facuta actualizarea parametrilor.", Camp<Label>(f, "label_FiltrareMesaje").Text);

                Click(f, "label_DatabaseRefresh_Click");
                Assert.StartsWith("Ultima actualizare", Camp<Label>(f, "label_StatusDatabase").Text);
                // "lo" is the loopback device name that the interface list uses as its key.
                Camp<ListBox>(f, "listBoxInterfete").SelectedItem = "lo";
                Click(f, "label_StartFiltrare_Click");
                Assert.Equal("Filtrul a fost setat pe interfata.", Camp<Label>(f, "label_FiltrareMesaje").Text);

                Click(f, "label_DatabaseRefresh_Click");
                // This refusal appears in label_DatabaseMessage; label_StatusDatabase keeps the
                // earlier status.
                Assert.Equal("Nu se poate face update in timp ce este pornita filtrarea.", Camp<Label>(f, "label_DatabaseMessage").Text);

                Click(f, "label_StopFiltrare_Click");
                // Stops filtering and checks that the filter's workers have ended before the form
                // is disposed.
                Assert.True(FiltrulSaOprit(Camp<WorkerFilter>(f, "workerFilter")));
            }
        }
    }
}
