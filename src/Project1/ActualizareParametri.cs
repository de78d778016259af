/*
 * Loads detection profiles and numeric parameters from MySQL into two Hashtables supplied by the
 * caller, and writes rules or alerts into the rezultate table. Each public method opens the one
 * shared connection, runs its commands and closes it in a finally block. MySQL and
 * invalid-operation errors are not thrown; they come back as a string starting with "eroare: ".
 * The caller's tables are cleared and refilled in place, so whoever holds them sees the new
 * contents.
 */
using System;
using System.Text;
using MySql.Data.MySqlClient;
using System.Data;
using System.Collections;

namespace Project1
{
    public class ActualizareParametri
    {
        /// <summary>
        /// One connection object shared by every method; each method opens it and closes it again
        /// before returning.
        /// </summary>
        private MySqlConnection conexiuneBazaDate;
        /// <summary>
        /// Maps the traffic name in column 0 of profiluri to its Perioada; refilled by actualizare.
        /// </summary>
        private Hashtable parametri;
        /// <summary>
        /// Maps the name in column 0 of parametri to the integer in column 1.
        /// </summary>
        private Hashtable parametriAtacuri;
        /// <summary>
        /// Becomes true after the first actualizare that ends without a caught exception; nothing
        /// sets it back to false.
        /// </summary>
        private bool actualizat;
        
 
        /// <summary>
        /// Builds the connection string from its four parts; no connection is made until a method
        /// calls Open.
        /// </summary>
        public ActualizareParametri(Hashtable parametri_p,Hashtable parametriAtacuri_p, string host, String user, String parola, String bd)
        {
            string conexiune;
            conexiune = "Database=" + bd + ";Data Source=" + host + ";User Id=" + user + ";Password=" + parola;
            conexiuneBazaDate = new MySqlConnection(conexiune);
            parametri = parametri_p;
            parametriAtacuri = parametriAtacuri_p;
            actualizat = false;
        }

        /// <summary>
        /// Same as the other constructor, but with fixed connection settings.
        /// </summary>
        public ActualizareParametri(Hashtable parametri_p, Hashtable parametriAtacuri_p)
        {
            string conexiune;
            conexiune = "Database=proiect_ap;Data Source=203.0.113.10;User Id=proiect_ap;Password=<password>";
            conexiuneBazaDate = new MySqlConnection(conexiune);
            parametri = parametri_p;
            parametriAtacuri = parametriAtacuri_p;
            actualizat = false;
        }

        public  bool Actualizat()
        {
            return actualizat;
        }

         /// <summary>
         /// Reloads both tables and returns a status text with the local time on success, or the
         /// error text otherwise.
         /// </summary>
         public string actualizare()
        {
            String comanda1 = "";
            String comanda2 = "";

      
            MySqlCommand command = null;
            MySqlCommand commandParametri = null;
            MySqlDataReader reader = null;
            Perioada param;
            
            // SELECT * depends on column order: a text name first, then nine integer columns read
            // by position.
            comanda1 = "SELECT * FROM proiect_ap.profiluri";

            comanda2 = "SELECT * FROM proiect_ap.parametri";

            command = new MySqlCommand(comanda1, conexiuneBazaDate);
            commandParametri = new MySqlCommand(comanda2, conexiuneBazaDate);
            

             try
            {
                   conexiuneBazaDate.Open();
                reader = command.ExecuteReader();
                // Clearing comes after Open and the first query succeed, so a failed connection
                // leaves the old profiles in place; a failure while reading leaves the table
                // partly filled.
                parametri.Clear();
                while (reader.Read())
                {
                    param = new Perioada();
                    param.trafic = reader.GetString(0);
                    param.perioada1_ora_incepere = reader.GetInt32(1);
                    param.perioada1_ora_terminare = reader.GetInt32(2);
                    param.perioada1_threshold = reader.GetInt32(3);
                    param.perioada2_ora_incepere = reader.GetInt32(4);
                    param.perioada2_ora_terminare = reader.GetInt32(5);
                    param.perioada2_threshold = reader.GetInt32(6);
                    param.perioada3_ora_incepere = reader.GetInt32(7);
                    param.perioada3_ora_terminare = reader.GetInt32(8);
                    param.perioada3_threshold = reader.GetInt32(9);
                       
                    // Hashtable.Add throws ArgumentException on a repeated traffic name; neither
                    // catch handles it, so it propagates after finally closes the connection.
                    parametri.Add(param.trafic, param);
                }
                // The first reader must be closed before the second command runs, because a MySQL
                // connection allows only one open reader at a time.
                reader.Close();
                reader = commandParametri.ExecuteReader();
                parametriAtacuri.Clear();
                while (reader.Read())
                {
                    // Column 1 must hold an integer; GetInt32 throws on another type.
                    parametriAtacuri.Add(reader.GetString(0), reader.GetInt32(1));
                }
                reader.Close();
            }
            catch (MySqlException e)
            {
                return ("eroare: " + e.Message);
            }
            catch (InvalidOperationException e)
            {
                return ("eroare: " + e.Message);
            }
            finally { conexiuneBazaDate.Close(); }
            // Reached only when no exception was caught, since each catch returns early.
            actualizat = true;
               DateTime t = DateTime.Now;
             return ("Ultima actualizare a profilurilor: " + t.ToString());
        }

