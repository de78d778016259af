/*
 * Starts the Windows Forms application on a single-threaded apartment thread with Form1 as its
 * main window, and returns when that form closes.
 */
using System;
using System.Windows.Forms;

namespace Project1
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
