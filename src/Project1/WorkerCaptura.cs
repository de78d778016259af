/*
 * Wraps a cancellable BackgroundWorker whose DoWork handler is attached in the constructor,
 * together with the shared Hashtable, an interface address and a pcap handle field. Incepe starts
 * the worker only when it is idle, and Termina only asks a running worker to stop.
 */
using Utils;
using System.ComponentModel;
using System.Collections;

namespace Project1
{
    public partial class WorkerCaptura
    {
        private BackgroundWorker worker;
        private Hashtable date;
        private string adresa_interfata;
        private unsafe pcap* adhandle;

        public WorkerCaptura(Hashtable date_param)
        {
            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = false;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new DoWorkEventHandler(this.DoWork);
            this.date = date_param;
        }

        public void setAdresa(string adresa_interfata_param)
        {
            this.adresa_interfata = adresa_interfata_param;
        }

        public void Incepe()
        {
            if (!worker.IsBusy)
            {
                // RunWorkerAsync throws InvalidOperationException while the worker is busy, hence
                // the IsBusy check.
                worker.RunWorkerAsync();
            }
        }

        public void Termina()
        {
            if (worker.IsBusy)
            {
                // CancelAsync only sets CancellationPending; the work continues until DoWork
                // checks that flag.
                worker.CancelAsync();
            }
        }

    }
}
