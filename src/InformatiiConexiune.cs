/*
 * Holds the counters and timestamps kept for one observed connection. The constructor clears the
 * alert flag, the SYN and ICMP counters and the per-period packet count; all other fields keep
 * their type defaults.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MySql.Data.MySqlClient;

class InformatiiConexiune
{
    public String tip_trafic;
    public int nr_pachete;
    public int directie;
    public int numar_syn;
    public double date;
    public int date_perioada;//contor pentru sampling
    public DateTime data_primei_capturi;
    public DateTime data_ultimei_capturi;
    public bool alertat;
    public int icmp_echo;
    public int icmp_reply;
    public int nr_pachete_perioada;//numar de pachete in perioada aceasta
 

    public InformatiiConexiune()
    {
        alertat = false;
        icmp_echo = 0;
        icmp_reply = 0;
        numar_syn = 0;
        nr_pachete_perioada = 0;
    
    }


}
