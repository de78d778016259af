/*
 * Holds one rule with addresses and masks, ports, protocol, direction, time, limit and packet
 * count; publicaReguli stores its addresses, destination port, limit, count and time.
 */
using System;

class Regula
{


    public string sursa_ip;
    public string sursa_ip_masca;
    public string destinatie_ip;
    public string destinatie_ip_masca;
    public int sursa_port;
    public int destinatie_port;
    public int protocol;
    public int directie;//in/out
    public DateTime data;
    public int limita;
    public int nr_pachete;

    /// <summary>
    /// The time comes before the limit and the count here, unlike Alerta, which takes the time
    /// last.
    /// </summary>
    public Regula(string si,string sm,string di,string dm, int sp, int dp, int p, int d, DateTime data1 , int lim, int nr)
    {
        sursa_ip = si;
        sursa_ip_masca = sm;
        destinatie_ip = di;
        destinatie_ip_masca = dm;
        sursa_port = sp;
        destinatie_port = dp;
        protocol = p;
        directie = d;
        data = data1;
        limita=lim;
        nr_pachete = nr;

    }


}
