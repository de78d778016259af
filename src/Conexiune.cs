/// <summary>
/// Identifies a connection by source, destination and port; Equals compares all three and
/// GetHashCode agrees with it, so instances can serve as Hashtable keys.
/// </summary>
class Conexiune
{
    public string sursa;
    public string destinatie;
    public int port;

    public override bool Equals(object obj)
    {
        if (obj.GetType() != this.GetType())
            return false;

        Conexiune conn = ((Conexiune)obj);
       
        if (sursa.Equals(conn.sursa) != true)
            return false;

        if (destinatie.Equals(conn.destinatie) != true)
            return false;

        if ( port != conn.port)
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Summing the hashes gives a swapped source/destination pair the same code, but Equals
        // still tells the two apart.
        return sursa.GetHashCode() + destinatie.GetHashCode() + port.GetHashCode();
    }
}
