// Central: a stand-in for the desktop central station the handheld synchronizes with over TCP
// (protocol: the program's src/ValvaTix/PDA/Synchronization/Synchronizer.cs and src/ValvaTix/PDA/SynchronizationManager.cs).
//
// Start it with:   mono Central.exe <port> <dataFile> <readingsOutputFile>
//   e.g.           mono stubs/Central/bin/Debug/net48/Central.exe 7090 stubs/Central/sample.dat /tmp/lecturas.txt
// It listens on 127.0.0.1:<port> only, serves one handheld at a time until killed, and prints
// "Listening on 127.0.0.1:<port>" once ready. The data file (UTF-8) has the sections [contadores],
// [rutas], [ordenrutas], [operarios] and [configuracion], one record a line in the wire format, '#'
// starting a comment line. Readings received in a session that reaches GoodbyePDA are appended to the
// output file and applied to the stand-in's meters (in memory; the data file is never rewritten).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ValvaTix.PDA.DataModel;

namespace Central
{
    /// <summary>One synchronized table: how its records are parsed, keyed and compared.</summary>
    class Table
    {
        public string Section;
        public IToStringSerializer Serializer;
        public Func<object, string> Key;
        public Func<object, object, bool> Same; // compares only the fields the program sends and can change
        public List<object> Rows = new List<object>(); // in data-file order

        public Table(string section, IToStringSerializer serializer, Func<object, string> key, Func<object, object, bool> same)
        {
            Section = section; Serializer = serializer; Key = key; Same = same;
        }
    }

    /// <summary>Thrown for anything unexpected in a session; the session is closed without commit.</summary>
    class ProtocolException : Exception
    {
        public ProtocolException(string message) : base(message) { }
    }

    static class Program
    {
        const string ConfigSection = "configuracion";
        static readonly Dictionary<string, Table> tables = new Dictionary<string, Table>();
        static readonly List<string> configLines = new List<string>();
        static readonly Dictionary<string, string> opTables = new Dictionary<string, string>
        {
            { "Actualizar contadores", "contadores" },
            { "Actualizar operarios", "operarios" },
            { "Actualizar rutas", "rutas" },
            { "Actualizar orden-rutas", "ordenrutas" },
        };

        static int Main(string[] args)
        {
            int port;
            if (args.Length != 3 || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: Central.exe <port> <dataFile> <readingsOutputFile>");
                return 2;
            }
            DefineTables();
            try { Load(args[1]); }
            catch (Exception e)
            {
                Console.Error.WriteLine("Central: cannot load " + args[1] + ": " + e.Message);
                return 1;
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try { Serve(client.GetStream(), args[2]); }
                    catch (Exception e) { Console.Error.WriteLine("Central: session aborted, nothing committed: " + e.Message); }
                }
            }
        }

        static bool SameSecond(DateTime a, DateTime b)
        {
            return a.Ticks / TimeSpan.TicksPerSecond == b.Ticks / TimeSpan.TicksPerSecond;
        }

        static void DefineTables()
        {
            Add(new Table("contadores", DataModelSerializers.ContadorStringSerializer,
                o => ((Contador)o).NumContador.ToString(),
                (a, b) =>
                {
                    Contador x = (Contador)a, y = (Contador)b;
                    return x.Abonado == y.Abonado && x.Direccion == y.Direccion
                        && x.M3UltimaLectura == y.M3UltimaLectura && SameSecond(x.FechaUltimaLectura, y.FechaUltimaLectura)
                        && x.PrevConsumo == y.PrevConsumo && x.EstimadorMayor == y.EstimadorMayor
                        && x.EstimadorMenor == y.EstimadorMenor;
                }));
            Add(new Table("rutas", DataModelSerializers.RutaStringSerializer,
                o => ((Ruta)o).CodRuta.ToString(),
                (a, b) => ((Ruta)a).Nombre == ((Ruta)b).Nombre));
            Add(new Table("ordenrutas", DataModelSerializers.OrdenRutaStringSerializer,
                o => ((OrdenRuta)o).OrdenRutaKeyString,
                (a, b) => ((OrdenRuta)a).orden == ((OrdenRuta)b).orden));
            Add(new Table("operarios", DataModelSerializers.OperarioStringSerializer,
                o => ((Operario)o).login,
                (a, b) => ((Operario)a).password == ((Operario)b).password && ((Operario)a).nombre == ((Operario)b).nombre));
        }

        static void Add(Table t) { tables.Add(t.Section, t); }

        /// <summary>Reads the data file; throws on an unknown section, a bad record or a repeated key.</summary>
        static void Load(string path)
        {
            string section = null;
            int n = 0;
            foreach (string raw in File.ReadAllLines(path, new UTF8Encoding(false)))
            {
                n++;
                string line = raw.TrimEnd('\r', '\n');
                string trimmed = line.Trim();
                if (trimmed.Length == 0 || trimmed.StartsWith("#"))
                    continue;
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                {
                    section = trimmed.Substring(1, trimmed.Length - 2);
                    if (section != ConfigSection && !tables.ContainsKey(section))
                        throw new FormatException("line " + n + ": unknown section [" + section + "]");
                    continue;
                }
                if (section == null)
                    throw new FormatException("line " + n + ": record outside a section");
                try
                {
                    if (section == ConfigSection)
                    {
                        // Parsed only to be sure the program can parse it (a repeated key throws); sent as written.
                        DataModelSerializers.PDAConfigurationSerializer.FromStringDeserialize(line);
                        configLines.Add(line);
                        continue;
                    }
                    Table t = tables[section];
                    object o = t.Serializer.FromStringDeserialize(line);
                    string key = t.Key(o);
                    foreach (object r in t.Rows)
                        if (t.Key(r) == key)
                            throw new FormatException("repeated key " + key);
                    t.Rows.Add(o);
                }
                catch (Exception e)
                {
                    throw new FormatException("line " + n + " [" + section + "]: " + e.Message);
                }
            }
        }

