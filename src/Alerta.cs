/*
 * Holds one alert's type, source and destination address, limit, count and time; publicaAlerte
 * writes these fields into the rezultate table.
 */
using System;

class Alerta
{
    public string tip;
    public string sursa_ip;
    public string destinatie_ip;
    public int limita;
    public int numar;
    public DateTime data;

    public Alerta(string tp,string si,string di,int lim,int nr,DateTime data1)
    {
        tip = tp;
        sursa_ip = si;
        destinatie_ip = di;
        limita = lim;
        numar = nr;
        data = data1;
    }


}
