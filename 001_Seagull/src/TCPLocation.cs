using System;

/// <summary>
/// A client's network printer address, kept in the port list as the value "tcp:address:port".
/// </summary>
[Serializable]
public class TCPLocation
{
    private string m_address;
    private int m_port;

    public TCPLocation(string address, int port)
    {
        m_address = address;
        m_port = port;
    }

    public string Value
    {
        get { return "tcp:" + m_address + ":" + m_port; }
    }

    public string Description
    {
        get { return m_address + ":" + m_port; }
    }

    /// <summary>Parses "tcp:address:port"; null when the text is not such a value.</summary>
    public static TCPLocation FromValue(string value)
    {
        string[] parts = value.Split(':');
        int port;
        if (parts.Length != 3 || parts[0] != "tcp" || parts[1].Length == 0 || !int.TryParse(parts[2], out port))
            return null;
        return new TCPLocation(parts[1], port);
    }

    public override bool Equals(object obj)
    {
        TCPLocation other = obj as TCPLocation;
        return other != null && other.Value == Value;
    }

    public override int GetHashCode()
    {
        return Value.GetHashCode();
    }

    public override string ToString()
    {
        return Value;
    }
}