        /// <summary>Meters as they stand once the readings of this session are applied (copies; data untouched).</summary>
        static List<object> ApplyReadings(List<object> meters, List<LecturaConIncidencia> readings)
        {
            IToStringSerializer s = DataModelSerializers.ContadorStringSerializer;
            List<object> result = new List<object>();
            foreach (object o in meters)
            {
                Contador c = (Contador)o;
                foreach (LecturaConIncidencia l in readings)
                {
                    if (l.NumContador != c.NumContador) continue;
                    if (o == c) c = (Contador)s.FromStringDeserialize(s.ToStringSerialize(c));
                    c.M3UltimaLectura = l.M3;
                    c.FechaUltimaLectura = l.Fecha;
                }
                result.Add(c);
            }
            return result;
        }

        /// <summary>One whole session; commits (readings file, meters) only when it reaches GoodbyePDA.</summary>
        static void Serve(NetworkStream stream, string outputFile)
        {
            StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
            StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
            writer.NewLine = "\r\n";
            Func<string> read = () =>
            {
                string s = reader.ReadLine();
                if (s == null) throw new ProtocolException("connection closed by the program");
                return s.Replace("\r", string.Empty);
            };
            Action<string> send = s => { writer.WriteLine(s); writer.Flush(); };
            Action<string, string> expect = (wanted, got) =>
            {
                if (got != wanted) throw new ProtocolException("expected '" + wanted + "', got '" + got + "'");
            };

            string hello = reader.ReadLine();
            if (hello == null || hello.Replace("\r", string.Empty) != "HelloPDA")
                return; // not the program: close quietly
            send("HelloDSK");

            string[] ops = read().Split('|');
            foreach (string op in ops)
                if (op != "Actualizar lecturas" && op != "Actualizar configuracion" && !opTables.ContainsKey(op))
                    throw new ProtocolException("unknown operation '" + op + "'");

            List<string> readingLines = new List<string>();
            List<LecturaConIncidencia> readings = new List<LecturaConIncidencia>();
            foreach (string op in ops)
            {
                expect(op, read());
                send("Ready"); // any line but Busy is the go-ahead
                if (op == "Actualizar lecturas")
                {
                    for (string line = read(); line != "NoMore"; line = read())
                    {
                        readings.Add((LecturaConIncidencia)Parse(DataModelSerializers.LecturaStringSerializer, line));
                        readingLines.Add(line);
                    }
                    expect("EndOperation", read());
                    send("OperationOk");
                    continue;
                }
                if (op == "Actualizar configuracion")
                {
                    send(configLines.Count.ToString());
                    foreach (string line in configLines) send(line);
                }
                else
                    Exchange(tables[opTables[op]], readings, read, send);
                send("EndOperation");
                expect("OperationOk", read());
            }
            expect("GoodbyePDA", read());

            // Commit: the readings go to the output file and into the stand-in's meters.
            if (readingLines.Count > 0)
                File.AppendAllText(outputFile, string.Join("\n", readingLines.ToArray()) + "\n", new UTF8Encoding(false));
            tables["contadores"].Rows = ApplyReadings(tables["contadores"].Rows, readings);
            send("GoodByeDSK");
            Console.Error.WriteLine("Central: session done: " + string.Join(", ", ops) + "; " + readingLines.Count + " readings");
        }

        static object Parse(IToStringSerializer serializer, string line)
        {
            try { return serializer.FromStringDeserialize(line); }
            catch (Exception e) { throw new ProtocolException("bad record '" + line + "': " + e.Message); }
        }

        /// <summary>Reads the program's table, answers with the delete, update and insert bundles.</summary>
        static void Exchange(Table t, List<LecturaConIncidencia> readings, Func<string> read, Action<string> send)
        {
            int n;
            string count = read();
            if (!int.TryParse(count, out n) || n < 0)
                throw new ProtocolException("bad count '" + count + "'");
            List<object> mine = t.Section == "contadores" ? ApplyReadings(t.Rows, readings) : t.Rows;
            Dictionary<string, object> ours = new Dictionary<string, object>();
            foreach (object o in mine) ours.Add(t.Key(o), o);

            Dictionary<string, object> theirs = new Dictionary<string, object>();
            List<object> delete = new List<object>(), update = new List<object>(), insert = new List<object>();
            for (int i = 0; i < n; i++)
            {
                object o = Parse(t.Serializer, read());
                string key = t.Key(o);
                if (theirs.ContainsKey(key))
                    throw new ProtocolException("program sent key " + key + " twice");
                theirs.Add(key, o);
                if (!ours.ContainsKey(key)) delete.Add(o);
            }
            foreach (object o in mine)
            {
                object other;
                if (!theirs.TryGetValue(t.Key(o), out other)) insert.Add(o);
                else if (!t.Same(o, other)) update.Add(o);
            }
            foreach (List<object> bundle in new List<object>[] { delete, update, insert })
            {
                send(bundle.Count.ToString());
                foreach (object o in bundle)
                {
                    if (o is Contador) ((Contador)o).fk_lecturaActual = -1;
                    send(t.Serializer.ToStringSerialize(o));
                }
            }
        }
    }
}
