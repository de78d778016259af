using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share the loopback device, the packet-filter library and the database.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Project1.Tests
{
    static class Ajutor
    {
        const BindingFlags Privat = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Camp<T>(object o, string nume)
        {
            return (T)o.GetType().GetField(nume, Privat).GetValue(o);
        }

        public static void SetCamp(object o, string nume, object valoare)
        {
            o.GetType().GetField(nume, Privat).SetValue(o, valoare);
        }

        /// <summary>Calls a Form1 event handler as its control would.</summary>
        public static void Click(Form1 f, string handler, EventArgs e = null)
        {
            f.GetType().GetMethod(handler, Privat).Invoke(f, new object[] { f, e ?? EventArgs.Empty });
        }

        /// <summary>Runs the message loop, as the program's UI thread does, until cond holds.</summary>
        public static bool Asteapta(Func<bool> cond, int ms)
        {
            DateTime sfarsit = DateTime.Now.AddMilliseconds(ms);
            while (!cond() && DateTime.Now < sfarsit)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return cond();
        }

        /// <summary>
        /// Runs the message loop until both filter workers have ended their last sleep, as the
        /// program's UI thread would after Stop Filtrare.
        /// </summary>
        public static bool FiltrulSaOprit(WorkerFilter filtru)
        {
            System.ComponentModel.BackgroundWorker reguli = Camp<System.ComponentModel.BackgroundWorker>(filtru, "workerReguli");
            return Asteapta(() => !filtru.Ocupat() && !reguli.IsBusy, 30000);
        }

        public static void Udp(int port, int cate, int lungime)
        {
            using (UdpClient u = new UdpClient())
                for (int i = 0; i < cate; i++)
                    u.Send(new byte[lungime], lungime, new IPEndPoint(IPAddress.Loopback, port));
        }

        /// <summary>A TCP connection attempt to a closed port: one SYN, answered by a reset.</summary>
        public static void TcpSyn(int port)
        {
            using (TcpClient t = new TcpClient())
                try { t.Connect(IPAddress.Loopback, port); } catch (SocketException) { }
        }

        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(string nume);
        [DllImport("libX11.so.6")]
        static extern int XIconifyWindow(IntPtr display, IntPtr fereastra, int ecran);
        [DllImport("libX11.so.6")]
        static extern int XQueryTree(IntPtr display, IntPtr fereastra, out IntPtr radacina, out IntPtr parinte, out IntPtr copii, out int nr);
        [DllImport("libX11.so.6")]
        static extern int XCloseDisplay(IntPtr display);

        /// <summary>Asks the window manager to minimise the window, as its title bar button does.</summary>
        public static void Minimizeaza(Form f)
        {
            IntPtr display = XOpenDisplay(null), radacina, parinte, copii;
            int nr;
            // Mono draws the form in a child of the window that the window manager manages.
            XQueryTree(display, f.Handle, out radacina, out parinte, out copii, out nr);
            XIconifyWindow(display, parinte, 0);
            XCloseDisplay(display);
        }

        public static Form1 Porneste()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form1 f = new Form1();
            f.Show();
            Application.DoEvents();
            return f;
        }
    }
}