         /// <summary>
         /// Empties rezultate with TRUNCATE and returns a confirmation or the error text.
         /// </summary>
         public string stergeRezultate()
         {
             String comanda1 = "";
             MySqlCommand command = null;
             try
             {
                 comanda1 = "TRUNCATE TABLE proiect_ap.rezultate";
                 command = new MySqlCommand(comanda1, conexiuneBazaDate);
                conexiuneBazaDate.Open();
                command.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                return ("eroare: " + e.Message);
            }
            catch (InvalidOperationException e)
            {
                return ("eroare: " + e.Message);
            }
            finally { conexiuneBazaDate.Close(); }
            return  "Rezultatele au fost sterse din baza de date." ;
         }

         /// <summary>
         /// Inserts one row per Regula, holding the list's SyncRoot so that other code locking on
         /// it cannot change the list during the loop.
         /// </summary>
         public string publicaReguli(ArrayList rezultate)
         {
             int i;
             string comanda = null;
             MySqlCommand command = null;
             try
             {
                 lock (rezultate.SyncRoot)
                 {
                     conexiuneBazaDate.Open();
                     
                     for (i = 0; i < rezultate.Count; i++)
                     {
                         // ICMP rows leave out the port column and get their own fixed type text;
                         // every other protocol stores the destination port.
                         if (((Regula)rezultate[i]).protocol != (int)Utils.Utils.Protocol.PROTOCOL_ICMP)
                             comanda = "INSERT INTO proiect_ap.rezultate(sursa, destinatie, port, tip, " +
                                 "limita,pachete,data) VALUES(@sursa, @destinatie, @port, " +
                                 "'depasire limita', @limita, @pachete, @data);";
                         else
                             comanda = "INSERT INTO proiect_ap.rezultate(sursa, destinatie, tip, " +
                                 "limita,pachete,data) VALUES(@sursa, @destinatie, " +
                                 "\'depasire limita ICMP\', @limita, @pachete, @data);";
      
                         command = new MySqlCommand(comanda, conexiuneBazaDate);
                         command.Parameters.AddWithValue("@sursa", ((Regula)rezultate[i]).sursa_ip);
                         command.Parameters.AddWithValue("@destinatie", ((Regula)rezultate[i]).destinatie_ip);
                         command.Parameters.AddWithValue("@port", ((Regula)rezultate[i]).destinatie_port);
                         command.Parameters.AddWithValue("@limita", ((Regula)rezultate[i]).limita);
                         command.Parameters.AddWithValue("@pachete", ((Regula)rezultate[i]).nr_pachete);
                         // The time is sent as text in year-month-day, 24-hour format, e.g.
                         // 9:05:03 PM becomes 21:05:03.
                         command.Parameters.AddWithValue("@data", ((Regula)rezultate[i]).data.ToString("yyyy-MM-dd HH:mm:ss"));
                         // Each row is its own command with no enclosing transaction, so an error
                         // partway through keeps the rows already inserted and returns the error.
                         command.ExecuteNonQuery();
                     }
                 }
             }
             catch (MySqlException e)
            {
                return ("eroare: " + e.Message);
            }
            catch (InvalidOperationException e)
            {
                return ("eroare: " + e.Message);
            }
            finally { conexiuneBazaDate.Close(); }
             // An empty list still opens and closes the connection, then gets this message instead
             // of the success text.
             if (rezultate.Count == 0)
                 return "Nu exista reguli de publicat in baza de date.";
             return "Regulile au fost publicate in baza de date.";
         }


         /// <summary>
         /// Same pattern as publicaReguli, but the type text comes from each Alerta and no port is
         /// stored; an element that is not an Alerta throws an InvalidCastException that neither
         /// catch handles.
         /// </summary>
         public string publicaAlerte(ArrayList rezultate)
         {
             int i;
             string comanda = null;
             MySqlCommand command = null;
             try
             {
                 lock (rezultate.SyncRoot)
                 {
                     conexiuneBazaDate.Open();
                     
                     for (i = 0; i < rezultate.Count; i++)
                     {
                         comanda = "INSERT INTO proiect_ap.rezultate(sursa, destinatie, tip, " +
                             "limita, pachete, data) VALUES(@sursa, @destinatie, @tip, @limita, @pachete, @data);";
                         command = new MySqlCommand(comanda, conexiuneBazaDate);
                         command.Parameters.AddWithValue("@sursa", ((Alerta)rezultate[i]).sursa_ip);
                         command.Parameters.AddWithValue("@destinatie", ((Alerta)rezultate[i]).destinatie_ip);
                         command.Parameters.AddWithValue("@tip", ((Alerta)rezultate[i]).tip);
                         command.Parameters.AddWithValue("@limita", ((Alerta)rezultate[i]).limita);
                         command.Parameters.AddWithValue("@pachete", ((Alerta)rezultate[i]).numar);
                         command.Parameters.AddWithValue("@data", ((Alerta)rezultate[i]).data.ToString("yyyy-MM-dd HH:mm:ss"));
                         command.ExecuteNonQuery();
                     }
                 }
                
             }
             catch (MySqlException e)
            {
                return ("eroare: " + e.Message);
            }
            catch (InvalidOperationException e)
            {
                return ("eroare: " + e.Message);
            }
            finally { conexiuneBazaDate.Close(); }
             if (rezultate.Count == 0)
                 return "Nu exista alerte de publicat in baza de date.";
             return "Alertele au fost publicate in baza de date.";
         }
    }
}
