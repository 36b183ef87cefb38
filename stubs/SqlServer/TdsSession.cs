// Part of the SQL Server stand-in: one client connection spoken to in TDS 7.4 (MS-TDS), through
// PRELOGIN (no encryption), LOGIN7 (any login is accepted) and RPC calls of sp_executesql.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    class TdsSession
    {
        const byte PreLogin = 0x12, Login7 = 0x10, Rpc = 0x03, TabularResult = 0x04;
        const byte NVarChar = 0xE7, NChar = 0xEF, IntN = 0x26;
        const ushort DoneError = 0x02, DoneCount = 0x10, SpExecuteSql = 10;
        const int PacketSize = 4096;
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, case, kana and width ignored, sort id 52.
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        // VERSION 10.0.0.0 and ENCRYPTION 0x02 (not supported), each as token, offset and length.
        static readonly byte[] PreLoginReply =
        {
            0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF,
            0x0A, 0x00, 0x00, 0x00, 0x00, 0x00, 0x02
        };

        readonly Stream stream;
        readonly Database database;

        public TdsSession(Stream stream, Database database)
        {
            this.stream = stream;
            this.database = database;
        }

        /// <summary>
        /// Answers each message until the client closes the connection.
        /// </summary>
        public void Run()
        {
            byte type;
            byte[] message;
            while ((message = ReadMessage(out type)) != null)
            {
                var reply = new BinaryWriter(new MemoryStream());
                if (type == PreLogin)
                {
                    reply.Write(PreLoginReply);
                }
                else if (type == Login7)
                {
                    WriteLoginAck(reply);
                }
                else if (type == Rpc)
                {
                    Execute(message, reply);
                }
                else
                {
                    // Any other packet type, such as a plain SQL batch, gets an error reply here,
                    // where SQL Server would run it.
                    WriteError(reply, "Packet type 0x" + type.ToString("X2") + " is not supported.");
                }
                Send(((MemoryStream)reply.BaseStream).ToArray());
            }
        }

        /// <summary>
        /// Reads packets up to the one with the end-of-message bit; null when the client has gone.
        /// </summary>
        byte[] ReadMessage(out byte type)
        {
            var message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                if (stream.ReadAtLeast(header, 8, false) < 8)
                {
                    type = 0;
                    return null;
                }
                byte[] data = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(data);
                message.Write(data);
            }
            while ((header[1] & 1) == 0);
            type = header[0];
            return message.ToArray();
        }

        /// <summary>
        /// Sends a reply as tabular-result packets of at most PacketSize bytes.
        /// </summary>
        void Send(byte[] reply)
        {
            byte packetId = 1;
            for (int offset = 0; offset == 0 || offset < reply.Length; offset += PacketSize - 8)
            {
                int length = Math.Min(PacketSize - 8, reply.Length - offset);
                bool last = offset + length == reply.Length;
                stream.Write(new byte[] { TabularResult, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 });
                stream.Write(reply, offset, length);
            }
            stream.Flush();
        }

        static void WriteLoginAck(BinaryWriter reply)
        {
            const string program = "SqlServer stand-in";
            reply.Write((byte)0xAD);
            reply.Write((ushort)(1 + 4 + 1 + 2 * program.Length + 4));
            reply.Write((byte)1);
            // TDS 7.4, big-endian on the wire.
            reply.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteBVarChar(reply, program);
            reply.Write(new byte[] { 10, 0, 0, 0 });

            // ENVCHANGE 7: the SQL collation, new value only.
            reply.Write((byte)0xE3);
            reply.Write((ushort)(1 + 1 + Collation.Length + 1));
            reply.Write((byte)7);
            reply.Write((byte)Collation.Length);
            reply.Write(Collation);
            reply.Write((byte)0);
            WriteDone(reply, 0xFD, 0, 0);
        }

        /// <summary>
        /// Runs an sp_executesql call: @stmt, then @params (the declarations), then the values.
        /// </summary>
        void Execute(byte[] message, BinaryWriter reply)
        {
            var result = new BinaryWriter(new MemoryStream());
            try
            {
                var request = new BinaryReader(new MemoryStream(message));
                request.ReadBytes(request.ReadInt32() - 4);
                // Only sp_executesql, called by its procedure id, is served; SQL Server also runs
                // other procedures, including those called by name.
                if (request.ReadUInt16() != 0xFFFF || request.ReadUInt16() != SpExecuteSql)
                    throw new NotSupportedException("Only sp_executesql is supported.");
                request.ReadUInt16();

                var values = new List<KeyValuePair<string, object>>();
                while (request.BaseStream.Position < request.BaseStream.Length)
                {
                    string name = Encoding.Unicode.GetString(request.ReadBytes(2 * request.ReadByte()));
                    request.ReadByte();
                    values.Add(new KeyValuePair<string, object>(name, ReadValue(request)));
                }
                var parameters = new Dictionary<string, object>();
                for (int i = 2; i < values.Count; i++)
                {
                    parameters[values[i].Key] = values[i].Value;
                }
                database.Run((string)values[0].Value, parameters, reader => WriteResult(result, reader));
                reply.Write(((MemoryStream)result.BaseStream).ToArray());
            }
            catch (Exception e)
            {
                WriteError(reply, e.Message);
            }
        }

        static object ReadValue(BinaryReader request)
        {
            byte type = request.ReadByte();
            // Only NVARCHAR, NCHAR and INTN parameters are read, and every other TDS type is
            // refused; SQL Server accepts many more parameter types.
            if (type == NVarChar || type == NChar)
            {
                request.ReadUInt16();
                request.ReadBytes(Collation.Length);
                int length = request.ReadUInt16();
                return length == 0xFFFF ? null : Encoding.Unicode.GetString(request.ReadBytes(length));
            }
            if (type == IntN)
            {
                request.ReadByte();
                switch (request.ReadByte())
                {
                    case 0: return null;
                    case 1: return request.ReadByte();
                    case 2: return request.ReadInt16();
                    case 4: return request.ReadInt32();
                    default: return request.ReadInt64();
                }
            }
            throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
        }

        /// <summary>
        /// Writes the rows with their types: INTN for a column declared as an integer, NVARCHAR for
        /// the rest; then DONEPROC with the row count.
        /// </summary>
        static void WriteResult(BinaryWriter result, SqliteDataReader reader)
        {
            long rows = 0;
            if (reader.FieldCount > 0)
            {
                bool[] integer = new bool[reader.FieldCount];
                result.Write((byte)0x81);
                result.Write((ushort)reader.FieldCount);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Column types come from SQLite's declared type name: any name containing INT
                    // goes out as a 4-byte INTN, and all others as NVARCHAR of 8000 bytes. SQL
                    // Server describes each column by its real type and size.
                    integer[i] = reader.GetDataTypeName(i).IndexOf("INT", StringComparison.OrdinalIgnoreCase) >= 0;
                    // User type 0, flags: nullable.
                    result.Write(0);
                    result.Write((ushort)1);
                    if (integer[i])
                    {
                        result.Write(IntN);
                        result.Write((byte)4);
                    }
                    else
                    {
                        result.Write(NVarChar);
                        result.Write((ushort)8000);
                        result.Write(Collation);
                    }
                    WriteBVarChar(result, reader.GetName(i));
                }
                for (; reader.Read(); rows++)
                {
                    result.Write((byte)0xD1);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (integer[i] && reader.IsDBNull(i))
                        {
                            result.Write((byte)0);
                        }
                        else if (integer[i])
                        {
                            result.Write((byte)4);
                            result.Write(reader.GetInt32(i));
                        }
                        else if (reader.IsDBNull(i))
                        {
                            result.Write((ushort)0xFFFF);
                        }
                        else
                        {
                            byte[] text = Encoding.Unicode.GetBytes(reader.GetString(i));
                            result.Write((ushort)text.Length);
                            result.Write(text);
                        }
                    }
                }
            }
            else
            {
                rows = reader.RecordsAffected;
            }
            WriteDone(result, 0xFE, DoneCount, rows);
        }

        /// <summary>
        /// An ERROR token (number 50000, class 16) followed by DONE with its error bit.
        /// </summary>
        static void WriteError(BinaryWriter reply, string message)
        {
            reply.Write((byte)0xAA);
            reply.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 1 + 4));
            // Every failure is reported as number 50000, state 1, class 16, whatever went wrong;
            // SQL Server sends the number and severity of the actual error.
            reply.Write(50000);
            reply.Write((byte)1);
            reply.Write((byte)16);
            reply.Write((ushort)message.Length);
            reply.Write(Encoding.Unicode.GetBytes(message));
            reply.Write((byte)0);
            reply.Write((byte)0);
            reply.Write(0);
            WriteDone(reply, 0xFD, DoneError, 0);
        }

        static void WriteDone(BinaryWriter writer, byte token, ushort status, long rows)
        {
            writer.Write(token);
            writer.Write(status);
            writer.Write((ushort)0);
            writer.Write(rows);
        }

        static void WriteBVarChar(BinaryWriter writer, string text)
        {
            writer.Write((byte)text.Length);
            writer.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
