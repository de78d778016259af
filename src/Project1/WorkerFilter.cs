/*
 * Watches a shared table of per-connection traffic statistics and, on a fixed cycle, adds blocking
 * rules through a Filtru when a connection goes over the byte or packet limit for the current
 * time-of-day period. It also records alerts for broadcast, port scan, ICMP tunnelling, SYN flood
 * and UDP flood patterns. Incepe opens the filter and then starts two BackgroundWorkers: one scans
 * the table every 10 seconds, and the other every 7 seconds removes rules older than two minutes.
 * The workers share reguli under its SyncRoot, and the scanner also holds date.SyncRoot and
 * alerte.SyncRoot. Progress messages reach a ListBox through ReportProgress, and Termina cancels
 * both workers and closes the filter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace Project1
{
    public class WorkerFilter
    {
        /// <summary>
        /// Runs DoWork, the scanning loop, and reports to ProgressChanged; its IsBusy is the
        /// "running" state used by Ocupat and Termina.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Runs DoWorkReguli, which expires the rules that DoWork adds, and reports to
        /// ProgressChangedReguli.
        /// </summary>
        private BackgroundWorker workerReguli;
        /// <summary>
        /// Opened in Incepe and closed in Termina; DoWork adds rules to it and DoWorkReguli removes
        /// them with the same arguments.
        /// </summary>
        private Filtru filtru;
        /// <summary>
        /// Supplied by the caller and held by reference, keyed by Conexiune with
        /// InformatiiConexiune values; this class reads it, resets its per-period counters and
        /// removes idle entries, in every case inside lock(date.SyncRoot).
        /// </summary>
        private Hashtable date;
        /// <summary>
        /// Null until setAdresa is called; Incepe refuses to start while it is null.
        /// </summary>
        private String adresa_interfata;
        private ListBox listBox;
        /// <summary>
        /// Maps traffic type names (string keys) to Perioada objects holding three hour ranges and
        /// their thresholds; gaseste searches it.
        /// </summary>
        private Hashtable parametriConex;
        /// <summary>
        /// Optional limits under the keys PORTSCAN, SYN and UDP_FLOOD; a missing key turns that
        /// check off, and a present value is cast to int, so it must be a boxed int.
        /// </summary>
        private Hashtable parametriAtacuri;

        /// <summary>
        /// Alerts only grow here; DoWork appends under alerte.SyncRoot and nothing in this class
        /// removes them.
        /// </summary>
        public ArrayList alerte;
        /// <summary>
        /// Each Regula records the exact arguments passed to filtru.adauga_filtru plus the time, so
        /// DoWorkReguli can later call scoate_filtru with the same values.
        /// </summary>
        public ArrayList reguli;
        /// <summary>
        /// Collects idle connections during enumeration of date; they are removed only after the
        /// loop, because a Hashtable cannot change while it is being enumerated.
        /// </summary>
        private ArrayList deSters;

        /// <summary>
        /// Milliseconds DoWork sleeps before each pass.
        /// </summary>
        private int catSaDoarma;
        /// <summary>
        /// Milliseconds DoWorkReguli sleeps before each check of reguli.
        /// </summary>
        private int catSaDoarmaReguli;
        /// <summary>
        /// Minutes, used twice: as the minimum gap between repeated port-scan alerts for one pair,
        /// and as the idle time after which a connection is dropped from date.
        /// </summary>
        private int catSaAstepte;
        /// <summary>
        /// Minutes a rule lives; with 7 s checks, a rule added at 12:00:00 goes at the first check
        /// after 12:02:00, up to about 7 s later.
        /// </summary>
        private int catSaBaneze;
        /// <summary>
        /// How many more ICMP replies than echoes in the opposite direction trigger the tunnelling
        /// alert.
        /// </summary>
        private int diferentaIcmpTunellingAttack;

        /// <summary>
        /// Only wires the handlers and stores references to the caller's tables and list box;
        /// neither worker runs until Incepe.
        /// </summary>
        public WorkerFilter(Hashtable date_p, Hashtable parC_p, Hashtable parA_p, ListBox listBox_p)
        {
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += DoWork;
            worker.ProgressChanged += ProgressChanged;

            workerReguli = new BackgroundWorker();
            workerReguli.WorkerReportsProgress = true;
            workerReguli.WorkerSupportsCancellation = true;
            workerReguli.DoWork += DoWorkReguli;
            workerReguli.ProgressChanged += ProgressChangedReguli;
            
            filtru = new Filtru();
            date = date_p;
            parametriConex = parC_p;
            parametriAtacuri = parA_p;
            listBox = listBox_p;
            reguli = new ArrayList();
            deSters = new ArrayList();
            alerte = new ArrayList();

            catSaDoarma = 10000;
            catSaDoarmaReguli = 7000;
            catSaAstepte = 2;
            catSaBaneze = 2;
            diferentaIcmpTunellingAttack = 5;
        }

        /// <summary>
        /// Only stores the address; it takes effect at the next Incepe and does not move a filter
        /// that is already open.
        /// </summary>
        public void setAdresa(String adresa_interfata_param)
        {
            adresa_interfata = adresa_interfata_param;
        }

        /// <summary>
        /// Reflects only the scanning worker, not workerReguli.
        /// </summary>
        public Boolean Ocupat()
        {
            return worker.IsBusy;
        }

        /// <summary>
        /// Both workers start only after filtru.deschide returns 0. When the filter is already
        /// running, or either worker is still in its last sleep after Termina, nothing is reopened.
        /// </summary>
        public String Incepe()
        {
            String rez;
            if (worker.IsBusy || workerReguli.IsBusy)
            {
                rez = "Filtrul a fost setat deja pe interfata.";
            }
            else
            {
                if (adresa_interfata != null)
                {
                    if (filtru.deschide(adresa_interfata) == (int)Utils.Utils.ErrorCodes.ERROR_NOERROR)
                    {
                        worker.RunWorkerAsync();
                        workerReguli.RunWorkerAsync();
                        rez = "Filtrul a fost setat pe interfata.";
                    }
                    else
                    {
                        rez = "Eroare la setare filtru pe interfata / este deja setat.";
                    }
                }
                else 
                {
                    rez = "Nu este selectata interfata.";
                }
            }
            return rez;
        }

        /// <summary>
        /// Cancellation is only requested: each worker stops after its current sleep and pass, so
        /// IsBusy can stay true for up to about 10 s, and Incepe refuses meanwhile. The filter is
        /// closed at once, without waiting for the workers. Only worker.IsBusy is checked, so if
        /// only workerReguli is still running, the "not set" message is returned.
        /// </summary>
        public String Termina()
        {
            String rez;
            if (worker.IsBusy)
            {
                worker.CancelAsync();
                workerReguli.CancelAsync();
                if (filtru.inchide() == (int)Utils.Utils.ErrorCodes.ERROR_NOERROR)
                {
                    rez = "Filtrul a fost scos de pe interfata.";
                }
                else
                {
                    rez = "Eroare la scoaterea filtrului de pe interfata.";
                }
            }
            else 
            {
                rez = "Filtrul nu este setat pe interfata / operatia a luat sfarsit.";
            }
            return rez;
        }

        /// <summary>
        /// Each pass sleeps, asks the UI to clear its transient lines, then under the date lock
        /// walks every connection. For each one it finds its Perioada, picks the threshold for the
        /// current hour, runs the broadcast and port-scan checks, then the ICMP or non-ICMP limit
        /// and attack checks. Last, it either marks the connection for removal as idle or resets
        /// its per-period counters.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            int timp=0, perioada=0;

            IEnumerator enumerator=null;
            Conexiune con = null;
            Perioada p = null;
            Alerta alertaPortScan, alertaBroadcast, alertaICMPTunel, alertaSyn, alertaUDP;

            ICollection chei = null;
            Conexiune c1=null;
            IEnumerator ie = null;
            int nrConexiuni;
            bool deAlertat;

            Conexiune ic = null;

            BackgroundWorker b = sender as BackgroundWorker;

            // Covers a cancel requested before the handler began running.
            if (b.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                while (!b.CancellationPending)
                {
                    // Sleeping first means the first scan happens 10 s after start, and a cancel
                    // is noticed only after the sleep and the following pass.
                    Thread.Sleep(catSaDoarma);
                    // Progress value 1 is the signal that ProgressChanged treats as "clear"; every
                    // other message uses 0.
                    worker.ReportProgress(1, "clear");

                    // One timestamp per pass is used for the period choice, all alert and rule
                    // times, and the idle test.
                    DateTime data = DateTime.Now;
                    int ora = data.Hour;

                    lock (date.SyncRoot)
                    {
                        try
                        {
                            chei = date.Keys;
                            
                            enumerator = chei.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                con = (Conexiune)enumerator.Current;
                                // gaseste never returns null; unknown traffic yields a placeholder
                                // whose trafic is "neincadrat".
                                p = gaseste(((InformatiiConexiune)date[con]).tip_trafic);
                                // Unmatched traffic skips everything below, including the counter
                                // reset and the idle removal, so such entries stay in date.
                                if (p.trafic.Equals("neincadrat"))
                                {
                                    worker.ReportProgress(0, "trafic neincadrat - " + ((InformatiiConexiune)date[con]).tip_trafic);
                                    continue;
                                }

                                // The three checks run in order and a later match overrides an
                                // earlier one; the third range wraps midnight, e.g. start 22, end
                                // 6 matches hours 22–23 and 0–5. If no range matches, perioada and
                                // timp keep the values from the previously examined connection (0
                                // before any match).
                                if (ora >= p.perioada1_ora_incepere && ora < p.perioada1_ora_terminare)
                                {
                                    perioada = 1;
                                    timp = p.perioada1_threshold;
                                }
                                if (ora >= p.perioada2_ora_incepere && ora < p.perioada2_ora_terminare)
                                {
                                    perioada = 2;
                                    timp = p.perioada2_threshold;
                                }
                                if ((ora >= p.perioada3_ora_incepere && ora < 24) || ora < p.perioada3_ora_terminare)
                                {
                                    perioada = 3;
                                    timp = p.perioada3_threshold;
                                }
                                worker.ReportProgress(0, "Perioada " + perioada + ", limita " + timp + ", trafic recunoscut - " + ((InformatiiConexiune)date[con]).tip_trafic+" ("+con.sursa+" catre "+con.destinatie+"), nr=" + ((InformatiiConexiune)date[con]).nr_pachete + ", date=" + ((InformatiiConexiune)date[con]).date);
                                
                                //test daca e broadcast pentru alert imediat
                                if (con.destinatie.Substring(con.destinatie.LastIndexOf('.') + 1).Equals("255"))
                                {//broadcast
                                    lock (alerte.SyncRoot)
                                    {
                                        // The message is sent on every pass, but the alert is
                                        // stored once per connection through alertat. The ICMP
                                        // tunnelling check shares that flag, so either alert
                                        // blocks the other. ProgressChanged drops identical
                                        // strings, and the time is shown to the minute, so at most
                                        // one line per minute appears.
                                        alertaBroadcast = new Alerta("Broadcast", con.sursa, con.destinatie, 0, ((InformatiiConexiune)date[con]).nr_pachete, data);
                                        worker.ReportProgress(0, "Alerta! (" + data.ToString("MM-dd HH:mm") + ") Broadcast: " + con.sursa+" catre "+con.destinatie);
                                        if (((InformatiiConexiune)date[con]).alertat == false)
                                        {
                                            alerte.Add(alertaBroadcast);
                                            ((InformatiiConexiune)date[con]).alertat = true;
                                        }
                                        
                                    }   
                                }

                                //test daca vreunul din parametrii atacurilor generale e setat
                                if (parametriAtacuri["PORTSCAN"] != null)
                                {//in cazul in care thresholdul exista se numara conexiunile din aceeasi sursa catre aceeasi destinatie
                                    // Counts the table entries with the same source and
                                    // destination as this one; with N entries this is N×N
                                    // comparisons per pass. The nested enumeration is allowed
                                    // because the table is not changed meanwhile.
                                    nrConexiuni = 0;
                                    ie = date.Keys.GetEnumerator();
                                    while (ie.MoveNext())
                                    {
                                        c1 = (Conexiune)ie.Current;
                                        if (con.sursa.Equals(c1.sursa) && con.destinatie.Equals(c1.destinatie))
                                        {
                                            nrConexiuni++;
                                        }
                                    }
                                    if (nrConexiuni >= (int)parametriAtacuri["PORTSCAN"])
                                    {
                                        lock (alerte.SyncRoot)
                                        {
                                            alertaPortScan = new Alerta("Port Scan / Conexiuni deschise", con.sursa, con.destinatie, 0, nrConexiuni, data);
                                            deAlertat = true;
                                            // Each matching earlier alert overwrites deAlertat, so
                                            // only the last match in the list decides; alerts are
                                            // appended in time order, so that is the newest. E.g.
                                            // alerts at 12:00 and 12:03 and a pass at 12:04: the
                                            // 12:03 one gives false and no new alert is added.
                                            for (int j = 0; j < alerte.Count; j++)
                                            {
                                                Alerta alertaVeche = (Alerta)alerte[j];
                                                if (alertaVeche.tip.Equals("Port Scan / Conexiuni deschise") && alertaVeche.sursa_ip.Equals(con.sursa) && alertaVeche.destinatie_ip.Equals(con.destinatie))
                                                {
                                                    TimeSpan difAlerta = data.Subtract(alertaVeche.data);
                                                    if (difAlerta.TotalMinutes > catSaAstepte)
                                                    {
                                                        deAlertat = true;
                                                    }
                                                    else
                                                    {
                                                        deAlertat = false;
                                                    }
                                                }
                                            }
                                            if (deAlertat)
                                            {
                                                alerte.Add(alertaPortScan);
                                                worker.ReportProgress(0, "Alerta! (" + data.ToString("MM-dd HH:mm") + ") PortScan/Conexiuni>" + (int)parametriAtacuri["PORTSCAN"] + " : " + con.sursa + " catre " + con.destinatie);
                                            }
                                        }
                                    }
                                }

                                if (p.trafic.Equals("ICMP"))
                                {
                                    // ICMP is limited by packet count per period; other traffic is
                                    // limited by bytes per period, below. The last argument
                                    // of adauga_filtru is the direction, and the matching Regula
                                    // is stored so the rule can be removed later with the same
                                    // arguments.
                                    if (((InformatiiConexiune)date[con]).nr_pachete_perioada > timp)
                                    {
                                        // Direction 0 and 1 are passed through, and any other
                                        // value is sent as 2; only that third branch keeps and
                                        // shows the result of adauga_filtru. A new Regula is
                                        // stored on every pass in which the count exceeds the
                                        // limit, so the same arguments can appear in reguli more
                                        // than once.
                                        if (((InformatiiConexiune)date[con]).directie == 0)
                                        {
                                            filtru.adauga_filtru(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ICMP, 0);
                                            worker.ReportProgress(0, "Regula! (" + data.ToString("MM-dd HH:mm") + ") Depasire ICMP: " + con.sursa + " catre " + con.destinatie);
                                            lock (reguli.SyncRoot)
                                            {
                                                reguli.Add(new Regula(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ICMP, 0, data, timp, ((InformatiiConexiune)date[con]).nr_pachete_perioada));
                                            }   
                                        }
                                        else
                                            if (((InformatiiConexiune)date[con]).directie == 1)
                                            {
                                                filtru.adauga_filtru(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ICMP, 1);
                                                worker.ReportProgress(0, "Regula! (" + data.ToString("MM-dd HH:mm") + ") Depasire ICMP: " + con.sursa + " catre " + con.destinatie);
                                                lock (reguli.SyncRoot)
                                                {
                                                    reguli.Add(new Regula(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ICMP, 1, data, timp, ((InformatiiConexiune)date[con]).nr_pachete_perioada));
                                                }   
                                            }
                                            else
                                            {
                                                int rez = filtru.adauga_filtru(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ICMP, 2);
                                                worker.ReportProgress(0, "Regula! (" + data.ToString("MM-dd HH:mm") + ") Depasire ICMP: " + con.sursa + " catre " + con.destinatie + ",rez " + rez);
                                                lock (reguli.SyncRoot)
                                                {
                                                    reguli.Add(new Regula(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ICMP, 2, data, timp, ((InformatiiConexiune)date[con]).nr_pachete_perioada));
                                                }   
                                            }
                                    }
                                    //test tunneling
                                    ic=new Conexiune();
                                    // Builds the key for the opposite direction, with port set to
                                    // 100000; the lookup finds something only if date holds a key
                                    // equal to it.
                                    ic.sursa=con.destinatie;
                                    ic.destinatie=con.sursa;
                                    ic.port=100000;
                                    if (date[ic]!=null){
                                        // Alerts when either side's replies exceed the other
                                        // side's echoes by at least 5, e.g. replies 12 here
                                        // against echoes 7 in reverse: 12 ≥ 7 + 5. These counters
                                        // are zeroed at the end of each pass, so the comparison
                                        // covers one scan interval.
                                        if ((((InformatiiConexiune)date[con]).icmp_reply>=((InformatiiConexiune)date[ic]).icmp_echo+diferentaIcmpTunellingAttack)||(((InformatiiConexiune)date[ic]).icmp_reply >= ((InformatiiConexiune)date[con]).icmp_echo + diferentaIcmpTunellingAttack))
                                        {
                                            lock (alerte.SyncRoot)
                                            {
                                                alertaICMPTunel = new Alerta("ICMP Tunelling", con.sursa, con.destinatie, 0, 0, data);
                                                if (((InformatiiConexiune)date[con]).alertat == false)
                                                {
                                                    alerte.Add(alertaICMPTunel);
                                                    worker.ReportProgress(0, "Alerta! (" + data.ToString("MM-dd HH:mm") + ") ICMP Tunneling: " + con.sursa + " catre " + con.destinatie);
                                                    ((InformatiiConexiune)date[con]).alertat = true;
                                                }   
                                            }   
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-ICMP traffic is limited by bytes per period; the three
                                    // direction branches mirror the ICMP ones, with PROTOCOL_ANY
                                    // and the byte count stored in the Regula.
                                    if (((InformatiiConexiune)date[con]).date_perioada > timp)
                                    {
                                        if (((InformatiiConexiune)date[con]).directie == 0)
                                        {
                                            filtru.adauga_filtru(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ANY, 0);
                                            worker.ReportProgress(0, "Regula! (" + data.ToString("MM-dd HH:mm") + ") Depasire: " + con.sursa + " catre " + con.destinatie + ":" + con.port);
                                            lock (reguli.SyncRoot)
                                            {
                                                reguli.Add(new Regula(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ANY, 0, data, timp, ((InformatiiConexiune)date[con]).date_perioada));
                                            }   
                                        }
                                        else
                                            if (((InformatiiConexiune)date[con]).directie == 1)
                                            {
                                                filtru.adauga_filtru(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ANY, 1);
                                                worker.ReportProgress(0, "Regula! (" + data.ToString("MM-dd HH:mm") + ") Depasire: " + con.sursa + " catre " + con.destinatie + ":" + con.port);
                                                lock (reguli.SyncRoot)
                                                {
                                                    reguli.Add(new Regula(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ANY, 1, data, timp, ((InformatiiConexiune)date[con]).date_perioada));
                                                }   
                                            }
                                            else
                                            {
                                                int rez = filtru.adauga_filtru(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ANY, 2);
                                                worker.ReportProgress(0, "Regula! (" + data.ToString("MM-dd HH:mm") + ") Depasire: " + con.sursa + " catre " + con.destinatie + ":" + con.port + ",rez " + rez);
                                                lock (reguli.SyncRoot)
                                                {
                                                    reguli.Add(new Regula(con.sursa, "255.255.255.255", con.destinatie, "255.255.255.255", 0, con.port, (int)Utils.Utils.Protocol.PROTOCOL_ANY, 2, data, timp, ((InformatiiConexiune)date[con]).date_perioada));
                                                }   
                                            }
                                    }

                                    //alert syn
                                    if (parametriAtacuri["SYN"] != null)
                                    {//in cazul in care thresholdul exista si s-a depasit
                                        // Applies to all non-ICMP traffic, not only TCP. numar_syn
                                        // is zeroed after alerting, so the next alert needs a
                                        // fresh count to reach the limit; there is no alertat
                                        // guard, so it can repeat.
                                        if (((InformatiiConexiune)date[con]).numar_syn >= (int)parametriAtacuri["SYN"])
                                        {
                                            lock (alerte.SyncRoot)
                                            {
                                                alertaSyn = new Alerta("SYN Flood", con.sursa, con.destinatie, timp, ((InformatiiConexiune)date[con]).nr_pachete, data);
                                                alerte.Add(alertaSyn);
                                                worker.ReportProgress(0, "Alerta! (" + data.ToString("MM-dd HH:mm") + ") SYN Flood: " + con.sursa + " catre " + con.destinatie + ":" + con.port);
                                                ((InformatiiConexiune)date[con]).numar_syn = 0;
                                            }   
                                        }
                                    }
                                    //alert UDP flood
                                    if (p.trafic.StartsWith("UDP"))
                                    {//if udp
                                        if (parametriAtacuri["UDP_FLOOD"] != null)
                                        {
                                            //in cazul in care thresholdul exista si s-a depasit
                                            if (((InformatiiConexiune)date[con]).nr_pachete_perioada >= (int)parametriAtacuri["UDP_FLOOD"])
                                            {
                                                lock (alerte.SyncRoot)
                                                {
                                                    alertaUDP = new Alerta("UDP Flood", con.sursa, con.destinatie, timp, ((InformatiiConexiune)date[con]).nr_pachete, data);
                                                    alerte.Add(alertaUDP);
                                                    worker.ReportProgress(0, "Alerta! (" + data.ToString("MM-dd HH:mm") + ") UDP Flood: " + con.sursa + " catre " + con.destinatie + ":" + con.port);
                                                }   
                                            }   
                                        }
                                        
                                    }
                                }

                                // Example: last capture 12:00:30 and a pass at 12:02:40 give 2.17
                                // min > 2, so the entry is queued for removal. Otherwise the
                                // per-period counters are zeroed, so the next pass sees only
                                // traffic since this one.
                                TimeSpan dif = data.Subtract(((InformatiiConexiune)date[con]).data_ultimei_capturi);
                                if (dif.TotalMinutes > catSaAstepte)
                                {
                                    worker.ReportProgress(0, "//// s-a sters o conexiune: " + con.sursa + " catre " + con.destinatie + " / " + ((InformatiiConexiune)date[con]).tip_trafic);
                                    deSters.Add(con);
                                }
                                else
                                {
                                    ((InformatiiConexiune)date[con]).date_perioada = 0;
                                    ((InformatiiConexiune)date[con]).nr_pachete_perioada = 0;
                                    if (p.trafic.Equals("ICMP"))
                                    {
                                        ((InformatiiConexiune)date[con]).icmp_echo = 0;
                                        ((InformatiiConexiune)date[con]).icmp_reply = 0;
                                    }
                                }
                            }

                            // Removal waits until enumeration is finished.
                            for (int i = 0; i < deSters.Count; i++)
                            {
                                date.Remove((Conexiune)deSters[i]);
                            }
                            deSters.Clear();
                        }
                        catch (InvalidOperationException)
                        {
                            // A Hashtable enumerator throws this if the table changed during
                            // enumeration. Entries already queued in deSters stay there and are
                            // removed after the next completed pass; Hashtable.Remove ignores keys
                            // already gone. Counters of entries not reached in this pass are not
                            // reset.
                            worker.ReportProgress(0, "//////////InvalidOperationException/////////");
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every 7 s, under the reguli lock, removes from the filter each rule older than
        /// catSaBaneze minutes, using its stored arguments, then deletes it from the list. The
        /// Regula is dropped whatever scoate_filtru returns; the result only appears in the
        /// message. The lock is held during those calls, so DoWork waits there when it adds a rule.
        /// </summary>
        private void DoWorkReguli(object sender, DoWorkEventArgs e)
        {
            Regula r = null;
            BackgroundWorker b = sender as BackgroundWorker;

            if (b.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                while (!b.CancellationPending)
                {
                    Thread.Sleep(catSaDoarmaReguli);

                    DateTime data = DateTime.Now;
                    lock (reguli.SyncRoot)
                    {
                        for (int i = 0; i < reguli.Count; i++)
                        {
                            TimeSpan dif = data.Subtract(((Regula)reguli[i]).data);
                            if (dif.TotalMinutes > catSaBaneze)
                            {
                                r = (Regula)reguli[i];
                                int rez = filtru.scoate_filtru(r.sursa_ip, r.sursa_ip_masca, r.destinatie_ip, r.destinatie_ip_masca, r.sursa_port, r.destinatie_port, r.protocol, r.directie);
                                workerReguli.ReportProgress(0, "Regula! (scoasa) (" + r.data.ToString("MM-dd HH:mm") + ") Depasire: " + r.sursa_ip + " catre " + r.destinatie_ip + " ,rez " + rez);
                                reguli.Remove(r);
                                // Removing shifts later items down one index; without this step
                                // the item after each removed rule would be skipped.
                                i--;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread when
        /// Incepe is called from it. Value 1 removes every line not starting with "Regula" or
        /// "Alerta", so rule and alert history survives each clear. Other messages are added only
        /// if absent, which hides repeats of the same text. Items are cast to String, so the list
        /// must hold only strings.
        /// </summary>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 1)
            {
                for (int i = 0; i < listBox.Items.Count; i++)
                {
                    if (!(((String)listBox.Items[i]).StartsWith("Regula") || ((String)listBox.Items[i]).StartsWith("Alerta")))
                    {
                        listBox.Items.RemoveAt(i);
                        i--;
                    }
                }
            }
            else
            {
                if (!listBox.Items.Contains(e.UserState)) listBox.Items.Add(e.UserState);
            }
        }

        /// <summary>
        /// Added without the duplicate check; these messages start with "Regula", so
        /// ProgressChanged's clear keeps them.
        /// </summary>
        private void ProgressChangedReguli(object sender, ProgressChangedEventArgs e)
        {
            listBox.Items.Add(e.UserState);
        }

        /// <summary>
        /// Searches the keys linearly with a case-insensitive match; failing that, "TCP ..." falls
        /// back to "TCP" and "UDP ..." to "UDP". The prefix test is case-sensitive, so "tcp 80"
        /// with no exact key gives the placeholder. Keys are cast to string and must be strings.
        /// </summary>
        private Perioada gaseste(String trafic)
        {
            Perioada p;

            IEnumerator ienumerator = null;
            String cheie = null;

            ICollection chei = parametriConex.Keys;

            ienumerator = chei.GetEnumerator();
            while (ienumerator.MoveNext())
            {
                cheie = (string)ienumerator.Current;
                if (cheie.Equals(trafic, StringComparison.CurrentCultureIgnoreCase))
                {
                    p = (Perioada)parametriConex[cheie];
                    return p;
                }
            }

            // If the TCP or UDP key itself is absent, the recursive call still ends, because
            // "TCP" and "UDP" do not start with "TCP " or "UDP ", and it returns the neincadrat
            // placeholder.
            if (trafic.StartsWith("TCP "))
            {
                p = gaseste("TCP");
            }
            else
            {
                if (trafic.StartsWith("UDP "))
                {
                    p = gaseste("UDP");
                }
                else
                {
                    // Only trafic is set on the placeholder; DoWork skips it before reading any
                    // hour or threshold.
                    p = new Perioada();
                    p.trafic = "neincadrat";
                }
            }
            return p;
        }
    }
}
