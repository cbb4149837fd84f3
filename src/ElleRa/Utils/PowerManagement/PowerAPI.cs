/*
 * Declares Windows CE power-management functions from coredll.dll and device power states from D0,
 * full power, to D4, off, with aliases for full, off and unspecified. SetBackLightPower keeps one
 * static power-requirement handle for the BKL1 backlight. Each call hands the stored handle to
 * ReleasePowerRequirement, then requests D0 or D4 and keeps the new handle.
 */
using System;
using System.Runtime.InteropServices;

namespace ElleRa.Utils.PowerManagement
{
	public class PowerAPI
	{
		public enum DevicePowerState
		{
			Unspecified = -1,
			D0 = 0,
			D1 = 1,
			D2 = 2,
			D3 = 3,
			D4 = 4
		}

		public const string BackLightName = "BKL1";
		public const DevicePowerState EncendidoMax = DevicePowerState.D0;
		public const DevicePowerState Apagado = DevicePowerState.D4;
		public const DevicePowerState SinEspecificar = DevicePowerState.Unspecified;

		// Power name from PowerAPI.h file
		public const int POWER_NAME = 1;

		/// <summary>
		/// Handle from the latest SetPowerRequirement call; it is static, so all callers share the
		/// one backlight requirement.
		/// </summary>
		static IntPtr handle;

		[DllImport("coredll.dll", SetLastError = true)]
		public static extern int SetDevicePower (string pvDevice,
			int dwDeviceFlags,
			DevicePowerState DeviceState);
		
		[DllImport("coredll.dll",SetLastError=true)]
		public static extern int GetDevicePower(string pvDevice, 
			int dwDeviceFlags,
			ref DevicePowerState DeviceState);
		
		[DllImport("coredll.dll",SetLastError=true)]
		public static extern int DevicePowerNotify(string device, 
			DevicePowerState state, 
			int flags);

		[DllImport("coredll.dll",SetLastError=true)]
		public static extern void SystemIdleTimerReset();

		[DllImport("coredll.dll", SetLastError=true)]
		static extern IntPtr SetPowerRequirement(string pvDevice,
			DevicePowerState deviceState, 
			ulong DeviceFlags, 
			string psSystemStat, 
			ulong flags);

		[DllImport("coredll.dll",SetLastError=true)]
		static extern int ReleasePowerRequirement (IntPtr handle);


		public static void SetBackLightPower(bool on)
		{
			if(on)
			{
				if(handle != null)
					ReleasePowerRequirement(handle);
				// The requirement holds the backlight at this state until the next call releases
				// it and replaces it.
				handle = SetPowerRequirement(BackLightName,
					DevicePowerState.D0,
					POWER_NAME,
					null,
					0);
			}
			else
			{
				if(handle != null)
					ReleasePowerRequirement(handle);
				handle = SetPowerRequirement(BackLightName,
					DevicePowerState.D4,
					POWER_NAME,
					null,
					0);
			}
		}


	}
}
