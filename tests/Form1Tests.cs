/*
 * Tests Form1 end to end on a live desktop: start-up state, the interface description, switching
 * menus, loopback capture feeding the analysis list, clearing connections, and hiding to the tray.
 * Each test opens a new form and disposes it when its using block ends. Event handlers are called
 * by name, and private fields are read by name. The capture tests send real UDP datagrams to
 * different ports, so rows from one test never match another.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Project1.Tests.Ajutor;

namespace Project1.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void PornesteSiArataInterfataAleasa()
        {
            using (Form1 f = Porneste())
            {
                Assert.Equal("Proiect AP", f.Text);
                Assert.True(Camp<Panel>(f, "panel5_Status").Visible);
                ListBox interfete = Camp<ListBox>(f, "listBoxInterfete");
                Assert.Contains("lo", interfete.Items.Cast<string>());

                interfete.SelectedItem = "lo";
                string descriere = Camp<Label>(f, "label_descriereInterfata").Text;
                // The description shows the device info for the selected interface, including its
                // "Adresa" key and the loopback address.
                Assert.Contains("Adresa", descriere);
                Assert.Contains("127.0.0.1", descriere);
            }
        }

        [Fact]
        public void CaptareFaraInterfata()
        {
            using (Form1 f = Porneste())
            {
                Click(f, "label_StartCaptare_Click");
                // Without a selection, the message goes into the description label rather than a
                // status label.
                Assert.Equal("Nu ati selectat nici o interfata.", Camp<Label>(f, "label_descriereInterfata").Text);
            }
        }

        [Fact]
        public void MeniulArataPanoul()
        {
            using (Form1 f = Porneste())
            {
                Click(f, "label3_Click");
                Assert.True(Camp<Panel>(f, "panel3_analiza").Visible);
                Assert.False(Camp<Panel>(f, "panel5_Status").Visible);
                // The chosen menu label takes the button colour, which marks it as active.
                Assert.Equal(Camp<System.Drawing.Color>(f, "culoare_butoane"), Camp<Label>(f, "label3").BackColor);
            }
        }

        /// <summary>Starts capture on lo and sends UDP datagrams to the port.</summary>
        static void CapteazaPeLo(Form1 f, int port, int cate, int lungime)
        {
            Camp<ListBox>(f, "listBoxInterfete").SelectedItem = "lo";
            Click(f, "label_StartCaptare_Click");
            Udp(port, cate, lungime);
            // The pause gives the capture worker time to record the datagrams before the caller
            // asserts.
            Thread.Sleep(1500);
        }

        [Fact]
        public void AnalizaArataConexiunileCaptate()
        {
            using (Form1 f = Porneste())
            {
                CapteazaPeLo(f, 30301, 2, 50);
                Click(f, "label_StopCaptare_Click");

                Click(f, "label_Refresh_Click");
                ListView lista = Camp<ListView>(f, "listViewAnaliza");
                // Exactly one row may carry "UDP 30301". Its columns are source, destination,
                // traffic, packet count, direction and size.
                ListViewItem rand = lista.Items.Cast<ListViewItem>().Single(r => r.SubItems[2].Text == "UDP 30301");
                // Two datagrams of 50 bytes, each with 42 bytes of headers, make 184 bytes, well
                // under 1 KB, so the size shows as "0KB".
                Assert.Equal(new[] { "127.0.0.1", "127.0.0.1", "UDP 30301", "2", "in", "0KB" },
                    rand.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.EndsWith("Numarul de conexiuni din baza de date: " + lista.Items.Count, Camp<Label>(f, "label_Analiza2").Text);
            }
        }

        [Fact]
        public void CosulGolesteConexiunile()
        {
            using (Form1 f = Porneste())
            {
                CapteazaPeLo(f, 30302, 1, 10);
                // Capture is still running here, so the trash click must clear the table and also
                // stop capture, as the status label then shows.
                Assert.NotEmpty(Camp<System.Collections.Hashtable>(f, "analizaDate"));

                Click(f, "pictureBoxConexiuniSterge_Click");
                Assert.Empty(Camp<System.Collections.Hashtable>(f, "analizaDate"));
                Assert.Equal("Nu sunt deschise conexiuni", Camp<Label>(f, "label_Analiza2").Text);
                Assert.Equal("Captarea nu este pornita", Camp<Label>(f, "label_StatusCaptare").Text);
            }
        }

        [Fact]
        public void MinimizareSiTray()
        {
            using (Form1 f = Porneste())
            {
                // The window manager (openbox in the README's test command) minimises it.
                Minimizeaza(f);
                // Minimising hides the form, and the check polls for up to 3 s for that to happen.
                Assert.True(Asteapta(() => !f.Visible, 3000));
            }
            using (Form1 f = Porneste())
            {
                // A left double-click on the tray icon while the form is visible also hides it.
                Click(f, "notifyIcon1_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.True(Asteapta(() => !f.Visible, 3000));

                // Exit closes the form and disposes the tray icon, which drops its icon.
                Click(f, "menuItemExit_Click");
                Assert.True(f.IsDisposed);
                Assert.Null(Camp<NotifyIcon>(f, "notifyIcon1").Icon);
            }
        }
    }
}
