using System;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Interface;
using ElleRa.Utils.AtomicTimer;
using ElleRa.Utils.PowerManagement;
using ElleRa.Utils.ConnectivityDaemon;


namespace ValvaTix.PDA
{
	/// <summary>
	/// Main class for Program with all the system.
	/// </summary>
	public static class Program
	{
		#region SYSTEM_POWER_STATUS_EX2 Class
		/// <summary>
		/// Field order and widths follow the native power status layout that
		/// GetSystemPowerStatusEx2 fills in; reordering or resizing a field shifts every value
		/// after it.
		/// </summary>
		public class SYSTEM_POWER_STATUS_EX2 {
			public byte ACLineStatus;
			public byte BatteryFlag;
			public byte BatteryLifePercent;
			public byte Reserved1;
			public uint BatteryLifeTime;
			public uint BatteryFullLifeTime;
			public byte Reserved2;
			public byte BackupBatteryFlag;
			public byte BackupBatteryLifePercent;
			public byte Reserved3;
			public uint BackupBatteryLifeTime;
			public uint BackupBatteryFullLifeTime;
			public uint BatteryVoltage;
			public uint BatteryCurrent;
			public uint BatteryAverageCurrent;
			public uint BatteryAverageInterval;
			public uint BatterymAHourConsumed;
			public uint BatteryTemperature;
			public uint BackupBatteryVoltage;
			public byte BatteryChemistry;
		}
		#endregion
		#region SYSTEM_POWER_STATUS_EX Class
		/// <summary>
		/// Passed as a class, so the native call receives a reference and writes straight into this
		/// instance.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class SYSTEM_POWER_STATUS_EX {
			public byte ACLineStatus;
			public byte BatteryFlag;
			public byte BatteryLifePercent;
			public byte Reserved1;
			public uint BatteryLifeTime;
			public uint BatteryFullLifeTime;
			public byte Reserved2;
			public byte BackupBatteryFlag;
			public byte BackupBatteryLifePercent;
			public byte Reserved3;
			public uint BackupBatteryLifeTime;
			public uint BackupBatteryFullLifeTime;
		}

