/*
 * Wraps a DLScanner barcode reader and turns finished scans into DatoLeido events carrying a
 * parsed number. Each scan's text is normalised to at most eight characters with no leading zeros.
 * InitScanner and DeInitScanner enable and disable reading. Shot holds the soft trigger for a
 * fixed time on a background thread.
 */
using System;
using datalogic.pdc;
namespace ValvaTix.PDA
{
    public class PDAScanner
    {
        private string data;
        private bool scannerAvailable = false;
        DLScanner scanner;
        System.Threading.Thread thread;
        public event PDAScannerDataReadHandler DatoLeido;
        /// <summary>
        /// One instance serves every scan, and its NumContador is overwritten before each raise, so
        /// a handler that keeps it sees later values.
        /// </summary>
        PDAScannerEvent defaultEventArgs = new PDAScannerEvent(0);

        public string Data
        {
            get { return data; }
        }

        public int NumContador
        {
            // Returns -1 when Data is not an integer, such as before any scan when Data is null,
            // an empty string after zero stripping, or "12AB".
            get { try { return int.Parse(Data); } catch { return -1; } }
        }
        public bool IsAvailable
        {
            get { return scannerAvailable; }
        }

        public PDAScanner()
        {
            try
            {
                scanner = new DLScanner();
                scanner.Listeners += new DLScannerListener(ScannerEventHandler);
                // Stays false if the DLScanner constructor throws; InitScanner later sets it from
                // its own outcome.
                scannerAvailable = true;
            }
            catch { }
        }

        private void ScannerEventHandler(DLScannerEvent e, DLScanner sender)
        {
            // Scans are dropped while a synchronization is running.
            if (Program.ManagerSynchronization.Synchronizing) return ;
            if (e == DLScannerEvent.E_FINISH)
            {
                data = scanner.BarcodeDataAsText;
                // For example, "000012345678901" becomes "12345678901" and is then truncated to
                // "12345678". Eight digits always fit an int, and "0000" becomes empty.
                while (data.StartsWith("0"))
                    data = data.Substring(1);
                if (data.Length > 8) data = data.Substring(0, 8);
                defaultEventArgs.NumContador = NumContador;
                // Data is still updated when there is no subscriber or no identified user; only
                // the event is skipped.
                if (DatoLeido != null && Program.ManagerProfile.UserIdentified)
                    DatoLeido(defaultEventArgs, this);
            }
        }

        public void InitScanner()
        {
            try
            {
                scanner.init();
                scanner.scanEnable();
                scannerAvailable = true;
            }
            catch
            {
                scannerAvailable = false;
            }
        }

        public void DeInitScanner()
        {
            try
            {
                scanner.scanDisable();
                scanner.deinit();
            }
            catch { }
        }

        public void StartShot()
        {
            scanner.pressSoftTrigger();
        }

        public void StopShot()
        {
            scanner.releaseSoftTrigger();
        }

        public void Shot(int milliseconds)
        {
            // Press, sleep and release run on a separate thread so the caller is not blocked for
            // the duration.
            thread = new System.Threading.Thread(PressSleepRelease);
            thread.Name = "Shotter thread (TM)";
            thread.Start(milliseconds);
        }
        void PressSleepRelease(object milliseconds)
        {
            StartShot();
            System.Threading.Thread.Sleep((int)milliseconds);
            StopShot();
        }
    }
}
