// Stands in for SQL Server (none can run here): one client connection in the TDS protocol (7.4,
// without encryption) as System.Data.SqlClient speaks it, served by PostgreSQL through Npgsql with
// the login's user, password and database. A stored procedure call runs as the PostgreSQL function
// of that name, with the parameters in named notation; sp_executesql and SQL batches run their
// statement with [brackets] turned into "quotes". Parameters are sent untyped, so PostgreSQL casts
// them as the function or column needs. Under SET NO_BROWSETABLE ON (CommandBehavior.KeyInfo) a
// result carries the base table, columns and key of the function's return type, which is what
// SqlCommandBuilder needs to write back to that table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace LMP.Stubs.SqlServer
{
    public class TdsSession
    {
        /// <summary>
        /// Replies are cut into packets of this fixed size whatever size the client asked for at
        /// login, whereas SQL Server uses the packet size it agrees on with the client.
        /// </summary>
        private const int PacketSize = 4096;
        private const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly Type[] FixedKinds = { typeof(int), typeof(long), typeof(short), typeof(Guid), typeof(bool), typeof(double) };

        private class RpcParameter
        {
            public string Name;
            public bool Output;
            public object Value;
        }

        private class BaseColumn
        {
            public string Table;
            public bool Key;
            public bool Identity;
        }

        private readonly TcpClient _Client;
        private readonly Stream _Stream;
        private readonly string _PostgreSQL;
        private readonly MemoryStream _Out = new MemoryStream();
        private readonly BinaryWriter _Writer;
        private NpgsqlConnection _Connection;
        private bool _BrowseMode;
        private bool _FormatOnly;

        public TdsSession(TcpClient Client, string PostgreSQL)
        {
            _Client = Client;
            _Stream = Client.GetStream();
            _PostgreSQL = PostgreSQL;
            _Writer = new BinaryWriter(_Out);
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    var reader = new BinaryReader(new MemoryStream(message));
                    switch (type)
                    {
                        case 0x12: _Writer.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2 }); break; // PRELOGIN: version, encryption not supported
                        case 0x10: Login(reader); break;
                        case 0x01: Batch(reader); break;
                        case 0x03: Rpc(reader); break;
                        // Nothing is cancelled here, because each request runs to its end before
                        // the next message is read; attention only gets the acknowledging DONE.
                        case 0x06: Done(DoneToken, 0x20, 0, 0); break; // attention
                    }
                    Send();
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException))
                    Console.Error.WriteLine(e);
            }
            finally
            {
                if (_Connection != null)
                    _Connection.Dispose();
                _Client.Close();
            }
        }

        #region Packets

        private byte[] ReadMessage(out byte Type)
        {
            var body = new MemoryStream();
            byte[] header;
            Type = 0;
            do
            {
                header = ReadExactly(8);
                byte[] part = header == null ? null : ReadExactly((header[2] << 8 | header[3]) - 8);
                if (part == null)
                    return null;
                body.Write(part, 0, part.Length);
            } while ((header[1] & 0x01) == 0);
            Type = header[0];
            return body.ToArray();
        }

        private byte[] ReadExactly(int Count)
        {
            var buffer = new byte[Count];
            for (int read = 0, n; read < Count; read += n)
                if ((n = _Stream.Read(buffer, read, Count - read)) == 0)
                    return null;
            return buffer;
        }

        private void Send()
        {
            byte[] data = _Out.ToArray();
            _Out.SetLength(0);
            for (int offset = 0, id = 1; offset < data.Length; id++)
            {
                int length = Math.Min(PacketSize - 8, data.Length - offset);
                byte last = (byte)(offset + length == data.Length ? 1 : 0);
                // The SPID field is always 0 here, whereas SQL Server puts the session's id in it.
                _Stream.Write(new byte[] { 0x04, last, (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, (byte)id, 0 }, 0, 8);
                _Stream.Write(data, offset, length);
                offset += length;
            }
        }

        #endregion

        #region Requests

        private void Login(BinaryReader Reader)
        {
            byte[] password = LoginField(Reader, 44);
            for (int i = 0; i < password.Length; i++)
            {
                int b = password[i] ^ 0xA5;
                password[i] = (byte)((b << 4 | b >> 4) & 0xFF);
            }
            var settings = new NpgsqlConnectionStringBuilder(_PostgreSQL);
            settings.Username = Encoding.Unicode.GetString(LoginField(Reader, 40));
            settings.Password = Encoding.Unicode.GetString(password);
            string database = Encoding.Unicode.GetString(LoginField(Reader, 68));
            if (database.Length > 0)
                settings.Database = database;
            try
            {
                _Connection = new NpgsqlConnection(settings.ConnectionString);
                _Connection.Open();
            }
            catch (Exception e)
            {
                // The client gets SQL Server's login-failure number but PostgreSQL's reason, not
                // SQL Server's own login-failed text.
                Error(18456, 14, e.Message);
                Done(DoneToken, DoneError, 0, 0);
                return;
            }
            Token(0xAD, w => { w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(w, "SQL Server stand-in"); w.Write(new byte[] { 11, 0, 0, 0 }); });
            // Only the collation is announced, whereas SQL Server also sends database, language
            // and packet-size changes after a login.
            Token(0xE3, w => { w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0); });
            Done(DoneToken, 0, 0, 0);
        }

        private static byte[] LoginField(BinaryReader Reader, int Position)
        {
            Reader.BaseStream.Position = Position;
            int offset = Reader.ReadUInt16(), length = Reader.ReadUInt16() * 2;
            Reader.BaseStream.Position = offset;
            return Reader.ReadBytes(length);
        }

        private void Batch(BinaryReader Reader)
        {
            Reader.BaseStream.Position = Reader.ReadInt32();
            string text = Encoding.Unicode.GetString(Reader.ReadBytes((int)(Reader.BaseStream.Length - Reader.BaseStream.Position)));
            // SqlClient's own SET statements around a KeyInfo or SchemaOnly call.
            text = Regex.Replace(text, @"\bSET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\s*;?", m =>
            {
                bool on = m.Groups[2].Value.ToUpperInvariant() == "ON";
                if (m.Groups[1].Value.ToUpperInvariant() == "FMTONLY")
                    _FormatOnly = on;
                else
                    _BrowseMode = on;
                return string.Empty;
            }, RegexOptions.IgnoreCase).Trim();
            var command = new NpgsqlCommand(Translate(text), _Connection);
            Execute(DoneToken, () => { if (text.Length > 0) WriteResults(command, DoneToken, null, false); });
        }

        private void Rpc(BinaryReader Reader)
        {
            Reader.BaseStream.Position = Reader.ReadInt32();
            int nameLength = Reader.ReadUInt16();
            // Of the procedure ids only 10 (sp_executesql) is known; any other id becomes the name
            // ?, while SQL Server runs each of its well-known procedures.
            string name = nameLength == 0xFFFF ? (Reader.ReadUInt16() == 10 ? "sp_executesql" : "?") : Encoding.Unicode.GetString(Reader.ReadBytes(nameLength * 2));
            Reader.ReadUInt16();
            var parameters = new List<RpcParameter>();
            while (Reader.BaseStream.Position < Reader.BaseStream.Length)
            {
                string parameterName = Encoding.Unicode.GetString(Reader.ReadBytes(Reader.ReadByte() * 2));
                byte status = Reader.ReadByte();
                object value = ReadValue(Reader);
                if ((status & 0x02) == 0) // a parameter sent as default is left to the function's DEFAULT
                    parameters.Add(new RpcParameter { Name = parameterName, Output = (status & 0x01) != 0, Value = value });
            }

            var command = new NpgsqlCommand { Connection = _Connection };
            string function = null;
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                command.CommandText = Translate((string)parameters[0].Value);
                foreach (RpcParameter parameter in parameters.Skip(2))
                    command.Parameters.Add(Parameter(parameter.Name.TrimStart('@'), parameter.Value));
            }
            else
            {
                function = Identifier(name.Substring(name.LastIndexOf('.') + 1));
                command.CommandText = "SELECT * FROM " + function + "(" + string.Join(", ", parameters.Select((p, i) => Identifier(p.Name.TrimStart('@')) + " => @p" + i)) + ")";
                for (int i = 0; i < parameters.Count; i++)
                    command.Parameters.Add(Parameter("p" + i, parameters[i].Value));
            }

            Execute(DoneProcToken, () =>
            {
                Dictionary<string, BaseColumn> keys = _BrowseMode && function != null ? KeyInfo(function) : null;
                Dictionary<string, object> row = WriteResults(command, DoneInProcToken, keys, parameters.Any(p => p.Output));
                // The return status is always 0, unlike SQL Server, which returns the value of the
                // procedure's RETURN.
                _Writer.Write((byte)0x79); // RETURNSTATUS 0
                _Writer.Write(0);
                for (int i = 0; i < parameters.Count; i++)
                {
                    if (!parameters[i].Output)
                        continue;
                    object value;
                    row.TryGetValue(parameters[i].Name.TrimStart('@').ToLowerInvariant(), out value);
                    Type kind = Kind(value == null ? typeof(string) : value.GetType());
                    _Writer.Write((byte)0xAC); // RETURNVALUE
                    _Writer.Write((ushort)i);
                    BVarChar(_Writer, parameters[i].Name);
                    _Writer.Write((byte)1);
                    _Writer.Write(0);
                    _Writer.Write((ushort)0);
                    WriteTypeInfo(_Writer, kind);
                    WriteValue(_Writer, kind, value);
                }
            });
        }

        /// <summary>Runs a request; a failure is answered as an error of class 16 with PostgreSQL's message.</summary>
        private void Execute(byte Token, Action Body)
        {
            long start = _Out.Length;
            try
            {
                Body();
                Done(Token, 0, 0, 0);
            }
            catch (Exception e)
            {
                _Out.SetLength(start);
                var postgres = e as PostgresException;
                // Every failure carries error number 50000, whereas SQL Server sends the number of
                // the actual error.
                Error(50000, 16, postgres != null ? postgres.MessageText : e.Message);
                Done(Token, DoneError, 0, 0);
            }
        }

        private static string Translate(string Sql)
        {
            return Regex.Replace(Sql, @"\[([^\]]*)\]", "\"$1\"");
        }

        private static string Identifier(string Name)
        {
            return "\"" + Name.Trim('[', ']').Replace("\"", string.Empty).ToLowerInvariant() + "\"";
        }

        private static NpgsqlParameter Parameter(string Name, object Value)
        {
            object text = Value == null ? DBNull.Value
                : Value is bool ? ((bool)Value ? "true" : "false")
                : Value is double ? ((double)Value).ToString("R", CultureInfo.InvariantCulture)
                : (object)Convert.ToString(Value, CultureInfo.InvariantCulture);
            return new NpgsqlParameter(Name, NpgsqlDbType.Unknown) { Value = text };
        }

        /// <summary>The base table behind a function that returns SETOF a table: each column with its key and identity flags.</summary>
        private Dictionary<string, BaseColumn> KeyInfo(string Function)
        {
            var columns = new Dictionary<string, BaseColumn>();
            using (var command = new NpgsqlCommand(
                "SELECT c.relname, a.attname, coalesce(a.attnum = ANY(i.indkey), false), a.attidentity <> '' " +
                "FROM pg_proc p JOIN pg_type t ON t.oid = p.prorettype JOIN pg_class c ON c.oid = t.typrelid " +
                "JOIN pg_attribute a ON a.attrelid = c.oid AND a.attnum > 0 AND NOT a.attisdropped " +
                "LEFT JOIN pg_index i ON i.indrelid = c.oid AND i.indisprimary WHERE p.proname = @name", _Connection))
            {
                command.Parameters.AddWithValue("name", Function.Trim('"'));
                using (NpgsqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        columns[reader.GetString(1)] = new BaseColumn { Table = reader.GetString(0), Key = reader.GetBoolean(2), Identity = reader.GetBoolean(3) };
            }
            return columns;
        }

        private static object ReadValue(BinaryReader Reader)
        {
            byte type = Reader.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x24: // GUID
                case 0x68: // BITN
                case 0x6D: // FLTN
                    Reader.ReadByte();
                    byte[] data = Reader.ReadBytes(Reader.ReadByte());
                    if (data.Length == 0)
                        return null;
                    if (type == 0x24)
                        return new Guid(data);
                    if (type == 0x68)
                        return data[0] != 0;
                    if (type == 0x6D)
                        return data.Length == 8 ? BitConverter.ToDouble(data, 0) : BitConverter.ToSingle(data, 0);
                    return data.Length == 8 ? BitConverter.ToInt64(data, 0) : data.Length == 4 ? BitConverter.ToInt32(data, 0) : data.Length == 2 ? BitConverter.ToInt16(data, 0) : data[0];
                case 0xE7: // NVARCHAR
                    bool max = Reader.ReadUInt16() == 0xFFFF;
                    Reader.ReadBytes(5);
                    int length = max ? 0 : Reader.ReadUInt16();
                    byte[] text = max ? ReadPlp(Reader) : length == 0xFFFF ? null : Reader.ReadBytes(length);
                    return text == null ? null : Encoding.Unicode.GetString(text);
                case 0x63: // NTEXT
                    Reader.ReadBytes(9);
                    int size = Reader.ReadInt32();
                    return size < 0 ? null : Encoding.Unicode.GetString(Reader.ReadBytes(size));
                default:
                    // Any other parameter type throws before Execute is reached, so the session
                    // ends with no reply, whereas SQL Server accepts every TDS type.
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
            }
        }

        private static byte[] ReadPlp(BinaryReader Reader)
        {
            if (Reader.ReadUInt64() == ulong.MaxValue)
                return null;
            var data = new MemoryStream();
            for (int chunk; (chunk = Reader.ReadInt32()) > 0; )
                data.Write(Reader.ReadBytes(chunk), 0, chunk);
            return data.ToArray();
        }

        #endregion

        #region Results

        /// <summary>
        /// Writes each result of the command. With Capture, the first row of the result is returned
        /// by column name instead (the values of output parameters).
        /// </summary>
        private Dictionary<string, object> WriteResults(NpgsqlCommand Command, byte Token, Dictionary<string, BaseColumn> Keys, bool Capture)
        {
            var row = new Dictionary<string, object>();
            using (NpgsqlDataReader reader = Command.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0 || reader.GetDataTypeName(0) == "void")
                        continue;
                    Type[] kinds = Enumerable.Range(0, reader.FieldCount).Select(i => Kind(reader.GetFieldType(i))).ToArray();
                    if (Capture)
                    {
                        if (reader.Read())
                            for (int i = 0; i < kinds.Length; i++)
                                row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        continue;
                    }
                    WriteColumns(reader, kinds, Keys);
                    long rows = 0;
                    // Under SET FMTONLY ON the command still runs here and only its rows are left
                    // out, whereas SQL Server runs nothing and returns the metadata alone.
                    while (!_FormatOnly && reader.Read())
                    {
                        _Writer.Write((byte)0xD1);
                        for (int i = 0; i < kinds.Length; i++)
                            WriteValue(_Writer, kinds[i], reader.GetValue(i));
                        rows++;
                    }
                    Done(Token, DoneMore | DoneCount, 0xC1, rows);
                } while (reader.NextResult());
                if (reader.RecordsAffected >= 0)
                    Done(Token, DoneMore | DoneCount, 0, reader.RecordsAffected);
            }
            return row;
        }

        private void WriteColumns(NpgsqlDataReader Reader, Type[] Kinds, Dictionary<string, BaseColumn> Keys)
        {
            var bases = new BaseColumn[Kinds.Length];
            _Writer.Write((byte)0x81);
            _Writer.Write((ushort)Kinds.Length);
            for (int i = 0; i < Kinds.Length; i++)
            {
                if (Keys != null)
                    Keys.TryGetValue(Reader.GetName(i), out bases[i]);
                _Writer.Write(0);
                // Every column is declared nullable, whereas SQL Server sends each column's real
                // nullability and updatability.
                _Writer.Write((ushort)(0x09 | (bases[i] != null && bases[i].Identity ? 0x10 : 0))); // nullable, updatability unknown, identity
                WriteTypeInfo(_Writer, Kinds[i]);
                BVarChar(_Writer, Reader.GetName(i));
            }
            BaseColumn table = bases.FirstOrDefault(b => b != null);
            if (table == null)
                return;
            Token(0xA4, w => { w.Write((byte)1); w.Write((ushort)table.Table.Length); w.Write(Encoding.Unicode.GetBytes(table.Table)); });
            Token(0xA5, w =>
            {
                for (int i = 0; i < bases.Length; i++)
                    w.Write(new byte[] { (byte)(i + 1), (byte)(bases[i] == null ? 0 : 1), (byte)(bases[i] == null ? 0x04 : bases[i].Key ? 0x08 : 0) });
            });
        }

        private static Type Kind(Type Type)
        {
            if (Type == typeof(float) || Type == typeof(decimal))
                return typeof(double);
            // Dates, binary data and every other type go out as nvarchar(max) text, and float and
            // decimal both go out as float, unlike SQL Server, which sends each column in its own
            // type.
            return FixedKinds.Contains(Type) ? Type : typeof(string);
        }

        private static void WriteTypeInfo(BinaryWriter Writer, Type Kind)
        {
            if (Kind == typeof(string))
            {
                Writer.Write((byte)0xE7);
                Writer.Write((ushort)0xFFFF);
                Writer.Write(Collation);
                return;
            }
            byte type = Kind == typeof(Guid) ? (byte)0x24 : Kind == typeof(bool) ? (byte)0x68 : Kind == typeof(double) ? (byte)0x6D : (byte)0x26;
            Writer.Write(type);
            Writer.Write((byte)ValueBytes(Kind, Kind == typeof(Guid) ? (object)Guid.Empty : Convert.ChangeType(0, Kind)).Length);
        }

        private static void WriteValue(BinaryWriter Writer, Type Kind, object Value)
        {
            bool isNull = Value == null || Value is DBNull;
            if (Kind == typeof(string))
            {
                byte[] text = isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(Value, CultureInfo.InvariantCulture));
                Writer.Write(isNull ? ulong.MaxValue : (ulong)text.Length);
                if (isNull)
                    return;
                if (text.Length > 0)
                {
                    Writer.Write(text.Length);
                    Writer.Write(text);
                }
                Writer.Write(0);
                return;
            }
            byte[] data = isNull ? new byte[0] : ValueBytes(Kind, Kind == typeof(Guid) ? Value : Convert.ChangeType(Value, Kind, CultureInfo.InvariantCulture));
            Writer.Write((byte)data.Length);
            Writer.Write(data);
        }

        private static byte[] ValueBytes(Type Kind, object Value)
        {
            if (Value is Guid)
                return ((Guid)Value).ToByteArray();
            if (Value is bool)
                return new[] { (byte)((bool)Value ? 1 : 0) };
            if (Value is double)
                return BitConverter.GetBytes((double)Value);
            if (Value is long)
                return BitConverter.GetBytes((long)Value);
            if (Value is short)
                return BitConverter.GetBytes((short)Value);
            return BitConverter.GetBytes((int)Value);
        }

        #endregion

        #region Tokens

        /// <summary>Writes a token with a two-byte length.</summary>
        private void Token(byte Type, Action<BinaryWriter> Body)
        {
            _Writer.Write(Type);
            var body = new MemoryStream();
            Body(new BinaryWriter(body));
            _Writer.Write((ushort)body.Length);
            body.WriteTo(_Out);
        }

        private void Done(byte Token, ushort Status, ushort Command, long Count)
        {
            _Writer.Write(Token);
            _Writer.Write(Status);
            _Writer.Write(Command);
            _Writer.Write(Count);
        }

        private void Error(int Number, byte Class, string Message)
        {
            Token(0xAA, w =>
            {
                w.Write(Number);
                w.Write((byte)1);
                w.Write(Class);
                w.Write((ushort)Message.Length);
                w.Write(Encoding.Unicode.GetBytes(Message));
                BVarChar(w, "LMP");
                BVarChar(w, string.Empty);
                w.Write(0);
            });
        }

        private static void BVarChar(BinaryWriter Writer, string Text)
        {
            Writer.Write((byte)Text.Length);
            Writer.Write(Encoding.Unicode.GetBytes(Text));
        }

        #endregion
    }
}
