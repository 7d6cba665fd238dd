// Stands in for SQL Server: answers System.Data.SqlClient over TDS on 127.0.0.1, as far as
// Contrato.Lib's stored procedure calls and their TransactionScope need, and runs the SQL on SQLite.
namespace SqlServer
{
 using System;
 using System.Collections.Generic;
 using System.Data;
 using System.IO;
 using System.Net;
 using System.Net.Sockets;
 using System.Numerics;
 using System.Text;
 using System.Text.RegularExpressions;
 using System.Threading;
 using Microsoft.Data.Sqlite;

 /// <summary>
 /// Loads T-SQL scripts into one SQLite database, keeping each CREATE PROCEDURE's body,
 /// and answers the client's prelogin, login, RPC and transaction requests.
 /// </summary>
 public class TdsServer
 {
  #region Setup
  private static readonly Encoding m_ansi = CodePagesEncodingProvider.Instance.GetEncoding(1252);
  private static readonly byte[] m_collation = Convert.FromHexString("0904D00034");
  private static long m_lastTransaction;
  private readonly string m_connectionString;
  private readonly SqliteConnection m_database;
  private readonly Dictionary<string, string> m_procedures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
  private readonly Dictionary<string, string> m_columnTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
  private readonly TcpListener m_listener;

  /// <summary>
  /// Runs the scripts into a new database and listens on 127.0.0.1 at the port.
  /// </summary>
  public TdsServer(int port, params string[] scripts)
  {
   m_connectionString = "Data Source=contrato" + port + ";Mode=Memory;Cache=Shared;Foreign Keys=True;Pooling=False";
   m_database = new SqliteConnection(m_connectionString);
   m_database.Open();
   foreach (string script in scripts)
    foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
    {
     Match procedure = Regex.Match(batch, @"^\s*CREATE\s+PROCEDURE\s+(\w+)[\s\S]*?\bAS\b([\s\S]*)$", RegexOptions.IgnoreCase);
     if (procedure.Success)
      m_procedures[procedure.Groups[1].Value] = procedure.Groups[2].Value;
     else if (batch.Trim().Length > 0)
      Execute(m_database, batch);
    }
   using (SqliteCommand cmd = new SqliteCommand("SELECT m.name || '.' || p.name, p.type FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table'", m_database))
   using (SqliteDataReader dr = cmd.ExecuteReader())
    while (dr.Read())
     m_columnTypes[dr.GetString(0)] = dr.GetString(1).ToLowerInvariant();
   m_listener = new TcpListener(IPAddress.Loopback, port);
   m_listener.Start();
   new Thread(Accept) { IsBackground = true }.Start();
  }

  /// <summary>
  /// Starts the stand-in: <c>port script.sql [more scripts]</c>.
  /// </summary>
  public static void Main(string[] args)
  {
   new TdsServer(int.Parse(args[0]), args[1..]);
   Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
   Thread.Sleep(Timeout.Infinite);
  }

  /// <summary>Runs SQL that gives no result.</summary>
  private static void Execute(SqliteConnection db, string sql)
  {
   using (SqliteCommand cmd = new SqliteCommand(sql, db))
    cmd.ExecuteNonQuery();
  }
  #endregion

  #region Sessions
  /// <summary>Serves each client that connects on a thread of its own.</summary>
  private void Accept()
  {
   while (true)
    new Thread(Serve) { IsBackground = true }.Start(m_listener.AcceptTcpClient());
  }

  /// <summary>Answers one client's messages, on a SQLite connection of its own, until it leaves.</summary>
  private void Serve(object client)
  {
   using (TcpClient tcp = (TcpClient)client)
   using (SqliteConnection db = new SqliteConnection(m_connectionString))
   {
    db.Open();
    Stream stream = tcp.GetStream();
    try
    {
     while (true)
     {
      byte[] message = ReadMessage(stream, out byte type);
      MemoryStream reply = new MemoryStream();
      BinaryWriter w = new BinaryWriter(reply, Encoding.Unicode);
      // Message types other than prelogin, login, RPC and transaction manager requests, a SQL
      // batch among them, get a reply with no tokens in this stub, whereas SQL Server runs a batch
      // and answers with its results.
      if (type == 0x12)
       w.Write(Convert.FromHexString("00000B00060100110001FF100003E8000002"));
      else if (type == 0x10)
      {
       // Login gets the same reply whatever the message holds, so any user name and password are
       // accepted here, unlike SQL Server, which checks them.
       w.Write(Convert.FromHexString("E3080007050904D0003400AD3200017400000414"));
       w.Write("Microsoft SQL Server".ToCharArray());
       w.Write(Convert.FromHexString("100003E8"));
       WriteDone(w, 0xFD, 0, 0, 0);
      }
      else if (type == 0x03)
       Call(db, message, w);
      else if (type == 0x0E)
       Transaction(db, message, w);
      w.Flush();
      Send(stream, reply.ToArray());
     }
    }
    catch (IOException)
    { }
   }
  }