		[DllImport("coredll", EntryPoint = "GetSystemPowerStatusEx")]
		static extern uint GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX lpSystemPowerStatus, bool fUpdate);

		[DllImport("coredll", EntryPoint = "GetSystemPowerStatusEx2")]
		static extern uint GetSystemPowerStatusEx2(SYSTEM_POWER_STATUS_EX2 lpSystemPowerStatus, uint dwLen, bool fUpdate);
		#endregion
		
		/// <summary>Name of the system (MachineName in Pocket PC configuration)</summary>
		private static string machineName = "PDA-WM5";
		/// <summary>Minutes between two alerts of battery low</summary>
		public const int MinutesBetweenAlerts = 1;
		/// <summary>Current state of the program</summary>
		private static ApplicationStates state;
		/// <summary>Previous state of the program</summary>
		private static ApplicationStates previousState;
		/// <summary>An instance of the PDAScanner</summary>
		private static PDAScanner scanner;
		/// <summary>An instance of FormManager</summary>
		private static FormManager formManager;

		#region Managers
		private static DataManager dataManager;
		private static ImageManager imageManager;
		private static ProfileManager profileManager;
		private static RouteManager routeManager;
		private static SynchronizationManager synchronizationManager;
		public static ConnectivityDaemon connectivityDaemon;
		#endregion

		#region Private Variables
		private static bool stopInfo;
		private static Thread infoThread;
		#endregion

		#region Public variables for paint methods
		/// <summary>Current LocalTime (updated every second)</summary>
		public static DateTime LocalTime;
		/// <summary>Current LocalBattery (updated every second)</summary>
		public static byte LocalBattery;
		public static bool AlertShown = false;
		public static bool BatteryWasAboveLowLevel = true;
		public static DateTime LastAlertTime = DateTime.Now;
		#endregion
		#region Form Loading
		/// <summary>Singleton instance of the Loading form</summary>
		private static Loading loadingForm;
		#endregion

		#region Properties

		#region MachineName
		/// <summary>Name of the system (MachineName in Pocket PC configuration)</summary>
		public static string MachineName
		{
			get { return machineName; }
		}
		#endregion

		#region State and PreviousState
		/// <summary>Current state of the program</summary>
		public static ApplicationStates State
		{
			get { return state; }
			set
			{
				// Setting the same state twice keeps PreviousState pointing at the last different
				// state instead of overwriting it with the current one.
				if (state != value)
				{
					previousState = state;
					state = value;
				}
			}
		}

		/// <summary>Previous state of the program</summary>
		public static ApplicationStates PreviousState
		{
			get { return previousState; }
		}
		#endregion

		#region Scanner and ScannerAvailable
		/// <summary>Singleton instance of the PDAScanner object</summary>
		public static PDAScanner Scanner
		{
			get
			{
				if (scanner == null)
					scanner = new PDAScanner ();
				return scanner;
			}
		}
		
		public static bool ScannerAvailable
		{
			get
			{
				// Unlike Scanner, this never creates the instance, so it stays false when
				// initialization failed and scanner was reset to null.
				if (scanner == null || !scanner.IsAvailable)
					return false;
				else
					return true;
			}
		}
		#endregion
		#region FormManager
		/// <summary>Gets the form manager.</summary>
		/// <value>The form manager.</value>
		public static FormManager ManagerForm { get { return formManager; } }
		#endregion
		#region DataManager
		/// <summary>Gets the data manager for database functions, Lectura, Ruta, Operario, OrdenRuta and Contador</summary>
		/// <value>The data manager for all database operations.</value>
		public static DataManager ManagerData { get { return dataManager; } }
		#endregion
		#region ImageManager
		/// <summary>Gets the image manager for images, data images for battery, scanner...</summary>
		/// <value>The image manager.</value>
		public static ImageManager ManagerImage { get { return imageManager; } }
		#endregion
		#region ProfileManager
		/// <summary>Gets the profile manager for access to system.</summary>
		/// <value>The profile manager.</value>
		public static ProfileManager ManagerProfile { get { return profileManager; } }
		#endregion
		#region RouteManager
		/// <summary>Gets the route manager for access to rutas, ordenrutas and states of reading.</summary>
		/// <value>The route manager.</value>
		public static RouteManager ManagerRoute { get { return routeManager; } }
		#endregion
		#region SynchronizationManager
		/// <summary>Gets the synchronization manager for synchronize everything with manga</summary>
		/// <value>The synchronization manager.</value>
		public static SynchronizationManager ManagerSynchronization { get { return synchronizationManager; } }
		/// <summary>Gets a value indicating whether [connection available].</summary>
		/// <value><c>true</c> if [connection available]; otherwise, <c>false</c>.</value>
		public static bool ConnectionAvailable
		{
			get
			{
				// False until the daemon is created during startup and after any startup failure
				// before that point.
				if (connectivityDaemon == null) return false;
				else
					return (connectivityDaemon.Status == ConnectivityDaemon.ConnectivityStatus.Cradled);
			}
		}
		
		#endregion
		#endregion

		#region Main
		/// <summary>Main method to start the program</summary>
		[MTAThread]
		private static void Main()
		{
			InitializeApplication ();
			// If InitializeApplication failed, EndApplication has already run (stopInfo is set) and
			// the program ends here.
			if (!stopInfo)
				Application.Run (ManagerForm.Login);
		}

		private static void InitializeApplication()
		{
			try
			{
				Thread.CurrentThread.Name = "Program Main Thread (TM)";
				State = ApplicationStates.Starting;
				AtomicTimer stepTimer = new AtomicTimer ();
				AtomicTimer loadTimer = new AtomicTimer ();
				loadTimer.Start ();
				
				// The background is shown before the loading form so the loading form sits above
				// it.
				Form background = new BackgroundWall ();
                background.Show();

				// Called on this thread, so the loading form lives on the main thread and each
				// Invoke runs synchronously on it.
				ShowLoadingForm ();
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "CARGANDO..." });
				
				stepTimer.Start ();
				
				try
				{
					// Any exception while creating or initializing the scanner leaves it null, so
					// the rest of startup continues without one.
					scanner = new PDAScanner ();
					scanner.InitScanner ();
					loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- PdaScanner creado en " +
					                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				}
				catch (Exception)
				{
					scanner = null;
				}
				
				if (!ScannerAvailable)
					loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- Scanner no disponible" });
				
				
				// The daemon is created here but only started once every manager, including the
				// synchronization manager its callback refers to, has been built.
				connectivityDaemon = new ConnectivityDaemon (null, SynchronizationManager.OnDeviceConnected, 60);
				
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- Creando DataManager" });
				dataManager = new DataManager ();
				stepTimer.Start ();
				// Reading each table property here triggers its load, so the time taken per table
				// shows on the loading form; the value itself is discarded.
				object table = ManagerData.ContadorTable;
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "  Contador en " + 
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				stepTimer.Start ();
				table = ManagerData.LecturaActualTable;
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "  Lectura en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				stepTimer.Start ();
				table = ManagerData.OperarioTable;
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "  Operario en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				stepTimer.Start ();
				table = ManagerData.RutaTable;
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "  Ruta en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				stepTimer.Start ();
				table = ManagerData.OrdenRutaTable;
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "  OrdenRuta en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- DataManager creado" });
				stepTimer.Start ();
				synchronizationManager = new SynchronizationManager ();
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- SynchronizationManager creado en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				stepTimer.Start ();
				profileManager = new ProfileManager ();
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- ProfileManager creado en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				stepTimer.Start ();
				routeManager = new RouteManager ();
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- RouteManager creado en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				
				stepTimer.Start ();
				imageManager = ImageManager.CreateAndInitialize ();
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- ImageManager creado en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });
				stepTimer.Start ();
				formManager = FormManager.CreateAndInitialize ();
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- FormManager creado en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });


				stepTimer.Start ();
				connectivityDaemon.Start ();
				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "- ConnectivityDaemon iniciado en " +
				                                                   MinutesAndSecondsFromMilliseconds (stepTimer.Stop ()) });

				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "-> Tiempo de carga: " +
				                                                   MinutesAndSecondsFromMilliseconds (loadTimer.Stop ()) });

				loadingForm.Invoke (loadingForm.LoggerDelegate, new object[]{ "SISTEMA CARGADO..." });

				// Started only after all managers exist, because LocalBattery and LocalTime stay
				// at their defaults until this thread's first pass.
				infoThread = new Thread (GetInfo);
				infoThread.Name = "InfoThread (TM)";
				infoThread.Start ();

				loadingForm.Invoke (loadingForm.Closer);
			}
			catch (Exception ex)
			{
				MessageBox.Show ("ERROR GRAVE INICIANDO APLICACIÓN :\n" +
				                 ex.Message, "¡¡ERROR!!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				EndApplication ();
			}
		}

		/// <summary>Usefull method to end application without escraps behind</summary>
		public static void EndApplication()
		{
			// The info thread checks this flag once per second, so it may run up to one more pass
			// after this returns.
			stopInfo = true;
			if (ScannerAvailable)
				scanner.DeInitScanner ();
			
			FormManager.HideSIP ();

			if (connectivityDaemon != null)
			{
				connectivityDaemon.Stop ();
				while(connectivityDaemon.Running) Thread.Sleep (100);
			}
			
			PowerAPI.SetBackLightPower (false);
			
			// Exit twice, so windows opened or left open while the first Exit was processed are
			// also closed. No DoEvents in between: on Mono it swallows the quit message and Run
			// never returns.
			Application.Exit ();
			Application.Exit ();
		}
		#endregion

		#region Support Methods
		/// <summary>GetInfo refresh LocalTime and LocalBattery (per second) for operate in background</summary>
		private static void GetInfo()
		{
			try
			{
				SYSTEM_POWER_STATUS_EX powerStatus = new SYSTEM_POWER_STATUS_EX ();

				while (!stopInfo)
				{
					// A return of 1 means the status was filled in; on any other result the last
					// known battery level is kept.
					if (GetSystemPowerStatusEx (powerStatus, false) == 1)
					{
						LocalBattery = powerStatus.BatteryLifePercent;
					}
					
					LocalTime = DateTime.Now;
					Thread.Sleep (1000);
				}
			}
			catch(Exception ex)
			{
				// Any exception ends the thread; after that LocalBattery and LocalTime are never
				// updated again.
				if (ex is NotSupportedException)
					return;
			}
		}
		
		/// <summary>Checks battery and shows alert if is in low level.</summary>
		/// <param name="form">The form where alert must be showed</param>
		public static void ShowLowBatteryAlert (Form form)
		{
			// Only the form currently on top and visible shows the alert, and AlertShown stops a
			// second alert while one dialog is already open.
			if (form.Visible && ManagerForm.CurrentForm == form && !AlertShown)
			{
				if (LocalBattery <= ManagerProfile.BatteryLowLevel)
				{
					// BatteryWasAboveLowLevel is true when the battery was above the low level on the last
					// check, so the first drop below it alerts at once.
					if (BatteryWasAboveLowLevel)
					{
						LastAlertTime = DateTime.Now;
						BatteryWasAboveLowLevel = false;
						
						AlertShown = true;
						FormManager.MessageBox.ShowDialog ("BATERIA BAJA", MessageBoxButtons.OK);
						AlertShown = false;
					}
					else
					{
						if (DateTime.Now.Subtract (LastAlertTime).TotalMinutes >= MinutesBetweenAlerts)
						{
							LastAlertTime = DateTime.Now;
							
							AlertShown = true;
							FormManager.MessageBox.ShowDialog ("BATERIA BAJA", MessageBoxButtons.OK);
							AlertShown = false;
						}
					}
				}
				else
					BatteryWasAboveLowLevel = true;
			}
		}

		/// <summary>Paints the battery icon information by the specified graphics.</summary>
		/// <param name="graphics">The graphics.</param>
		public static void PaintBatteryInfo(System.Drawing.Graphics graphics)
		{
			if (graphics == null)
				return;
			
			System.Drawing.Image icon = ManagerImage.BatteryIcon;
			System.Drawing.Color color = System.Drawing.Color.Green;
			// Checked in order medium then low, so a level at or below both thresholds ends with
			// the low icon and red text.
			if (LocalBattery <= ManagerProfile.BatteryMediumLevel)
			{
				icon = ManagerImage.BatteryIconMedium;
				color = System.Drawing.Color.Orange;
			}
			if (LocalBattery <= ManagerProfile.BatteryLowLevel)
			{
				icon = ManagerImage.BatteryIconLow;
				color = System.Drawing.Color.Red;
			}
			
			// Fixed screen coordinates: icon centred at (120, 294), percentage text centred below
			// it at (120, 311).
			GraphicsDrawer.DrawImage (icon, graphics, 120, 294,
			                          DrawElementPosition.Center, GraphicsDrawer.KeyColor);
			GraphicsDrawer.DrawString (LocalBattery + "%", graphics, 120, 311,
			                           color, FormManager.Fonts.Tahoma10Bold,
			                           DrawElementPosition.Center, 38);
		}
		#endregion

		/// <summary>Starts the loading form.</summary>
		private static void StartLoadingForm()
		{
			Thread thread = new Thread (ShowLoadingForm);
			thread.Name = "Loading";
			thread.Start ();
			
			// Runs right after the thread starts, when loadingForm may still be null or not yet
			// shown.
			loadingForm.Invoke (loadingForm.Refresher);
		}
		
		/// <summary>Shows the loading form.</summary>
		private static void ShowLoadingForm()
		{
			loadingForm = new Loading ();
			loadingForm.Show ();
		}
		
		public static string MinutesAndSecondsFromMilliseconds(long milliseconds)
		{
			TimeSpan span = TimeSpan.FromMilliseconds (milliseconds);
			// Only the minutes, seconds and milliseconds parts are kept, so 3,725,500 ms (1h 2m
			// 5.5s) reads as 2m:5s.500ms.
			return span.Minutes + "m:" + span.Seconds + "s." + span.Milliseconds + "ms";
		}
	}
}
