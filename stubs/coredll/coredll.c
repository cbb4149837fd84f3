/*
 * Stand-in for coredll, the Windows CE device library, for running the program on desktop Mono.
 * Only the entry points the program calls are here (its coredll DllImports); they behave as on a
 * healthy device: a monotonic performance counter, a battery level taken from the environment
 * variable PDA_BATTERY_PERCENT (0-100, default 100) and power calls that succeed and do nothing.
 */
#include <stdlib.h>
#include <time.h>

/* BOOL QueryPerformanceFrequency(LARGE_INTEGER*): counts per second (microseconds here). */
int QueryPerformanceFrequency(long long *frequency)
{
	*frequency = 1000000;
	return 1;
}

/* BOOL QueryPerformanceCounter(LARGE_INTEGER*): monotonic clock in microseconds. */
int QueryPerformanceCounter(long long *counter)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	*counter = (long long)ts.tv_sec * 1000000 + ts.tv_nsec / 1000;
	return 1;
}

/* DWORD GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX*, BOOL): BatteryLifePercent is the 3rd byte. */
int GetSystemPowerStatusEx(void *status, int update)
{
	const char *value = getenv("PDA_BATTERY_PERCENT");
	int percent = value && *value ? atoi(value) : 100;
	(void)update;
	if (percent < 0) percent = 0;
	if (percent > 100) percent = 100;
	((unsigned char *)status)[2] = (unsigned char)percent;
	return 1;
}

/* HANDLE SetPowerRequirement(...): any non-zero handle. */
void *SetPowerRequirement(const void *device, int state, unsigned long long deviceFlags,
	const void *systemState, unsigned long long flags)
{
	(void)device; (void)state; (void)deviceFlags; (void)systemState; (void)flags;
	return (void *)1;
}

/* DWORD ReleasePowerRequirement(HANDLE): ERROR_SUCCESS. */
int ReleasePowerRequirement(void *handle)
{
	(void)handle;
	return 0;
}

void SystemIdleTimerReset(void)
{
}

/* BOOL SipShowIM(DWORD): no input panel here. */
int SipShowIM(unsigned int flag)
{
	(void)flag;
	return 1;
}