  /// <summary>Reads one client message, joining the packets that it spans.</summary>
  private static byte[] ReadMessage(Stream stream, out byte type)
  {
   MemoryStream message = new MemoryStream();
   byte[] header = new byte[8];
   do
   {
    stream.ReadExactly(header);
    byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
    stream.ReadExactly(body);
    message.Write(body);
   } while ((header[1] & 0x01) == 0);
   type = header[0];
   return message.ToArray();
  }

  /// <summary>Sends a reply in packets of at most 4096 bytes.</summary>
  private static void Send(Stream stream, byte[] data)
  {
   int offset = 0;
   byte packet = 1;
   do
   {
    int size = Math.Min(data.Length - offset, 4096 - 8);
    bool last = offset + size == data.Length;
    stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packet++, 0 });
    stream.Write(data, offset, size);
    offset += size;
   } while (offset < data.Length);
  }

  /// <summary>Writes a DONE or DONEPROC token.</summary>
  private static void WriteDone(BinaryWriter w, byte token, ushort status, ushort command, long rows)
  {
   w.Write(token);
   w.Write(status);
   w.Write(command);
   w.Write(rows);
  }

  /// <summary>Begins, commits or rolls back the session's transaction.</summary>
  private static void Transaction(SqliteConnection db, byte[] message, BinaryWriter w)
  {
   byte request = message[BitConverter.ToInt32(message, 0)];
   byte[] descriptor = message[10..18];
   if (request == 5)
   {
    Execute(db, "BEGIN");
    w.Write(Convert.FromHexString("E30B000808"));
    w.Write(Interlocked.Increment(ref m_lastTransaction));
    w.Write((byte)0);
   }
   else
   {
    // Any request other than begin (5) or commit (7), savepoint and promote requests included,
    // rolls the transaction back in this stub, while SQL Server handles each transaction manager
    // request on its own terms.
    Execute(db, request == 7 ? "COMMIT" : "ROLLBACK");
    w.Write(Convert.FromHexString(request == 7 ? "E30B00090008" : "E30B000A0008"));
    w.Write(descriptor);
   }
   WriteDone(w, 0xFD, 0, 0, 0);
  }
  #endregion

  #region Procedure calls
  /// <summary>
  /// Runs a kept procedure with the call's parameters bound by name, and writes its
  /// result set and row count, or an error with SQLite's message.
  /// </summary>
  private void Call(SqliteConnection db, byte[] message, BinaryWriter w)
  {
   BinaryReader r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
   r.BaseStream.Position = r.ReadInt32();
   string name = new string(r.ReadChars(r.ReadUInt16()));
   r.ReadUInt16();
   try
   {
    using (SqliteCommand cmd = new SqliteCommand(m_procedures[name], db))
    {
     while (r.BaseStream.Position < message.Length)
     {
      string parameter = new string(r.ReadChars(r.ReadByte()));
      r.ReadByte();
      cmd.Parameters.AddWithValue(parameter, ReadValue(r));
     }
     using (SqliteDataReader dr = cmd.ExecuteReader())
     {
      long rows = 0;
      if (dr.FieldCount > 0)
       rows = WriteResult(dr, w);
      while (dr.NextResult())
      { }
      WriteDone(w, 0xFE, 0x10, 0xC1, dr.FieldCount > 0 ? rows : dr.RecordsAffected);
     }
    }
   }
   catch (Exception e)
   {
    w.Flush();
    w.BaseStream.SetLength(0);
    string error = e.Message;
    w.Write((byte)0xAA);
    w.Write((ushort)(4 + 1 + 1 + 2 + 2 * error.Length + 1 + 1 + 2 * name.Length + 4));
    // Every failure is sent as error 50000 at severity 16 with the .NET exception's message,
    // whether it comes from SQLite, an unknown procedure name or an unsupported parameter type;
    // SQL Server gives each error its own number and text.
    w.Write(50000);
    w.Write((byte)1);
    w.Write((byte)16);
    w.Write((ushort)error.Length);
    w.Write(error.ToCharArray());
    w.Write((byte)0);
    w.Write((byte)name.Length);
    w.Write(name.ToCharArray());
    w.Write(0);
    WriteDone(w, 0xFE, 0x02, 0xE0, 0);
   }
  }

  /// <summary>Reads one parameter's TYPE_INFO and value; a uniqueidentifier as lower-case text.</summary>
  private static object ReadValue(BinaryReader r)
  {
   byte type = r.ReadByte();
   byte[] data;
   switch (type)
   {
    case 0x24:
     r.ReadByte();
     return r.ReadByte() == 0 ? DBNull.Value : new Guid(r.ReadBytes(16)).ToString();
    case 0x68:
     r.ReadByte();
     return r.ReadByte() == 0 ? DBNull.Value : r.ReadByte();
    case 0x23:
     r.ReadInt32();
     r.ReadBytes(5);
     int length = r.ReadInt32();
     data = length == -1 ? null : r.ReadBytes(length);
     break;
    case 0xA7:
    case 0xE7:
     ushort max = r.ReadUInt16();
     r.ReadBytes(5);
     if (max != 0xFFFF)
     {
      ushort size = r.ReadUInt16();
      data = size == 0xFFFF ? null : r.ReadBytes(size);
     }
     else if (r.ReadUInt64() == ulong.MaxValue)
      data = null;
     else
     {
      MemoryStream chunks = new MemoryStream();
      for (int chunk = r.ReadInt32(); chunk != 0; chunk = r.ReadInt32())
       chunks.Write(r.ReadBytes(chunk));
      data = chunks.ToArray();
     }
     break;
    // Any other parameter type fails the whole call in this stub, while SQL Server accepts every
    // type it defines.
    default:
     throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
   }
   if (data == null)
    return DBNull.Value;
   return (type == 0xE7 ? Encoding.Unicode : m_ansi).GetString(data);
  }
  #endregion

  #region Result sets
  /// <summary>
  /// Writes the columns, typed from their declared types, and the rows; gives the row count.
  /// </summary>
  private long WriteResult(SqliteDataReader dr, BinaryWriter w)
  {
   DataTable schema = dr.GetSchemaTable();
   string[] kinds = new string[dr.FieldCount];
   int[] scales = new int[dr.FieldCount];
   w.Write((byte)0x81);
   w.Write((ushort)dr.FieldCount);
   for (int i = 0; i < kinds.Length; i++)
   {
    m_columnTypes.TryGetValue(schema.Rows[i]["BaseTableName"] + "." + schema.Rows[i]["BaseColumnName"], out string type);
    // A result column that does not come straight from a table column is sent as nvarchar(max)
    // here, while SQL Server types each column from its expression.
    kinds[i] = Kind(type ?? "nvarchar");
    w.Write(0);
    w.Write((ushort)0x0009);
    switch (kinds[i])
    {
     case "uniqueidentifier": w.Write(new byte[] { 0x24, 16 }); break;
     case "bit": w.Write(new byte[] { 0x68, 1 }); break;
     case "datetime": w.Write(new byte[] { 0x6F, 8 }); break;
     case "decimal":
      Match size = Regex.Match(type, @"\((\d+),\s*(\d+)\)");
      scales[i] = int.Parse(size.Groups[2].Value);
      w.Write(new byte[] { 0x6A, 17, byte.Parse(size.Groups[1].Value), (byte)scales[i] });
      break;
     default:
      w.Write(new byte[] { 0xE7, 0xFF, 0xFF });
      w.Write(m_collation);
      break;
    }
    w.Write((byte)dr.GetName(i).Length);
    w.Write(dr.GetName(i).ToCharArray());
   }
   long rows = 0;
   for (; dr.Read(); rows++)
   {
    w.Write((byte)0xD1);
    for (int i = 0; i < kinds.Length; i++)
     WriteValue(dr, i, kinds[i], scales[i], w);
   }
   return rows;
  }

  /// <summary>The TDS type that a declared column type is sent as; nvarchar(max) for the rest.</summary>
  private static string Kind(string type)
  {
   foreach (string kind in new string[] { "uniqueidentifier", "bit", "datetime", "decimal" })
    if (type.StartsWith(kind))
     return kind;
   return "nvarchar";
  }

  /// <summary>Writes one row value as its column's kind (and a decimal at its column's scale).</summary>
  private static void WriteValue(SqliteDataReader dr, int i, string kind, int scale, BinaryWriter w)
  {
   if (dr.IsDBNull(i))
   {
    if (kind == "nvarchar")
     w.Write(ulong.MaxValue);
    else
     w.Write((byte)0);
    return;
   }
   switch (kind)
   {
    case "uniqueidentifier":
     w.Write((byte)16);
     w.Write(Guid.Parse(dr.GetString(i)).ToByteArray());
     break;
    case "bit":
     w.Write(new byte[] { 1, (byte)(dr.GetInt64(i) != 0 ? 1 : 0) });
     break;
    case "datetime":
     DateTime date = dr.GetDateTime(i);
     w.Write((byte)8);
     w.Write((date.Date - new DateTime(1900, 1, 1)).Days);
     w.Write((uint)(date.TimeOfDay.Ticks * 300 / TimeSpan.TicksPerSecond));
     break;
    case "decimal":
     decimal value = dr.GetDecimal(i);
     byte[] integer = new BigInteger(Math.Round(Math.Abs(value) * (decimal)Math.Pow(10, scale))).ToByteArray();
     Array.Resize(ref integer, 16);
     w.Write((byte)17);
     w.Write((byte)(value < 0 ? 0 : 1));
     w.Write(integer);
     break;
    default:
     byte[] text = Encoding.Unicode.GetBytes(dr.GetString(i));
     w.Write((long)text.Length);
     if (text.Length > 0)
     {
      w.Write(text.Length);
      w.Write(text);
     }
     w.Write(0);
     break;
   }
  }
  #endregion
 }
}
