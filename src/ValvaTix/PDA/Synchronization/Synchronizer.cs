/*
 * Runs the PDA side of a line-based text protocol with a desktop peer over TCP. Connect performs a
 * greeting handshake, and PrepareOperation requests an operation until the peer stops answering
 * Busy. The typed Send and Receive methods exchange serialized objects one line each, optionally
 * gated by a Get request, and EndOperation settles the operation before DisConnect says goodbye.
 * synchronizationState tracks the protocol phase, and ReceiveMessage reads it to decide whether
 * GoodByeDSK or OperationKo is an expected reply or a failure. Errors surface as
 * SynchonizationException only for the instance whose UID equals
 * Program.ManagerSynchronization.CurrentSyncUID, and other instances swallow them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using ValvaTix.PDA;
using ValvaTix.PDA.DataModel;

namespace ValvaTix.PDA.Synchronization
{
    public class Synchronizer
    {
        /// <summary>
        /// Copied from the static counter uid, which each constructor then increments, so instances
        /// receive 1, 2, 3 in creation order.
        /// </summary>
        int thisUid;
        static int uid=1;
        string host;
        int port;
        TcpClient linkSocket;
        StreamWriter linkWriter;
        StreamReader linkReader;
        SynchronizationProtocolStates synchronizationState;

        /// <summary>
        /// Pause in milliseconds before PrepareOperation resends an operation that the peer
        /// answered with Busy.
        /// </summary>
        static int BusyTimeWaitms = 300;


        public int UID
        {
            get { return thisUid; }
        }
        Stream LinkStream
        {
            get
            {
                // Returns null instead of throwing when there is no socket or when GetStream
                // fails, for example when the client is not connected.
                if (linkSocket == null) return null;
                try
                {
                    return linkSocket.GetStream();
                }
                catch { return null; }
            }
        }
        StreamWriter LinkWriter
        {
            get
            {
                if (linkSocket == null) return null;
                // Created once per socket and cached, and Reset clears it so a new connection gets
                // a fresh writer. If LinkStream is null, the StreamWriter constructor throws and
                // null is returned.
                if (linkWriter == null)
                {
                    try
                    {
                        linkWriter = new StreamWriter(LinkStream);
                    }
                    catch { return null; }
                }
                return linkWriter;
            }
        }
        StreamReader LinkReader
        {
            get
            {
                if (linkSocket == null) return null;
                // Uses the same lazy caching as LinkWriter, and both wrap the one network stream
                // of the socket.
                if (linkReader == null)
                {
                    try
                    {
                        linkReader = new StreamReader(LinkStream);
                    }
                    catch { return null; }
                }
                return linkReader;
            }
        }

        public SynchronizationProtocolStates SynchronizationState
        {
            get { return synchronizationState; }
        }

        public Synchronizer(string host, int port)
        {
            this.host = host;
            this.port = port;
            this.thisUid = uid;
            uid++;
            // No socket is opened here; the first Connect creates it.
            synchronizationState = SynchronizationProtocolStates.DisConnected;
        }

        public void Reset()
        {
            // Closes the socket and drops the cached reader and writer, so the next Connect opens
            // and handshakes a new connection.
            if (linkSocket != null)
                linkSocket.Close();
            linkReader = null;
            linkWriter = null;
            linkSocket = null;
            synchronizationState = SynchronizationProtocolStates.DisConnected;
        }

        /// <summary>
        /// Handshake: sends HelloPDA and expects HelloDSK. If a socket already exists, no handshake
        /// is done and the state just becomes Connected; a failed handshake drops its socket.
        /// </summary>
        public void Connect()
        {
            synchronizationState = SynchronizationProtocolStates.WaitingConnection;
            if (linkSocket == null)
            {
                try
                {
                    linkSocket = new TcpClient();
                    linkSocket.Connect(host, port);
                    SendMessage("HelloPDA");
                }
                catch (Exception e)
                {
                    Reset();
                    throw new SynchonizationException("Error estableciendo conexión: " + e.Message, this.UID);
                }
                // When this instance is not the current sync, ReceiveMessage returns GoodByeDSK in
                // place of an error, which also fails this comparison.
                if (ReceiveMessage() != "HelloDSK")
                {
                    Reset();
                    throw new SynchonizationException("Error estableciendo conexión", this.UID);
                }
            }
            synchronizationState = SynchronizationProtocolStates.Connected;
        }

        public void DisConnect()
        {
            try
            {
                // Set before the exchange so ReceiveMessage accepts GoodByeDSK as the reply
                // instead of treating it as a server-side close.
                synchronizationState = SynchronizationProtocolStates.WaitingDisConnection;
                if (linkSocket != null)
                {
                    string s;
                    try
                    {
                        SendMessage("GoodbyePDA");
                        s = ReceiveMessage();
                        // The socket is dropped before the reply is checked, so a wrong reply
                        // still leaves the connection closed and the state DisConnected.
                        Reset();
                    }
                    catch (Exception e)
                    {
                        Reset();
                        throw new SynchonizationException("Error cerrando conexión: " + e.Message, this.UID);
                    }
                    // The expected reply differs in letter case from the GoodbyePDA sent above,
                    // and the comparison is exact.
                    if (s != "GoodByeDSK")
                        throw new SynchonizationException("Error cerrando conexión", this.UID);
                }
            }
            finally { synchronizationState = SynchronizationProtocolStates.DisConnected; }
        }

        public void PrepareOperation(string operation)
        {
            synchronizationState = SynchronizationProtocolStates.WaitingOperation;
            try
            {
                while (true)
                {
                    SendMessage(operation);
                    // Any reply other than Busy counts as acceptance and its text is discarded.
                    // Busy makes the loop resend the same operation after BusyTimeWaitms, with no
                    // retry limit.
                    if (ReceiveMessage() == "Busy")
                    {
                        System.Threading.Thread.Sleep(BusyTimeWaitms);
                        continue;
                    }
                    break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            synchronizationState = SynchronizationProtocolStates.ServingOperation;
        }

        public bool EndOperation(bool asServer, bool endedOk)
        {
            try
            {
                // EndingOperation makes ReceiveMessage return OperationKo as a value, so the
                // server branch can report false instead of throwing.
                synchronizationState = SynchronizationProtocolStates.EndingOperation;
                bool ok=true;
                // As server, this side announces the end and reads the verdict. Otherwise it waits
                // for the peer's EndOperation, answers with the verdict given by endedOk, and
                // returns true.
                if (asServer)
                {
                    SendMessage("EndOperation");
                    string s = ReceiveMessage();
                    // Any reply other than OperationOk gives false, including GoodByeDSK returned
                    // in place of a swallowed error.
                    if (s != "OperationOk"){ ok = false; }
                }
                else
                {
                    string s;
                    s = ReceiveMessage();
                    if (s != "EndOperation")
                        throw new SynchonizationException("Error ejecutando operacion de sincronización", this.UID);
                    if (endedOk) SendMessage("OperationOk");
                    else SendMessage("OperationKo");
                }
                return ok;
            }
            catch (Exception e)
            { throw e; }
            finally
            { synchronizationState = SynchronizationProtocolStates.Connected; }
        }
        private void WaitGetRequest()
        {
            // Blocks until the peer's next line arrives; anything other than Get is a protocol
            // error.
            string s = ReceiveMessage();
            if (s != "Get")
                throw new SynchonizationException("Error enviando", UID);
        }
        protected void SendObject(IToStringSerializer serializer, object o)
        {
            string text;
            try
            {
                // Serializer failures are rewrapped with UID, while send failures are left to
                // SendMessage's own handling.
                text=serializer.ToStringSerialize(o);
            }catch(Exception e)
            {throw new SynchonizationException("Error serializando objeto: "+e.Message,UID);}
            SendMessage(text);
        }
        protected void SendMessage(string message)
        {
            try
            {
                if (LinkWriter == null)
                    throw new InvalidOperationException("TcpClient not ready");
                // Each message must occupy one line, so CR and LF are removed from the payload;
                // for example, "a\r\nb" goes out as "ab". Flush pushes the line to the socket at
                // once.
                LinkWriter.WriteLine(message.Replace("\r", string.Empty).Replace("\n", string.Empty));
                LinkWriter.Flush();
            }
            catch (Exception e)
            {
                // Raises only for the instance that ManagerSynchronization currently tracks; for
                // any other instance the message is dropped without an error.
                if (Program.ManagerSynchronization.CurrentSyncUID == thisUid)
                    throw new SynchonizationException("Error enviando mensaje: " + e.Message, UID);
            }
        }
        public void SendInt(int number)
        {
            // Sent as decimal text, so 42 becomes the line "42", which ReceiveInt parses back.
            SendMessage(string.Empty + number);
        }
        public void SendNoMore(bool waitGet)
        {
            if (waitGet) WaitGetRequest();
            // NoMore marks the end of an object stream, and ReceiveObject turns it into null.
            SendMessage("NoMore");
        }
        public void SendLecturaConIncidencia(LecturaConIncidencia lectura, bool waitGet)
        {
            // When waitGet is true, the peer must request the object with Get before it is sent,
            // and the other typed sends follow the same pattern.
            if (waitGet)
                WaitGetRequest();
            this.SendObject(DataModelSerializers.LecturaStringSerializer, lectura);
        }
        public void SendContador(Contador contador, bool waitGet)
        {
            if (waitGet)
                WaitGetRequest();
            this.SendObject(DataModelSerializers.ContadorStringSerializer, contador);
        }
        public void SendOrdenRuta(OrdenRuta ordenruta, bool waitGet)
        {
            if (waitGet)
                WaitGetRequest();
            this.SendObject(DataModelSerializers.OrdenRutaStringSerializer, ordenruta);
        }
        public void SendOperario(Operario operario, bool waitGet)
        {
            if (waitGet)
                WaitGetRequest();
            this.SendObject(DataModelSerializers.OperarioStringSerializer, operario);
        }
        public void SendRuta(Ruta ruta, bool waitGet)
        {
            if (waitGet)
                WaitGetRequest();
            this.SendObject(DataModelSerializers.RutaStringSerializer, ruta);
        }
        public void SendOperationsToPerform(string[] operations)
        {
            string s = string.Empty;
            // Joins the operations with '|', so {"A","B","C"} becomes "A|B|C"; a null or empty
            // array sends an empty line.
            if (operations != null && operations.Length>0)
            {
                s += operations[0];
                for (int i = 1; i < operations.Length; i++)
                    s += "|" + operations[i];
            }
            SendMessage(s);
        }

        protected int ReceiveInt()
        {
            string s = this.ReceiveMessage();
            // int.Parse throws FormatException on non-numeric text, including the GoodByeDSK that
            // ReceiveMessage returns in place of an error.
            return int.Parse(s);
        }
        protected object ReceiveObject(IToStringSerializer serializer)
        {
            string text = ReceiveMessage();
            // NoMore ends a stream and comes back as null, so callers of the typed Receive methods
            // must handle null.
            if (text == "NoMore")
                return null;
            try
            {
                return serializer.FromStringDeserialize(text);
            }
            catch (Exception e)
            { throw new SynchonizationException("Error deserializando objeto: " + e.Message, UID); }
        }
        protected string ReceiveMessage()
        {
            try
            {
                if (LinkReader == null)
                    throw new InvalidOperationException("TcpClient not ready");
                // ReadLine blocks until a full line arrives and returns null at end of stream,
                // which is passed through as is.
                string ret = LinkReader.ReadLine();
                if (ret != null)
                    ret = ret.Replace("\r", string.Empty).Replace("\n", string.Empty);
                // GoodByeDSK is a valid reply only while disconnecting; at any other time it means
                // the peer closed, so the link is reset.
                if (ret == "GoodByeDSK" && synchronizationState != SynchronizationProtocolStates.WaitingDisConnection)
                {
                    Reset();
                    throw new SynchonizationException("Connection closed by server", this.UID);
                }
                // OperationKo is accepted only as EndOperation's verdict; elsewhere it reports a
                // failed operation on the peer and resets the link.
                if (ret == "OperationKo" && synchronizationState != SynchronizationProtocolStates.EndingOperation)
                {
                    Reset();
                    throw new SynchonizationException("Operation went wrong in dsk", this.UID);
                }
                return ret;
            }
            catch (Exception e)
            {
                // For the current sync instance, protocol exceptions are rethrown and other errors
                // are wrapped. Any other instance swallows the error and gets GoodByeDSK, so it
                // sees a closed link.
                if (Program.ManagerSynchronization.CurrentSyncUID == thisUid && e is SynchonizationException)
                    throw e;
                else if (Program.ManagerSynchronization.CurrentSyncUID == thisUid)
                    throw new SynchonizationException("Error recibiendo mensaje: " + e.Message, UID);
                return "GoodByeDSK";
            }
        }
        public Contador ReceiveContador(bool sendGet)
        {
            // With sendGet, the PDA requests the object first, mirroring waitGet on the sending
            // side.
            if (sendGet) this.SendMessage("Get");
            return (Contador)ReceiveObject(DataModelSerializers.ContadorStringSerializer);
        }
        public Ruta ReceiveRuta(bool sendGet)
        {
            if (sendGet) this.SendMessage("Get");
            return (Ruta)ReceiveObject(DataModelSerializers.RutaStringSerializer);
        }
        public OrdenRuta ReceiveOrdenRuta(bool sendGet)
        {
            if (sendGet) this.SendMessage("Get");
            return (OrdenRuta)ReceiveObject(DataModelSerializers.OrdenRutaStringSerializer);
        }
        public Operario ReceiveOperario(bool sendGet)
        {
            if (sendGet) this.SendMessage("Get");
            return (Operario)ReceiveObject(DataModelSerializers.OperarioStringSerializer);
        }
        public PDAConfiguration ReceiveConfiguration(bool sendGet)
        {
            if (sendGet) this.SendMessage("Get");
            return (PDAConfiguration)ReceiveObject(DataModelSerializers.PDAConfigurationSerializer);
        }
        public System.Collections.Generic.IList<Contador> ReceiveContadorBundle()
        {
            // A bundle is a count line followed by exactly that many object lines, read without
            // Get requests. A zero count gives an empty list, and a NoMore line inside the bundle
            // adds a null entry.
            int nContadores = this.ReceiveInt();
            System.Collections.Generic.IList<Contador> list = new List<Contador>();
            for (int i = 0; i < nContadores; i++)
            {
                list.Add(this.ReceiveContador(false));
            }
            return list;
        }
        public System.Collections.Generic.IList<OrdenRuta> ReceiveOrdenRutaBundle()
        {
            int nOrdenesRuta = this.ReceiveInt();
            System.Collections.Generic.IList<OrdenRuta> list = new List<OrdenRuta>();
            for (int i = 0; i < nOrdenesRuta; i++)
            {
                list.Add(this.ReceiveOrdenRuta(false));
            }
            return list;
        }
        public System.Collections.Generic.IList<Ruta> ReceiveRutabundle()
        {
            // Uses the same count-then-items format as ReceiveContadorBundle.
            int nRutas = this.ReceiveInt();
            System.Collections.Generic.IList<Ruta> list = new List<Ruta>();
            for (int i = 0; i < nRutas; i++)
            {
                list.Add(this.ReceiveRuta(false));
            }
            return list;
        }
        public System.Collections.Generic.IList<Operario> ReceiveOperarioBundle()
        {
            int nOperarios = this.ReceiveInt();
            System.Collections.Generic.IList<Operario> list = new List<Operario>();
            for (int i = 0; i < nOperarios; i++)
            {
                list.Add(this.ReceiveOperario(false));
            }
            return list;
        }
        public System.Collections.Generic.IList<PDAConfiguration> ReceivePDAConfigurationBundle()
        {
            // Configurations use the same count-then-items format, with each item read through
            // ReceiveConfiguration without a Get.
            int nConfiguraciones = this.ReceiveInt();
            System.Collections.Generic.IList<PDAConfiguration> list = new List<PDAConfiguration>();
            for (int i = 0; i < nConfiguraciones; i++)
            {
                list.Add(this.ReceiveConfiguration(false));
            }
            return list;
        }
    }
}
