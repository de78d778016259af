/// <summary>
/// Profile for one traffic type, read from the profiluri table as a name followed by three periods,
/// each with two bounds and a threshold.
/// </summary>
class Perioada
   {
       public string trafic;
      
       public int perioada1_ora_incepere;
       public int perioada1_ora_terminare;
       public int perioada1_threshold;
       
       public int perioada2_ora_incepere;
       public int perioada2_ora_terminare;
       public int perioada2_threshold;
      
       public int perioada3_ora_incepere;
       public int perioada3_ora_terminare;
       public int perioada3_threshold;

   }
